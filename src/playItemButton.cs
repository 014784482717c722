/*
 * On click, recovers the item index from the parent's name by stripping GZPayControl.TAG_ITEM,
 * uses -1 if it does not parse, and opens that item's confirmation dialog.
 */
using UnityEngine;
using System;
/**
 * 道具对象，触发购买
 */ 
public class playItemButton : MonoBehaviour {

	private void  OnClick(){
		Debug.Log(this.name+"                        "+this.gameObject.transform.parent.gameObject.name);
		string idx = string.Empty+this.gameObject.transform.parent.gameObject.name;
		idx=idx.Replace(GZPayControl.TAG_ITEM,string.Empty).Trim();
		int daojuIndex=-1;
		try {
			daojuIndex = int.Parse (idx);
		} catch (Exception e) {
			daojuIndex=-1;
			Debug.LogError("error "+e.StackTrace);
		}
		GZPayControl.getInstance().showDauJUDetailUI(daojuIndex);

	}
}
