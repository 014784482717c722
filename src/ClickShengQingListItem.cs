/*
 * Handles a click on an application entry by taking the player id from the parent's name, then
 * showing that application on the right and highlighting its row.
 */
using UnityEngine;

public class ClickShengQingListItem:MonoBehaviour  {

void OnClick(){
Debug.Log("---------"+this.gameObject+"       parent:"+this.gameObject.transform.parent.gameObject.name);
try{
	// The prefix equals CtrlLegionAskfor.TAG_ITEM, which setAdapter uses to name each row.
	string lstr=this.gameObject.transform.parent.gameObject.name.Substring("sqitem".Length);
	int itemid=int.Parse(lstr);
	GameObject container=GameObject.FindGameObjectWithTag("subPanelLegion1");
	LegionCtrl1 ctrl=container.GetComponent<LegionCtrl1>();
	CtrlLegionAskfor jtss=ctrl.JTShenQing.GetComponent<CtrlLegionAskfor>();
	Army_Apply_data itemapply=Army_Apply.getInstance().getAADByID(itemid);
	jtss.setRightUI(itemapply);
	jtss.updateListForce(itemid);
	}catch(System.Exception e){
		Debug.LogWarning("   ERROR   "+e.Message);
		}

	}

}
