/*
 * Shows the detail panel for a clicked legion-ranking row, filling fixed captions and values from
 * the RankLegionInfo entry whose rank matches the row. The row name, built by JunTuan1 as
 * "juntuanitem" plus top, gives the rank after the prefix. The static counter m then drives a
 * ten-frame growth of the panel in Update.
 */
using UnityEngine;

public class ClickListJunTuanItem : MonoBehaviour {
	public GameObject _target;
	
	private static int m=0;
    void Update(){
    	if( m>=1 && m<11 ){
    		_target.transform.localScale = _target.transform.localScale+ new Vector3(1,0.6f,0); 		
    		m++;
    	}else if(m==11 ){
			m=12;
    	} 
    }
    void OnClick(){  
		_target.SetActive(true);
		m=1;
		// For a row named "juntuanitem3" this yields "3"; int.Parse throws if the suffix is not a
		// number.
		string paiming = transform.parent.gameObject.name.Substring("juntuanitem".Length);
		int m_paiming = int.Parse(paiming);
		ItemRankLegion itemdat = RankLegionInfo.getInstance().getItemRankLegionByPeiMing(m_paiming);
		clickedItemID = m_paiming;
		UILabel[] labels = _target.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels){
			switch(label.gameObject.name){
				case "LabeCopy":
					label.text = "复制";
					break;
				case "LabelChat":
					label.text = "私聊";
					break;
				case "LabelEmail":
					label.text = "邮件";
					break;
				case "Label_ChengYuan":
					label.text = "成员:";
					break;
				case "Label_GeXingQianMing":
					label.text = "个性签名:";
					break;
				case "Label_JunTuanZhang":
					label.text = "盟主:";
					break;
				case "Label_MingCheng":
					label.text = "名称:";
					break;
				case "VLabel_ChengYuan":
					// Members as current over maximum, e.g. 12 and 30 give "12/30".
					label.text = itemdat.num+"/"+itemdat.maxnum;
					break;
				case "VLabel_JunTuanZhang":
					label.text = itemdat.armyleader;
					break;
				case "VLabel_GeXingQianMing":
					label.text = "               "+itemdat.badge;
					break;
				case "VLabel_MingCheng":
					label.text = itemdat.legionname+"["+City.getNationDesForLegion(itemdat.nation)+"]";
					break;
			}
		} 
	
		
	}
	public static int clickedItemID;
}
