/*
 * Fills fixed text into the silver box panel's labels at Start, matching each child UILabel by its
 * object name; labels with other names keep their text.
 */
using UnityEngine;

public class YinXiangZi : MonoBehaviour {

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
		case "Label_ShuoMing3":
			label.text = "每天在线累计4小时或8小时均可获得银箱子";
			break;
		case "Label_XiangZi3":
			label.text = "银箱子";
			break;
		default:
			break;
		}
	}

	
}
