/*
 * Shows the detail panel for a clicked prestige-ranking row. Captions get fixed text, and values
 * come from the RankWeiWangInfo entry whose rank equals the number after "weiwangitem" in the
 * parent object's name. A click resets the static counter m to 1, and Update adds (1,0.6,0) to the
 * panel's scale on each of the next ten frames. After that, m stays at 12 until the next click.
 */
using UnityEngine;

public class ClickListWeiwangItem : MonoBehaviour {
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
    	Debug.Log("-----"+gameObject.name+"        "+transform.parent.gameObject.name);
		string paiming = transform.parent.gameObject.name.Substring("weiwangitem".Length);
		int m_paiming = int.Parse(paiming);
		// Stored statically before the lookup, so the last clicked rank is recorded even when the
		// lookup returns nothing.
		clickedItemID = m_paiming;
		ItemRankWeiWang itemdat = RankWeiWangInfo.getInstance().getItemRankWeiWangByPeiMing(m_paiming);
		UILabel[] labels = _target.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels){
			switch(label.gameObject.name){
				case "LabeCopy":
					label.text = "复制";
					break;
				case "LabelEnter":
					label.text = "进入";
					break;
				case "LabelChat":
					label.text = "私聊";
					break;
				case "LabelEmail":
					label.text = "邮件";
					break;
				case "Label_DengJi":
					label.text = "等级:";
					break;
				case "Label_GeXingQianMing":
					label.text = "个性签名:";
					break;
				case "Label_GuanZhi":
					label.text = "官职:";
					break;
				case "Label_MingCheng":
					label.text = "名称:";
					break;
				case "Label_WeiZhi":
					label.text = "位置:";
					break;
				case "VLabel_MingCheng":
					label.text = itemdat.playerName;
					break;
				case "VLabel_DengJi":
					label.text = ""+itemdat.playerLevel;
					break;
				case "VLabel_GeXingQianMing":
					label.text = "               "+itemdat.sign;
					break;
				case "VLabel_WeiZhi":
					label.text = itemdat.position+itemdat.scopeId+"号区域";
					break;
				case "VLabel_GuanZhi":
					label.text = itemdat.guanZhi;
					break;
			}
		} 
		
	}
	
	public static int clickedItemID;
}
