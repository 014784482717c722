/*
 * Handles a click on a tech list entry by reading the tech id from its parent's name, then
 * refreshing the legion tech panel's details, buttons and highlight.
 */
using UnityEngine;

public class ClickKejiListItem:MonoBehaviour {

void OnClick(){
Debug.Log("---------"+this.gameObject+"       parent:"+this.gameObject.transform.parent.gameObject.name);
try{
	// A parent named itemkeji12 gives 12; any parse or lookup failure is only logged below.
	string lstr=this.gameObject.transform.parent.gameObject.name.Substring("itemkeji".Length);
	int itemid=int.Parse(lstr);
	GameObject container=GameObject.FindGameObjectWithTag("subPanelLegion1");
	LegionCtrl1 ctrl=container.GetComponent<LegionCtrl1>();
	CtrlLegionKeji jtkeji=ctrl.JTKeJi.GetComponent<CtrlLegionKeji>();
	Army_Tech_data atd=Army_Tech.getInstance().getTechByid(itemid);
	jtkeji.setRightUI(atd);
	jtkeji.setRightUIButton(atd);
	jtkeji.updateListForce(itemid);
	}catch(System.Exception e){
		Debug.LogWarning("   ERROR   "+e.Message);
		}

	}

}
