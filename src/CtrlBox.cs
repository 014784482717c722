/*
 * Drives the box screen: four tab handlers each show one of four box panels, subscribe cmdCallBack
 * and request that box's data, and the open button sends an open request. Replies reach
 * cmdCallBack, which unsubscribes itself and stores a static flag; Update polls that flag each
 * frame and does the UI work there. An init reply fills the panel labels and rebuilds the reward
 * grid from the shared BoxInfo. An open reply shows the award popup from the shared
 * BoxOpenResultInfo, then re-requests the current box. A reply with r == 1 shows its object as a
 * tip.
 */
using UnityEngine;
using System;
 
public class CtrlBox : MonoBehaviour {
	
	/// <summary>
	/// Prefix for spawned grid item names; clearItems only destroys items whose name starts with
	/// it.
	/// </summary>
	private const String TAG_ITEM = "boxitem"; 
	
	/// <summary>
	/// Reply header codes matched against h in cmdCallBack; rfalg is set to one of them for Update
	/// to act on.
	/// </summary>
	const int F_INIT = 46311;
	const int F_OPEN = 46310;
	
	/// <summary>
	/// Pending action read by Update: F_INIT, F_OPEN, 1 for an error tip, or -1 for none. Being
	/// static, it is shared by every CtrlBox.
	/// </summary>
	private static int rfalg = -1;
	private static String reason = String.Empty;
	
	public GameObject parent;
	public GameObject TiePrefabs;
    public GameObject TongPrefabs;
    public GameObject YinPrefabs;
	public GameObject JinPrefabs;
	
	/// <summary>
	/// Selected tab, 0 to 3; requests send itemid + 1, so tab 2 asks for box 3.
	/// </summary>
	public static int itemid;
	
	public GameObject objListContainer;
	public GameObject objListItem;
	
	public GameObject objAwardUI;
	
	// Use this for initialization
	void Start () {
		setTitleLabel();
		// Start always opens the first tab, resetting any selection the static field kept from
		// before.
		itemid = 0;
		if(null != objAwardUI){
			objAwardUI.SetActive(false);
		}
		load(itemid);
	}
	
	/// <summary>
	/// Values outside 0 to 3 match no case and do nothing.
	/// </summary>
	private void load(int itemid){
        switch (itemid)
        {
		case 0: TieOnClicked();
				break;
		case 1: TongOnClicked();
				break;
		case 2: YinOnClicked();
				break;
		case 3: JinOnClicked();
				break;	
        }
	}
	
	// 开箱子结果回调
	void cmdCallBack(int h, int r, object obj)
	{
		// Each request adds this handler once, so removing it here keeps subscriptions from piling
		// up across requests.
		DParserBaoxiang.getInstance().handler -= cmdCallBack;
		UnityEngine.Debug.Log("    cmdCallBack   "+h + "   r:" + r);
		if (h == F_INIT)
		{
			rfalg = F_INIT;
		}	
		if (h == F_OPEN)
		{
			rfalg = F_OPEN;
		}	
		// Checked last, so an error overrides the header flag; obj is cast to String, so an error
		// reply must carry a string.
		if(r == 1){
			rfalg = 1;
			reason = (String)obj;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is reset before acting so each reply is handled once.
		if(rfalg == F_INIT){
			rfalg = -1;
			setData();
		}
		
		if(rfalg == F_OPEN){
			rfalg = -1;
			
			if(null != objAwardUI){
				objAwardUI.SetActive(true);
				setAwardUI();
			}
			
			MainCityControl.updatePlayBaseInfo();
			// After an open, the same box is requested again so its count and grid refresh; itemid
			// 1 sends 2.
			DParserBaoxiang.getInstance().handler += cmdCallBack;
			CMDBox.cmdInitBox(itemid + 1);
		}
		
		if(rfalg == 1){
			rfalg = -1;
			MainCityControl.showTips(String.Empty + reason);
		}
	}
	
	// 1.铁箱
    void TieOnClicked()
    {
        itemid = 0;
		
		// Buttons are named Button_1 to Button_4; the chosen one gets the _f sprite, the rest _n.
		// A missing button makes Find return null and this line throw.
		for(int i = 1; i < 5;i++){
			if(i == 1){
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
			}else{
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
			}
		}
		
        TiePrefabs.SetActive(true);
        TongPrefabs.SetActive(false);
        YinPrefabs.SetActive(false);
		JinPrefabs.SetActive(false);
		DParserBaoxiang.getInstance().handler += cmdCallBack;
        CMDBox.cmdInitBox(1);
    }

    //2.铜箱
    void TongOnClicked()
    {
        itemid = 1;
		for(int i = 1; i < 5;i++){
			if(i == 2){
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
			}else{
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
			}
		}
		
		TiePrefabs.SetActive(false);
        TongPrefabs.SetActive(true);
        YinPrefabs.SetActive(false);
		JinPrefabs.SetActive(false);
		DParserBaoxiang.getInstance().handler += cmdCallBack;
        CMDBox.cmdInitBox(2);
    }

   //3.银箱
    void YinOnClicked()
    {
        itemid = 2;
		for(int i = 1; i < 5;i++){
			if(i == 3){
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
			}else{
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
			}
		}
		
		TiePrefabs.SetActive(false);
        TongPrefabs.SetActive(false);
        YinPrefabs.SetActive(true);
		JinPrefabs.SetActive(false);
		DParserBaoxiang.getInstance().handler += cmdCallBack;
        CMDBox.cmdInitBox(3);
    }
    //4.金箱
    void JinOnClicked()
    {
        itemid = 3;
		for(int i = 1; i < 5;i++){
			if(i == 4){
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
			}else{
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
			}
		}
		
		TiePrefabs.SetActive(false);
        TongPrefabs.SetActive(false);
        YinPrefabs.SetActive(false);
		JinPrefabs.SetActive(true);
		DParserBaoxiang.getInstance().handler += cmdCallBack;
        CMDBox.cmdInitBox(4);
    }
	

	// 确定按钮的回调
	void btnRewardConfirm(){
		if(null != objAwardUI){
			objAwardUI.SetActive(false);
		}
	}
	
	// 关闭按钮
	void btnRewardClose(){
		if(null != objAwardUI){
			objAwardUI.SetActive(false);
		}
	}
	
	// 开箱子按钮
	void clickBtnOpenBox(){
		// The server id is one-based, so tab 0 opens box 1.
		if(itemid >= 0 && itemid <= 3){
			DParserBaoxiang.getInstance().handler += cmdCallBack;
			CMDBox.cmdOpentBox(itemid + 1);
		}
	}

	// 设置标题的标签
	void setTitleLabel(){
		UILabel[] arrLabel = this.GetComponentsInChildren<UILabel>();
		foreach (UILabel item in arrLabel){
			setTitleLabel(item);
		}
	}
	
	void setTitleLabel(UILabel label){
		// Labels with any other name keep their text.
		switch(label.gameObject.name){
		case "Label_1":
			label.text = "铁箱";
			break;
		case "Label_2":
			label.text = "铜箱";
			break;
		case "Label_3":
			label.text = "银箱";
			break;
		case "Label_4":
			label.text = "金箱";
			break;
		case "Label_KaiXiangZi":
			label.text = "开箱子";
			break;
		case "Label_ShuoMing1":
			label.text = "每天在线累计5分总或30分钟均可获得铁箱子";
			break;
		case "Label_XiangZi1":
			label.text = "铁箱子";
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Run from Update on an init reply: labels first, then the grid.
	/// </summary>
	void setData(){
		setLabelVar();
		setAdapter();
	}
	
	void setLabelVar(){
		GameObject objBox = null;
		// Picks the current tab's panel; for any other value objBox stays null and nothing is set.
		switch(itemid){
		case 0: objBox = TiePrefabs;
				break;
		case 1: objBox = TongPrefabs;
				break;
		case 2: objBox = YinPrefabs;
				break;
		case 3: objBox = JinPrefabs;
				break;	
        }
		
		if(null != objBox){
		
			String txt1 = String.Empty;
			String txt2 = String.Empty;
			
			switch(itemid){
			case 0: txt1  = "每天在线累计5分总或30分钟均可获得铁箱子";
					txt2  = "铁箱子";
					break;
			case 1: txt1  = "每天在线累计1小时或2小时均可获得铜箱子";
					txt2  = "铜箱子";
					break;
			case 2: txt1  = "每天在线累计4小时或8小时均可获得银箱子";
					txt2  = "银箱子";
					break;
			case 3: txt1  = "可通过购买等途经获得金箱子";
					txt2  = "金箱子";
					break;	
			}
			
			UILabel[] arrLabel = objBox.GetComponentsInChildren<UILabel>();
			foreach (UILabel item in arrLabel){
				switch(item.gameObject.name){
					case "Label": item.text = "开箱子";
							break;
					// The count comes from the shared BoxInfo, so its m must be set by now.
					case "Label_GeShu": item.text = "" + BoxInfo.getInstance().m.num + "";
							break;
					case "Label_ShuoMing": item.text = txt1;
							break;
					case "Label_XiangZi": item.text = txt2;
							break;
					default:
						break;
				}
			}
			
		}
	}
	
	// 设置奖励信息
	void setAwardUI(){
		if(null != objAwardUI){
			
			BoxOpenResultInfo item = BoxOpenResultInfo.getInstance();
			// Returns early if the open reply lacks its payload or award, leaving the popup with
			// whatever text it showed before.
			if(item == null || item.m == null || item.m.award == null){
				return;
			}
			
			BoxOpenResultInfoM boris = BoxOpenResultInfo.getInstance().m;
			UILabel[] arrLabel = objAwardUI.GetComponentsInChildren<UILabel>();
			foreach (UILabel item1 in arrLabel){
				switch(item1.gameObject.name){
					case "LabelBtnOK": item1.text = "确定";
						break;
					// The name is prefixed with a bracketed colour code looked up from the
					// quality.
					case "LabelItemName": item1.text = "[" + GoodEquip.getStringColorOfEquipByQuality(boris.quality) + "]" + boris.award.itemname;
						break;
					case "LabelTips": item1.text = "恭喜获得:";
						break;
					case "LabelTitle": item1.text = "系统提示";
						break;
					default:
						break;
				}
			}
			
			// 简单实现, 只支持一个道具的显示
			UISprite[] arrSprite = objAwardUI.GetComponentsInChildren<UISprite>();
			// Only the first icon_box sprite gets the award picture.
			foreach (UISprite item2 in arrSprite){
				if(item2.gameObject.name == "icon_box"){
					item2.spriteName = boris.award.itempic;
					break;
				}
			}
			
		}
	}
	
	// 清理所有的条目
	void clearItems(){
		// 清理条目
		if(null != objListContainer && objListContainer.transform.childCount > 0){
			// Items are found through their icon_box sprite and their parent is destroyed only if
			// named with TAG_ITEM. Destroy runs at frame end, so old items still exist while
			// setAdapter adds new ones.
			UISprite[] arrSprite = objListContainer.GetComponentsInChildren<UISprite>();
			foreach (UISprite item in arrSprite){
				if(null != item){
					if(item.gameObject.name == "icon_box"){
						if(item.transform.parent.gameObject.name.StartsWith(TAG_ITEM)){
							item.atlas = null;
							GameObject.Destroy(item.transform.parent.gameObject);
						}
					}
				}
			}
		}
	}
	
	// 设置滚动条目
	void setAdapter(){
		// 清理条目
		clearItems();
		
		BoxInfo boxinfo = BoxInfo.getInstance();
		if(boxinfo != null && boxinfo.m != null && boxinfo.m.awardlist != null){
			// 父容器宽高-ItemPrefabs宽高
			float offx = 0;
			float offy = 0;
			
			// itemPrefabs本身x,y坐标
			float x0 = 80;
			float y0 = -74;
		
			// With both offsets zero, a = 80 is the column step and b = -74 the row step.
			float a = x0 - offx;
			float b = y0 - offy;
			
		
			int total = boxinfo.m.awardlist.Count;
			
			for (int i = 0; i < total; i ++ ) {
				
				BoxRewardItem item = boxinfo.m.awardlist[i];
				if(item != null){
					GameObject obj = GameObject.Instantiate(objListItem) as GameObject;
					obj.SetActive(true);
                    
					// Parented before positioning, so localPosition is relative to the container.
					obj.transform.parent = objListContainer.transform;
					// The TAG_ITEM name is what lets clearItems find this item later.
					obj.name = TAG_ITEM + i;
					
					// Six items per row; here row holds the column index and col the row. For i =
					// 7: row 1, col 1, giving position (80, -74).
					int row = i % 6;
					int col = i / 6;
					
					obj.transform.localScale = new Vector3(1, 1, 1);
					obj.transform.localPosition = new Vector3(offx + row * a, offy + col * b, 0);
					
					// 设置条目的数据
					setItem(obj, item);
				}
			}
			
		}

	}
	
	// 设置条目数据
	void setItem(GameObject obj, BoxRewardItem item){
		
		if(null != obj && item != null){
			
			// 修改奖励图片
			UISprite[] arrSprite = obj.GetComponentsInChildren<UISprite>();
			foreach (UISprite item2 in arrSprite){
				if(item2.gameObject.name == "icon_box"){
					// Sets only the first icon_box sprite to the item's picture name.
					item2.spriteName = item.itempic;
					break;
				}
			}
				        
		}
	}
	
	
	void OnDestroy(){
        // Frees assets left unreferenced once this screen is gone.
        Resources.UnloadUnusedAssets();
    }
	
	/// <summary>
	/// Detaches atlases from child sprites and fonts from child labels, then clears the inspector
	/// references.
	/// </summary>
	void gc(){
		UISprite[] arrObj = this.GetComponentsInChildren<UISprite>();
		foreach (UISprite item in arrObj){
			if(null != item){
				item.atlas = null;
			}
		}
		arrObj = null;
		
		UILabel[] arrObj2 = this.GetComponentsInChildren<UILabel>();
		foreach (UILabel item in arrObj2){
			if(null != item){
				item.font = null;
			}
		}
		arrObj2 = null;
		
		parent = null;
		TiePrefabs = null;
		TongPrefabs = null;
		YinPrefabs = null;
		JinPrefabs = null;
		objListContainer = null;
		objListItem = null;
		objAwardUI = null;
	}
}
