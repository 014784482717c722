/*
 * Drives the legion ranking panel. Nation tabs clear the rows, subscribe cmdCallBack, request page
 * 0 through CMDRankList.cmdLegionInit and store the filter in GuoJia, and the more button requests
 * the next page. The callback only sets rfalg, and Update later appends rows from RankLegionInfo
 * or shows the reason as a tip. Start also applies adapterLcd, which setListAdapter repeats; both
 * set an absolute scale, so repeating it gives the same result.
 */
using UnityEngine;
using System.Collections.Generic;

public class JunTuan1 : MonoBehaviour {
	/// <summary>
	/// Row name prefix matched by clearListItems and stripped by ClickListJunTuanItem to get the
	/// rank.
	/// </summary>
	public const string TAG_ITEM 	= "juntuanitem";
	public GameObject objContainer = null;
	public GameObject objListItem = null;
	public GameObject objChaKan = null;
	public GameObject JunTuan_List = null;
	private Vector3 itemScale = Vector3.one;
	/// <summary>
	/// Equals the legion request code 46302, the h value that triggers a rebuild.
	/// </summary>
	private const int F_UPDATE_PAGE	= 46302;
	
	/// <summary>
	/// 1 means all nations; 2 to 4 send nation 1 to 3. ChaKanOnClick reuses it for later pages.
	/// </summary>
	public static int GuoJia=1;
	public static int page;
	
	/// <summary>
	/// Static flag passed from cmdCallBack to Update: -1 idle, 46302 rebuild, 1 show the reason.
	/// </summary>
	private static int rfalg = -1;
	private static string reason = string.Empty;
	
	void Start(){
		setTitleLabel();
		adapterLcd();
	}
	
	public void adapterLcd(){
		float scale = Screen.width/800f;
		float m_lcd = (float)Screen.width/(float)Screen.height;
		// Two-decimal rounding lets exact comparisons match. 1024x768 gives 1.33 and leaves the
		// scale alone, while 960x640 gives 1.50 and scales the container to 0.95.
		m_lcd = float.Parse(m_lcd.ToString("0.00"));
   		if (m_lcd == 1.6f){
   		}else if (m_lcd ==1.5f){
   			objContainer.transform.localScale = new Vector3(0.95f, 0.95f, 1f); 
   		}else if (m_lcd ==1.33f){
   		}
	}
	
	private void showTips(string msg) {
		if(null != MainCityControl.objCommonTips) {
			UICommonTip tipsCtrl = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
			if(null != tipsCtrl){
				tipsCtrl.setTipUIVisble(string.Empty,msg+string.Empty, null);
			}
		}
		
	}
	public void setData() {
		setListAdapter(0);
	}
	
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
	
	public void setPosition(){
		float m_lcd = (float)Screen.width/(float)Screen.height;
		m_lcd = float.Parse(m_lcd.ToString("0.00"));
		// A 1.5 ratio uses a 580 by 230 clip region; any other ratio uses a 650 by 300 one.
		if (m_lcd == 1.5f) {
			this.JunTuan_List.GetComponent<UIPanel>().clipRange = new Vector4(0, -84, 580,230);
			this.JunTuan_List.transform.localPosition = new Vector3(8,25,0);
		} else  {
			this.JunTuan_List.GetComponent<UIPanel>().clipRange = new Vector4(0, -135, 650,300);
			this.JunTuan_List.transform.localPosition = new Vector3(2.98965f, 115.295f, 0);
		}
	}


	private void setListAdapter(int m) {
		adapterLcd();
		RankLegionInfo wwInfo = RankLegionInfo.getInstance();
		// legionrank is read for every page, so the rows drawn for page m are whatever that list
		// holds when Update runs.
		List<ItemRankLegion> items = wwInfo.m.legionrank;
		float basePosX = 0;					
		float basePosY = 0;						
		float basePosX2 = 0;					
		float basePosY2 = -40;				    
		float stepX = (basePosX2 - basePosX);
		float stepY = (basePosY2 - basePosY);
		// Row index j, and so y, starts at m*10. Page 1 with 10 legions yields j 10 to 19 and y
		// -400 to -760, below page 0's rows.
		for(int i =items.Count,j = 0+m*10;j<i+m*10; ++j) {
			ItemRankLegion item = items[j-m*10];
			if(null != item) {
				GameObject newListItem = Instantiate(this.objListItem) as GameObject;
				newListItem.SetActive(true);
				newListItem.transform.parent = objContainer.transform;
				// The name ends with top, the rank that ClickListJunTuanItem parses back.
				newListItem.name = TAG_ITEM + item.top;
				
				int x=0;
				int y = j;											
				newListItem.transform.localPosition = new Vector3(basePosX+x*stepX, basePosY+y*stepY, 0);
				newListItem.transform.localScale = new Vector3(0.9f,1,222);
				setItem(newListItem,item);
				
				// Keeps the more button 20 below the newest row.
				objChaKan.transform.localPosition = new Vector3(0,basePosY+y*stepY-20,0);
			}
		}
	}
	
	private void setItem(GameObject obj,ItemRankLegion itemdat) {
		if(null != obj && null != itemdat) {
			UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
			foreach(UILabel label in labels){
				switch(label.gameObject.name){
					case "Label_1":
						label.text = ""+itemdat.top;
						break;
					case "Label_2":
						label.text = itemdat.legionname;
						break;
					case "Label_3":
						label.text = City.getNationDesForLegion(itemdat.nation);
						break;
					case "Label_4":
						label.text = ""+itemdat.legionlv;
						break;
					case "Label_5":
						label.text = itemdat.badge;
						break;
					case "Label_6":
						label.text = ""+itemdat.num;
						break;
				}
			} 
		}
	}
	private void setTitleLabel(){
		UILabel[] labels = this.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels){
			setTitleLabel(label);
		}
		if(null!= JunTuan_List){
			 labels = JunTuan_List.GetComponentsInChildren<UILabel>();
			 foreach(UILabel label in labels){
				if(label.gameObject.name == "Label")
				 {
				 	label.text = "查看更多";
				 	break;
				 }
			 }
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
			case "Label_1":
				label.text = "排名";
				break;
			case "Label_2":
				label.text = "军团名";
				break;
			case "Label_3":
				label.text = "所属势力";
				break;
			case "Label_4":
				label.text = "军团等级";
				break;
			case "Label_5":
				label.text = "军牌";
				break;
			case "Label_6":
				label.text = "人数";
				break;
		}
	}
	
	/// <summary>
	/// Incremented before the check, so the first click after a tab asks for page 1. A GuoJia
	/// outside 1 to 4 sends no request.
	/// </summary>
	private void ChaKanOnClick(){
		page++;
		if(page>0){
			DparserRank.getInstance().handler+= new DparserRank.DParserHandler(cmdCallBack);
			switch(GuoJia){
				case 1:
					CMDRankList.cmdLegionInit(page);
					break;
				case 2:
					CMDRankList.cmdLegionInit(page,1);
					break;
				case 3:
					CMDRankList.cmdLegionInit(page,2);
					break;
				case 4:
					CMDRankList.cmdLegionInit(page,3);
					break;
			}
		}
		Debug.Log("====================    ChaKan    =======================");
	}
	
	/// <summary>
	/// Filter and page are reset in this call, before Update can rebuild from the reply.
	/// </summary>
	private void WuOnClick(){
		clearListItems();
		DparserRank.getInstance().handler+= new DparserRank.DParserHandler(cmdCallBack);
		CMDRankList.cmdLegionInit(0,3);
		GuoJia = 4;
		page = 0;
		setPosition();
	}
	
	private void ShuOnClick(){
		clearListItems();
		DparserRank.getInstance().handler+= new DparserRank.DParserHandler(cmdCallBack);
		CMDRankList.cmdLegionInit(0,2);
		GuoJia = 3;
		page = 0;
		setPosition();
	}
	
	private void WeiOnClick(){
		clearListItems();
		DparserRank.getInstance().handler+= new DparserRank.DParserHandler(cmdCallBack);
		CMDRankList.cmdLegionInit(0,1);
		GuoJia = 2;
		page = 0;
		setPosition();
	}
	
	private void QuanBuOnClick(){
		clearListItems();
		DparserRank.getInstance().handler+= new DparserRank.DParserHandler(cmdCallBack);
		CMDRankList.cmdLegionInit(0);
		GuoJia = 1;
		page = 0;
		setPosition();
	}
	
	/// <summary>
	/// Unsubscribes one matching delegate per reply. If r is 1, the tip wins over a rebuild because
	/// rfalg is assigned last.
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
	/// Clears rfalg first, so each setting of the flag leads to one rebuild or one tip.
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
