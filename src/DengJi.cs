/*
 * Drives the level ranking panel. A nation tab clears the rows, subscribes cmdCallBack to
 * DparserRank, requests page 0 through CMDRankList.cmdLevelInit and records the filter in GuoJia.
 * The more button increments page and requests the next page with the same filter. cmdCallBack
 * only unsubscribes and sets the static rfalg flag, and Update consumes that flag to append rows
 * from RankWeiWangInfo or to show the server's reason as a tip.
 */
using UnityEngine;
using System.Collections.Generic;

public class DengJi : MonoBehaviour {
	/// <summary>
	/// Row name prefix: clearListItems removes only children whose names start with it, and
	/// ClickListDengJiItem parses the rank that follows it.
	/// </summary>
	public const string TAG_ITEM 	= "dengjiitem";
	public GameObject objContainer = null;
	public GameObject objListItem = null;
	public GameObject objChaKan = null;
	public GameObject DengJi_List = null;
	private Vector3 itemScale = Vector3.one;
	/// <summary>
	/// Same value as the level request code, so a reply with code 46305 triggers a list rebuild.
	/// </summary>
	private const int F_UPDATE_PAGE	= 46305;
	
	/// <summary>
	/// 1 means all nations; 2, 3 and 4 send nation 1, 2 and 3. Kept static so the more button
	/// repeats the last tab's filter.
	/// </summary>
	public static int GuoJia=1;
	public static int page;
	
	/// <summary>
	/// -1 idle, 46305 rebuild the list, 1 show the reason as a tip; set by cmdCallBack and cleared
	/// by Update.
	/// </summary>
	private static int rfalg = -1;
	private static string reason = string.Empty;
	
	
	
	void Start(){
		setTitleLabel();
	}
	
	/// <summary>
	/// Rounds width/height to two decimals so exact comparisons can match. For example, 960x640
	/// gives 1.50 and shrinks the container to 0.95, while 1.6, 1.33 and every other ratio leave
	/// its scale alone.
	/// </summary>
	public void adapterLcd(){
		float scale = Screen.width/800f;
		float m_lcd = (float)Screen.width/(float)Screen.height;
		m_lcd = float.Parse(m_lcd.ToString("0.00"));
   		if (m_lcd == 1.6f){
   		}else if (m_lcd ==1.5f){
   			objContainer.transform.localScale = new Vector3(0.95f, 0.95f, 1f); 
   		}else if (m_lcd ==1.33f){
   		}
	}
	public void setData() {
		setListAdapter(0);
	}
	
	private void showTips(string msg) {
		if(null != MainCityControl.objCommonTips) {
			UICommonTip tipsCtrl = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
			if(null != tipsCtrl){
				tipsCtrl.setTipUIVisble(string.Empty,msg+string.Empty, null);
			}
		}
		
	}
	
	public void setPosition(){
		float m_lcd = (float)Screen.width/(float)Screen.height;
		m_lcd = float.Parse(m_lcd.ToString("0.00"));
		if (m_lcd == 1.5f) {
			this.DengJi_List.GetComponent<UIPanel>().clipRange = new Vector4(0, -84, 580,230);
			this.DengJi_List.transform.localPosition = new Vector3(8,25,0);
		} else  {
			this.DengJi_List.GetComponent<UIPanel>().clipRange = new Vector4(0, -135, 650,300);
			this.DengJi_List.transform.localPosition = new Vector3(-7.316541f, 114.8281f, -80);
		}
	}
	
	/// <summary>
	/// Finds rows through their UIButton children and destroys each parent whose name has the row
	/// prefix; other children of the container stay.
	/// </summary>
	public void clearListItems() {
		if(null != objContainer && objContainer.transform.childCount > 0) {
			UIButton[] buttons = objContainer.GetComponentsInChildren<UIButton>();
			foreach(UIButton button in buttons) {
				if(null != button && button.transform.parent.gameObject.name.StartsWith(TAG_ITEM)) {
					Destroy(button.transform.parent.gameObject);
				}
			}
		}
	}

	private void setListAdapter(int m) {
		adapterLcd();
		RankWeiWangInfo wwInfo = RankWeiWangInfo.getInstance();
		List<ItemRankWeiWang> items = wwInfo.m.prestigerank;
		// Page 0 reads prestigerank and later pages read prestigerankAdded; every entry of the
		// chosen list is drawn.
		if(m <= 0) {
			items = wwInfo.m.prestigerank;
		} else {
			items = wwInfo.m.prestigerankAdded;
		}
		float basePosX = 0;					
		float basePosY = 0;						
		float basePosX2 = 0;					
		float basePosY2 = -40;				    
		float stepX = (basePosX2 - basePosX);
		float stepY = (basePosY2 - basePosY);
		// j starts at m*10, so rows append below earlier pages. Page 2 with 10 items gives j 20 to
		// 29, reading items[0] to items[9] and placing rows at y -800 to -1160.
		for(int i =items.Count,j = 0+m*10;j<i+m*10; ++j) {
			ItemRankWeiWang item = items[j-m*10];
			if(null != item) {
				GameObject newListItem = Instantiate(this.objListItem) as GameObject;
				newListItem.SetActive(true);
				newListItem.transform.parent = objContainer.transform;
				newListItem.name = TAG_ITEM + item.paiMing;
				
				int x=0;
				int y = j;											
				newListItem.transform.localPosition = new Vector3(basePosX+x*stepX, basePosY+y*stepY, 0);
				newListItem.transform.localScale = new Vector3(0.9f,1,222);
				setItem(newListItem,item);
				
				// Moves the more button 20 below the newest row, so after the loop it sits under
				// the last one, e.g. at y -380 when j ends at 9.
				objChaKan.transform.localPosition = new Vector3(0,basePosY+y*stepY-20,0);
			}
		}
	}
	
	private void setItem(GameObject obj,ItemRankWeiWang itemdat) {
		if(null != obj && null != itemdat) {
			UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
			foreach(UILabel label in labels){
				switch(label.gameObject.name){
					case "Label_1":
						label.text = ""+itemdat.paiMing;
						break;
					case "Label_2":
						label.text = itemdat.playerName;
						break;
					case "Label_3":
						label.text = itemdat.nation;
						break;
					case "Label_4":
						label.text = itemdat.legionName;
						break;
					case "Label_5":
						label.text = ""+itemdat.playerLevel;
						break;
					case "Label_6":
						label.text = ""+itemdat.prestige;
						break;
				}
			} 
		}
	}
	
	private void setTitleLabel(){
		UILabel[] labels = this.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels){
			label.color = Color.white;
			setTitleLabel(label);
		}
		labels = null;
		if(null!= DengJi_List){
			 labels = DengJi_List.GetComponentsInChildren<UILabel>();
			 foreach(UILabel label in labels){
				if(label.gameObject.name == "Label")
				 {
				 	label.text = "查看更多";
				 	break;
				 }
			 }
			 labels = null;
		}
	}
	
	private void setTitleLabel(UILabel label){
		switch(label.gameObject.name){
			case "Label_QuanBu":
				label.text = "全部";
				break;
			case "Label_Shu":
				label.text = "罗马";
				break;
			case "Label_Wei":
				label.text = "埃及";
				break;
			case "Label_Wu":
				label.text = "希腊";
				break;
			case "Label1":
				label.text = "排名";
				break;
			case "Label2":
				label.text = "玩家名";
				break;
			case "Label3":
				label.text = "所属势力";
				break;
			case "Label4":
				label.text = "所属军团";
				break;
			case "Label5":
				label.text = "等级";
				break;
			case "Label6":
				label.text = "威望数值";
				break;
		}
	}
	
	/// <summary>
	/// page is incremented first, so from its static start of 0 the first click asks for page 1. A
	/// GuoJia outside 1 to 4 sends nothing, but page still advances.
	/// </summary>
	private void ChaKanOnClick(){
		page++;
		if(page>0){
			DparserRank.getInstance().handler+= new DparserRank.DParserHandler(cmdCallBack);
			switch(GuoJia){
				case 1:
					CMDRankList.cmdLevelInit(page);
					break;
				case 2:
					CMDRankList.cmdLevelInit(page,1);
					break;
				case 3:
					CMDRankList.cmdLevelInit(page,2);
					break;
				case 4:
					CMDRankList.cmdLevelInit(page,3);
					break;
			}
		}
		Debug.Log("====================    ChaKan    =======================");
	}
	
	/// <summary>
	/// page and GuoJia are set in the same call as the request, so they are in place before Update
	/// can rebuild from the reply.
	/// </summary>
	private void WuOnClick(){
		clearListItems();
		DparserRank.getInstance().handler+= new DparserRank.DParserHandler(cmdCallBack);
		CMDRankList.cmdLevelInit(0,3);
		GuoJia = 4;
		page = 0;
		setPosition();
		Debug.Log("wu        wu         wu       wu");
	}
	
	private void ShuOnClick(){
		clearListItems();
		DparserRank.getInstance().handler+= new DparserRank.DParserHandler(cmdCallBack);
		CMDRankList.cmdLevelInit(0,2);
		GuoJia = 3;
		page = 0;
		setPosition();
		Debug.Log("shu         shu         shu       shu");
	}
	
	private void WeiOnClick(){
		clearListItems();
		DparserRank.getInstance().handler+= new DparserRank.DParserHandler(cmdCallBack);
		CMDRankList.cmdLevelInit(0,1);
		GuoJia = 2;
		page = 0;
		setPosition();
		Debug.Log("wei        wei        wei        wei");
	}
	
	private void QuanBuOnClick(){
		clearListItems();
		DparserRank.getInstance().handler+= new DparserRank.DParserHandler(cmdCallBack);
		CMDRankList.cmdLevelInit(0);
		GuoJia = 1;
		page = 0;
		setPosition();
		Debug.Log("quanbu            quanbu           quanbu");
	}
	
	/// <summary>
	/// Removes a fresh delegate, which equals the added one by target and method, so each reply
	/// drops one subscription. Both checks run: h 46305 with r 1 leaves rfalg at 1, so only the tip
	/// is shown.
	/// </summary>
	private void cmdCallBack(int h, int r, object obj){
		DparserRank.getInstance().handler-= new DparserRank.DParserHandler(cmdCallBack);
		Debug.Log("    cmdCallBack   "+h+"   r:"+r);
		if(h == F_UPDATE_PAGE) {
			rfalg = F_UPDATE_PAGE;
		}
		if(r == 1){
			reason = (string)obj;
			rfalg = 1;
		}
		
	}
	
	/// <summary>
	/// Resets the flag before acting, so each setting is handled once.
	/// </summary>
	void Update(){
		if(rfalg == F_UPDATE_PAGE){
			rfalg = -1;
			setListAdapter(page);
		} else if(rfalg == 1) {
			rfalg = -1;
			showTips(""+reason);
		}
	}
}
