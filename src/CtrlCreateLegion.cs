/*
 * Sets the fixed captions of the create-legion panel once on Start, matching each child UILabel by
 * its GameObject name; labels whose names are not listed keep their text.
 */
using UnityEngine;

public class CtrlCreateLegion : MonoBehaviour {
	public CtrlCreateLegion() {
	}

	void Start() {
		setTitleLabel();
	}
	
	private void setTitleLabel() {
		// GetComponentsInChildren skips inactive children by default, so labels under objects that
		// are hidden at Start get no caption.
		UILabel[] ls = GetComponentsInChildren<UILabel>();
		foreach(UILabel l in ls) {
			setTitleLabel(l);
		}
	}
	private void setTitleLabel(UILabel label) {
		switch(label.gameObject.name) {
		case "Label_ChuangJian":
			label.text = "建立军团";break;
		case "Label_JunCalteno1":
			label.text = "请输入军旗:";break;
		case "Label_MingCheng":
			label.text = "请输入军团名称";break;
		case "Label_QianMing1":
			label.text = "请输入军团签名:";break;
		case "Label_JunTuanMingCheng":
			label.text = "军团名称:";break;
		case "Label_JunCalteno":
			label.text = "军旗设计:";break;
		case "Label_QianMing":
			label.text = "军团签名:";break;
		case "Label_XianZhi1":
		    label.text = "可以输入四个字:";break;
		case "Label_XianZhi2":
		    label.text = "只能输入一个字:";break;
		case "Label_XianZhi3":
		    label.text = "建立军团";break;
		}
	}
}
