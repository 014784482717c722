/*
 * Fills fixed text into the gold box panel's labels at Start, matching each child UILabel by its
 * object name; labels with other names keep their text.
 */
using UnityEngine;

public class JinXiangZi : MonoBehaviour {

	// Use this for initialization
	void Start () {
		setTitleLabel();
	}
	
	// 设置标题的标签
	void setTitleLabel(){
		UILabel[] arrLabel = this.GetComponentsInChildren<UILabel>();
		foreach (UILabel item in arrLabel){
			setTitleLabel(item);
		}
	}
	
	void setTitleLabel(UILabel label){
		switch(label.gameObject.name){
		case "Label_KaiXiangZi":
			label.text = "开箱子";
			break;
		case "Label_ShuoMing4":
			label.text = "可通过购买等途经获得金箱子";
			break;
		case "Label_XiangZi4":
			label.text = "金箱子";
			break;
		default:
			break;
		}
	}
	
	
}
