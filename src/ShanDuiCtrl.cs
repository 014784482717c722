/*
 * Sets the caravan panel captions on Start. In setData, it writes the pass and remaining caravan
 * counts from the ShanDuiInfo singleton into the labels Label_Var1 and Label_Var2 under dataObj.
 */
using UnityEngine;

public class ShanDuiCtrl : MonoBehaviour
{
	
	public GameObject dataObj;

	void Start ()
	{
		updateLabels ();
	}
	
	public void setData ()
	{		
		if (null != dataObj) {
			
			UILabel[] labels = dataObj.GetComponentsInChildren<UILabel> ();
			
			ShanDuiInfo shanDuiInfo = ShanDuiInfo.getInstance ();
			
			// Returns without touching any label when the info is not loaded, so the labels keep
			// their old text.
			if (shanDuiInfo == null || shanDuiInfo.m == null) {
				return;
			}
			
			TradeCaravandto caravandto = shanDuiInfo.m.caravandto;
			
			foreach (UILabel label in labels) {
				if (label.gameObject.name == "Label_Var1") {
					label.text = "通商队数:" + caravandto.passnum + "/" + caravandto.passmax;
				} else if (label.gameObject.name == "Label_Var2") {
					label.text = "剩余商队数量:" + caravandto.remain + "/" + caravandto.max;
				}
			}
		} 
	}
	
	void updateLabels ()
	{
		UILabel[] labels = this.GetComponentsInChildren<UILabel> ();
		
		foreach (UILabel label in labels) {
			switch (label.gameObject.name) {
			case "Label1":
				label.text = "自家商队";
				break;
			case "Label2":
				label.text = "申请商队";
				break;
			case "Label3":
				label.text = "你目前没有向任何人通商";
				break;
			case "LabelCheckbox":
				label.text = "自动通过申请";
				break;
			}
		}
	}
	

}
