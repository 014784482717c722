/*
 * Shows the detail panel for a clicked level-ranking row. The rank is the suffix of the row's
 * name, which DengJi builds as "dengjiitem" plus paiMing, and the data is looked up in
 * RankWeiWangInfo. Update then enlarges the panel over the following frames.
 */
using UnityEngine;

public class ClickListDengJiItem : MonoBehaviour {
	public GameObject _target;
    
	/// <summary>
	/// Shared by every instance: values 1 to 10 mean growing, and each frame adds (1,0.6,0), so ten
	/// frames add (10,6,0). The counter then parks at 12.
	/// </summary>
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
		string paiming = transform.parent.gameObject.name.Substring("dengjiitem".Length);
		int m_paiming = int.Parse(paiming);
		// The level ranking is kept in RankWeiWangInfo too, where DengJi draws its list from.
		ItemRankWeiWang itemdat = RankWeiWangInfo.getInstance().getItemRankWeiWangByPeiMing(m_paiming);
		clickedItemID = m_paiming;
		UILabel[] labels = _target.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels){
			label.color = Color.white;
			switch(label.gameObject.name){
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
