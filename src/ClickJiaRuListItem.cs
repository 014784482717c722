/*
 * Handles a click inside a joinable-legion row. It reads the legion id from the row's GameObject
 * name, opens the detail panel of the CtrlJiaRuJunTuan held by the tagged LegionCtrl, and fills
 * that panel from the cached list.
 */
using UnityEngine;

public class ClickJiaRuListItem : MonoBehaviour {
	
	public ClickJiaRuListItem() {
	}
	
	void OnClick() {
		Debug.Log ("    "+gameObject.name+"           parent:"+gameObject.transform.parent.gameObject.name);
		try {
			// 去掉tag  listitem
			string strid = gameObject.transform.parent.gameObject.name.Substring(CtrlJiaRuJunTuan.TAG_ITEM.Length);
			// Row names are TAG_ITEM plus the legion id, as set by setAdapter, so "legionitem57"
			// yields 57. Any parse failure lands in the catch and is shown as a tip.
			int legionid = int.Parse(strid);
			Debug.Log("          "+legionid);

			GameObject legion0 = GameObject.FindGameObjectWithTag("subPanelLegion0");
			if(null == legion0) {
				Debug.LogWarning("  军团0 NULL  legion0Root ， in \tClickJiaRuListItem.cs");
				return;
			}
			LegionCtrl lc = legion0.GetComponent<LegionCtrl>();
			CtrlJiaRuJunTuan cjrjt = lc.JiaRuJunTuanPrefabs.GetComponent<CtrlJiaRuJunTuan>();
			cjrjt.objListItemDetailUI.SetActive(true);
			cjrjt.objListItemDetailUI.transform.localScale = new Vector3(10, 6, 240);
			LegionDto dto = LegionDtoJoinInInfo.getInstance().getLegionDtoByid(legionid);
			if(dto != null) {
				cjrjt.setDetail(dto);
			}
		}catch(System.Exception e) {
			Debug.LogWarning(" ERROR    " + e.Message);
			MainCityControl.showTips("错误! " + e.Message);
		}
	}
}
