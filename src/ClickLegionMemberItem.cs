/*
 * Handles a click on a legion member entry: the id comes from the parent's name, and the member
 * panel shows that member and redraws its list.
 */
using UnityEngine;

public class ClickLegionMemberItem:MonoBehaviour {

void OnClick(){
Debug.Log("---------"+this.gameObject+"       parent:"+this.gameObject.transform.parent.gameObject.name);
try{
	// A parent named member7 gives id 7.
	string lstr=this.gameObject.transform.parent.gameObject.name.Substring("member".Length);
	int itemid=int.Parse(lstr);
	GameObject container=GameObject.FindGameObjectWithTag("subPanelLegion1");
	LegionCtrl1 ctrl=container.GetComponent<LegionCtrl1>();
	CtrlLegionMember lcm=ctrl.JTChengYuan.GetComponent<CtrlLegionMember>();
	lcm.setRightDetail(LegionMemberInfo.getInstance().getItemLegionMemberByID(itemid));
	lcm.updateListItem();
	}catch(System.Exception e){
		Debug.LogWarning("   ERROR   "+e.Message);
		}

	}

}
