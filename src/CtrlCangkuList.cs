/*
 * Drives the warehouse list and its detail panel. setAdapter lays out one slot per storage entry
 * in a three-column grid, and setStorageItem fills the detail panel for ClickStoreItem.clickedID.
 * Get, sell and degrade send CMDGood requests after subscribing a callback to DParsetItem; each
 * callback removes itself and only records a result code in the static rflag, which Update polls
 * each frame to show toasts, reload data or rebuild the UI. After a get or a degrade, Update
 * requests page currentPage again with size 8 and redraws the clicked slot and panel once that
 * reply comes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

public class CtrlCangkuList : MonoBehaviour, UICommonListener {
	/// <summary>
	/// The first three codes are compared with a reply's h; the rest are only written to rflag by
	/// the callbacks.
	/// </summary>
	private const int F_GET_OK= 15101;
	private const int F_INIT_OK = 39100;
	private const int F_SELL_OK = 39101;
	private const int F_SELL_FAIL = 3910100;
	private const int F_DEGRADE_OK = 39103;
	private const int F_DEGRADE_FAIL = 3910300;
	private const int F_DEGRADE_OK_UPDATE = 3910301;

	public GameObject itemParentObj;
	public GameObject itemPrefab;
	
	public static int currentPage = 0;

	/// <summary>
	/// Label ticked each second by updateRemainTimeCD; set when the detail panel shows a running
	/// timer.
	/// </summary>
	private static UILabel labelRemainTimecd = null;

	/// <summary>
	/// Pending result for Update; -1 means nothing to do.
	/// </summary>
	private static int rflag = -1;
	private static string reason = string.Empty;
	void Start () {
		adapterLcd();
	}

	private void adapterLcd(){
		int screenWidth = Screen.width;
		int screenHeigh = Screen.height;
		
		float scaleOfPanel = Screen.width/800.0f;
		// The ratio is rounded to two decimals so it can equal a literal: 1024x768 gives 1.3333,
		// read back as 1.33. Only that 4:3 case changes the layout.
		float wh = (float)Screen.width/(float)Screen.height;
		wh = float.Parse(wh.ToString("0.00"));
		if(wh==1.6f){
			

		}else if(wh==1.5f){

		}else if(wh ==1.33f ){
			itemParentObj.transform.localScale = new Vector3(200,200,200);
			transform.localPosition = new Vector3(90, 121.7208f, 0);
			UIPanel uiPanelGood = GetComponent<UIPanel>() ;

			uiPanelGood.clipRange = new Vector4( 0, -159.4771f, 520, 300);
			uiPanelGood = null;
		}
	}

	/// <summary>
	/// Reached from the sale confirmation tip, since clickBtnSell passes this object as the tip's
	/// listener; the bind status is checked again before the sale is sent.
	/// </summary>
	public void doConfirm (int flag, System.Object obj) {
		StorageInfo si = StorageInfo.getInstance();
		Storage st = si.getStorageByID(ClickStoreItem.clickedID);
		if( null != st && st.bindstatus != 1){
			DParsetItem cj = DParsetItem.getInstance();
			// cmdCallBack removes itself on its first call, so each request adds exactly one
			// handler.
			cj.handler += new DParsetItem.DParserHandler( cmdCallBack );
			CMDGood.cmdStorageSellout( st.id );
		}
	}
	
	public void doCancel () {
	}

	/// <summary>
	/// Starts the shrink animation of the detail panel by setting m on its Button_Shut Close
	/// component, as a click on that button would.
	/// </summary>
	private void closeSubUI(){
		Good good = ClickStoreItem.rootPanel.GetComponent<Good>();
		UIButton[] subBtns = good.objCommonCangKu.GetComponentsInChildren<UIButton>();
		foreach (UIButton btn in subBtns) {
			if( null != btn && "Button_Shut" == btn.gameObject.name ){
				Close cs2 = btn.gameObject.GetComponent<Close>();
				cs2.m = 1;
				break;
			}
		}
	}

	private void showTips(string msg){
		if( null != MainCityControl.objCommonTips){
			UICommonTip cmt = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
			cmt.setTipUIVisble(string.Empty, string.Empty + msg, null);
		}
	}
	
	private void showTips(string msg,  UICommonListener listener ){
		if( null != MainCityControl.objCommonTips){
			UICommonTip cmt = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
			cmt.setTipUIVisble(string.Empty, string.Empty + msg, listener);
		}
	}

	private void clickBtnGet(){
		Debug.Log("clickBtnGet");
		StorageInfo si = StorageInfo.getInstance();
		Storage st = si.getStorageByID(ClickStoreItem.clickedID);
		// Only an entry with remaining time above zero can be collected.
		if( null != st && st.remaintime > 0){

			DParsetItem cj = DParsetItem.getInstance();
			cj.handler += new DParsetItem.DParserHandler( cmdCallBack );
			CMDGood.cmdStorageGetin( st.id );
		}
	}

	private void clickBtnSell(){
		Debug.Log("clickBtnSell");

		StorageInfo si = StorageInfo.getInstance();
		Storage st = si.getStorageByID(ClickStoreItem.clickedID);

		if( null != st ){
			if( st.bindstatus != 1){
				closeSubUI();
				string colorTmp = GoodEquip.getStringColorOfEquipByQuality(st.quality);
				// Closes the detail panel first, then asks for confirmation with the item name in
				// its quality colour.
				showTips( string.Format("您确定要将物品[{0}][{1}][-]卖出么?", colorTmp, st.name) , this);
			}
		}
	}

	private void clickBtnDegrade(){
		Debug.Log("clickBtnDegrade");
		
		StorageInfo si = StorageInfo.getInstance();
		Storage st = si.getStorageByID(ClickStoreItem.clickedID);
		
		if( null != st ){
			if( st.bindstatus != 1){
				DParsetItem cj = DParsetItem.getInstance();
				cj.handler += new DParsetItem.DParserHandler( cmdDegradeCallBack );
				CMDGood.cmdDegradeEquip( st.id, 100);
			}
		}
	}

	/// <summary>
	/// Each matching h overwrites rflag in turn; a result of 1 then replaces whatever was set with
	/// the failure state and takes obj as the message string.
	/// </summary>
	private void cmdCallBack(int h, int r, object obj){
		DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler( cmdCallBack);
		Debug.Log ("    cmdCallBack   " + h + "   r:" + r);

		if(h == F_INIT_OK){
			rflag =F_INIT_OK;
		}

		if(h == F_SELL_OK){
			rflag = F_SELL_OK;
		}

		if( h == F_GET_OK){
			rflag = F_GET_OK;
		}

		if (r == 1) {
			rflag = -1;
			rflag = F_DEGRADE_FAIL;
			reason = (string)obj;
		}
	}

	private void cmdDegradeCallBack(int h, int r, object obj){
		Debug.Log ("    cmdDegradeCallBack   " + h + "   r:" + r);
		DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler( cmdDegradeCallBack);

		// Here r of 1 means success and r of -1 means failure with obj as the message; other
		// values leave rflag alone.
		if(r == 1){
			rflag = F_DEGRADE_OK;
		}

		if (r == -1) {
			rflag = -1;
			rflag = F_DEGRADE_FAIL;
			reason = (string)obj;
		}
	}


	private void cmdDegradeUpdateCallBack(int h, int r, object obj){
		DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler( cmdDegradeUpdateCallBack);
		Debug.Log ("    cmdReInforceUpdateCallBack   " + h + "   r:" + r);

		// Any reply to the list reload marks the update as done unless r is 1, which routes to the
		// failure tip.
		rflag = F_DEGRADE_OK_UPDATE;

		if (r == 1) {
			rflag = -1;
			rflag = F_DEGRADE_FAIL;
			 reason  = (string)obj;
		}
	}

	void Update(){
		// The checks run in sequence and each clears rflag before acting, so a code set by a
		// callback is handled once.
		if (rflag == F_INIT_OK) {
			rflag = -1;
			setAdapter();
		}

		if (rflag == F_GET_OK) {
			rflag = -1;
			DParsetItem cj = DParsetItem.getInstance();
			cj.handler += new DParsetItem.DParserHandler( cmdDegradeUpdateCallBack );
			// Reloads the current page, eight entries, so the collected item's new state can be
			// drawn; the reply arrives in cmdDegradeUpdateCallBack.
			CMDGood.cmdStorgeInit(currentPage, 8);
		}

		if (rflag == F_SELL_OK) {
			rflag = -1; 
			MainCityControl.updatePlayBaseInfo();
			GameObject toastObj = GameObject.FindGameObjectWithTag("labeltoast");
			ToastLabel toastLabel = toastObj.GetComponent<ToastLabel>();
			// The silver shown comes from DegradeEquipResultInfo, not from the storage entry.
			toastLabel.startToastChat(string.Format("成功卖出物品,获得{0}银币", DegradeEquipResultInfo.getInstance().m.cost));

			// The sold entry is dropped locally and clickedID cleared before the grid is rebuilt,
			// so the rebuilt list no longer has it.
			StorageInfo.getInstance().removeStorageByID( ClickStoreItem.clickedID ); 
			ClickStoreItem.clickedID = -1;
			setAdapter();
			Good good = ClickStoreItem.rootPanel.GetComponent<Good>();
			CangKu ck_ui_ctrl = good.CangKuPrefabs.GetComponent<CangKu>();
			ck_ui_ctrl.setData();

		}


		if (rflag == F_DEGRADE_OK) {
				//toast的方式 显示降级信息


			GameObject toastObj = GameObject.FindGameObjectWithTag("labeltoast");
			ToastLabel toastLabel = toastObj.GetComponent<ToastLabel>();
			toastLabel.startToastChat( DegradeEquipResultInfo.getInstance().getCopperTip() );

			rflag = -1; 
			DParsetItem cj = DParsetItem.getInstance();
			cj.handler += new DParsetItem.DParserHandler( cmdDegradeUpdateCallBack );
			CMDGood.cmdStorgeInit(currentPage, 8);
		}

		// Redraws only the clicked slot and the detail panel from the reloaded data.
		if (rflag == F_DEGRADE_OK_UPDATE) {
			rflag = -1; 
			updateClickedItemInList();
			Good good = ClickStoreItem.rootPanel.GetComponent<Good>();
			setStorageItem(good.objCommonCangKu);
		}

		if (rflag == F_DEGRADE_FAIL) {
			rflag = -1; 
			if( null != MainCityControl.objCommonTips){
					UICommonTip cmt = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
					cmt.setTipUIVisble(string.Empty, string.Empty + reason, null);
			}
		}
	}

	private void updateRemainTimeCD(){
		//将剩余的时间更新了
		StorageInfo si = StorageInfo.getInstance();
		
		Storage st = si.getStorageByID( ClickStoreItem.clickedID );
		if( null != st && null != labelRemainTimecd){
			
			// remaintime drops by 1000 per call, one call per second: 2500 shows, then 1500, then
			// 500, which is not above 900, so the time becomes 0, the timer stops and the panel is
			// rebuilt without a countdown.
			labelRemainTimecd.text = "剩余时间" + CDPannelEntity.getTimeByMillSecords(st.remaintime );
			if(st.remaintime > 900){
				st.remaintime = st.remaintime-1000;
			}else{
				st.remaintime = 0;
				CancelInvoke();

				Good good = ClickStoreItem.rootPanel.GetComponent<Good>();
				setStorageItem(good.objCommonCangKu);
			}
		}
	}
	
	public void setStorageItem(GameObject objCangkuXinXi ){
		objCangkuXinXi.SetActive(true);
		
		StorageInfo si = StorageInfo.getInstance();
		
		Storage st = si.getStorageByID( ClickStoreItem.clickedID );
		
		if( null != st){
			
			UILabel[] labels = objCangkuXinXi.GetComponentsInChildren<UILabel>();
			UISprite[] itemIcons = objCangkuXinXi.GetComponentsInChildren<UISprite>();
			UIButton[] btns = objCangkuXinXi.GetComponentsInChildren<UIButton>();
			foreach (UISprite tmpSprite in itemIcons) {
				if ( "icon_good" == tmpSprite.gameObject.name){
					tmpSprite.spriteName = st.pic;
				}
			}

			// The Get button keeps its position while more than 900 remains; otherwise its z is
			// set to 999999.
			foreach (UIButton tmpBtn in btns) {
				if(null != tmpBtn && "Button_Get" == tmpBtn.gameObject.name){
					Vector3 v3 = tmpBtn.gameObject.transform.localPosition;
					if(st.remaintime > 900){
						tmpBtn.gameObject.transform.localPosition = new Vector3( v3.x,v3.y,0);
					}else{
						tmpBtn.gameObject.transform.localPosition = new Vector3( v3.x,v3.y,999999);
					}
				}
			}

			string strColor = "[ffffff]";
			if( null != st ){
				strColor = "["+GoodEquip.getStringColorOfEquipByQuality(st.quality)+"]";
			}
			string strColor2 = "[ffffff]";
		
			foreach (UILabel go in labels) {
				switch (go.gameObject.name) {
				case "Label_MingCheng":
					go.text = strColor2 + "名称:";
					break;
				case "Label_ZhuangBeiDengJi":
					go.text = strColor2 + "装备等级:";
					break;
				case "Label_WuJiangDengJi":
					go.text = strColor2 + "英雄等级:";
					break;
				case "Label_ShuXing":
					go.text = strColor2 + "属性:";
					break;
				case "Label_BingLi":
					go.text = strColor2 + "生命:";
					break;
				case "Label_JiaGe":
					go.text = strColor2 + "价格:";
					break;
				case "Label_ShuoMing":
					go.text = strColor2 + "说明:";
					break;
				case "Label_MaiChuJiaGe":
					go.text = strColor2 + "卖出价格:";
					break;
				case "Label_JiangJiJiaGe":
					go.text = strColor2 + "降级获得:";
					break;
				case "Label_MaiChu":
					go.text = strColor2 + "卖出";
					break;
				case "Label_GetGood":
					go.text = strColor2 + "领取";
					break;
				case "Label_JiangJi":
					go.text = strColor2 + "降级";
					break;

				case "VLabel_MingCheng":
					go.text = strColor + st.name ;
					break;
				case "VLabel_ZhuangBeiDengJi":
					go.text = strColor + st.equipstagename +st.equiplevel +"星";
					break;
				case "VLabel_WuJiangDengJi":
					go.text = strColor + string.Format("英雄{0}级以上可装备", st.lv);
					break;
				case "VLabel_ShuXing":
					go.text = strColor + Equipment.getMainAttrDes(st.equiptype) + st.attribute ;
					break;
				case "VLabel_BingLi":
					go.text = strColor + "+"+ st.hp;
					break;
				case "VLabel_JiangJiHuoDe":
					go.text = strColor+ st.degradecoppercost+"银币";
					break;
				case "VLabel_MaiChuJiaGe":
					go.text = strColor+ st.value+"银币";
					break;
				case "VLabel_ShuoMing":
					go.text = strColor+st.intro;
					break;
				case "VLabel_TimeLeft":
					// Any earlier timer is cancelled first so at most one updateRemainTimeCD
					// repeats, even when the panel is refilled.
					CancelInvoke();
					if(st.remaintime > 900){
						labelRemainTimecd = go;
						//将剩余的时间更新了
						go.text = "剩余时间" + CDPannelEntity.getTimeByMillSecords(st.remaintime );	
						//更新方法
						InvokeRepeating( "updateRemainTimeCD" , 1, 1.0f);

					}else{
						go.text = string.Empty;
					}
					break;
				default:
					break;
				}
			}
			
			
		}
		
	}
	
	
	public void test(){
	}

	/// <summary>
	/// Destroys every descendant whose name begins with good, including the goodbtn buttons; Unity
	/// destroys them at the end of the frame, so they still exist while setAdapter builds the new
	/// slots.
	/// </summary>
	private void clearParaentOldItems(){
		if (null != itemParentObj && itemParentObj.transform.childCount > 0 ) {

			Transform[] trans = itemParentObj.GetComponentsInChildren<Transform>();
			foreach (Transform tran in trans) {
				if(tran.gameObject.name.StartsWith("good")){
					Destroy( tran.gameObject );
				}
			}

		}

	}
	public void setAdapter(){
		clearParaentOldItems();
		StorageInfo si = StorageInfo.getInstance();
		if (null == si || null == si.m) {
			return;
		}
		List<Storage> items = si.m.storehousedto;
		int numCount = si.m.numCount;
		
		
		float startX = -0.7f;
		float startY = -0.2720463f;
		float eventX = 0f;
		float eventY = -1.112045f;

		//offset的长度来进行移动操作
		float offX = ( eventX - startX ) ;
		float offY = ( eventY - startY ) ;
		
		// Slot count is the largest of numCount, the entry count and storesize, so unused capacity
		// still shows as blank slots.
		int num = numCount > items.Count ? numCount : items.Count;
		if (num < si.m.storesize ) {
			num = si.m.storesize;
		}

		for (int i = 0; i < num; i++) {
			GameObject newPanelItem = (GameObject) Instantiate( itemPrefab );

		    newPanelItem.SetActive(true);
			newPanelItem.transform.parent = itemParentObj.transform;
			
			newPanelItem.name = "good" + i;
			UIButton btn = newPanelItem.GetComponentInChildren<UIButton>();
			btn.gameObject.name = "goodbtn"+i;
			
			//---------------------------------------------------排布
			
			int row = i % 3;
			int col = i / 3;
			
			newPanelItem.transform.localScale = new Vector3(1, 1, 1);
			newPanelItem.transform.localPosition = new Vector3(startX + (row * offX), startY + (col * offY), 0);
			//---------------------------------------------------

			if (items.Count > i ) {
				Storage tmp = items[i];
				// Filled slots are renamed good plus the storage id, which ClickStoreItem parses
				// back into clickedID.
				newPanelItem.name = "good" + tmp.id;
				if (null != tmp) {
					btn.gameObject.SetActive(true);
					setItem(newPanelItem, tmp);
				}else{
					btn.gameObject.SetActive(false);
					setItem (newPanelItem, null);
				}
			}else{
				// The underscore keeps empty slots from parsing as an ID, and their button is
				// hidden.
				newPanelItem.name = "good_" + i;

				btn.gameObject.SetActive(false);
				setItem (newPanelItem, null);
			}
			
		}
		
		checkIcon();
	}
	
	/// <summary>
	/// Adds LoadMaterialGoodIcon to the grid parent if it is missing, then calls its
	/// checkAndFixMaterial.
	/// </summary>
	private void checkIcon() {
		if (null != itemParentObj) {
			LoadMaterialGoodIcon lic = itemParentObj.GetComponent<LoadMaterialGoodIcon>();
			if(null == lic){
				lic = itemParentObj.AddComponent<LoadMaterialGoodIcon>();
			}
			lic.checkAndFixMaterial();
		}
	}
	
	private void setItem (GameObject obj, Storage sto){
		UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
		
		// Empty slots get the grey colour, blank labels and a placeholder icon.
		string strColor = "[454545]";
		if( null != sto ){
			strColor = "["+GoodEquip.getStringColorOfEquipByQuality(sto.quality)+"]";
		}
		foreach(UILabel go in labels){
			switch(go.gameObject.name){
				case "Label_ChaKan":
					go.text = "查看";
					break;
				case "Label_Lv":
				if( null != sto ){
					go.text = strColor+sto.getLevelDes();
				}else{
					go.text = string.Empty;
				}
					break;
				case "Label_Name":
				if( null != sto ){
					go.text = strColor+sto.name;
				}else{
					go.text = string.Empty;
				}
					break;
			}
		}
		
		UISprite[] itemIcons = obj.GetComponentsInChildren<UISprite>();
		foreach (UISprite itemIcon in itemIcons) {
			if ("icon" == itemIcon.gameObject.name){
				if( null != sto ){
					itemIcon.spriteName = sto.pic;
				}else{
					itemIcon.spriteName = "wj_buzhen_yes";
				}
			}else if("iconflag" == itemIcon.gameObject.name){
				// The flag icon shows goods_wait while the entry still has remaining time.
				if( null != sto && sto.remaintime  > 0){
					itemIcon.spriteName = "goods_wait";
				}else{
					itemIcon.spriteName = "goods_blank";
				}
			}
		}
		
	}

	/// <summary>
	/// Updates the item UI in the list.
	/// </summary>
	private void updateClickedItemInList(){
		Transform[] trans = itemParentObj.GetComponentsInChildren<Transform>();
		foreach (Transform tran in trans) {
			if( null != tran && tran.gameObject.name.StartsWith("good") ){

				// For good42 the ID is 42; goodbtn names become btn and are skipped by the b test,
				// and good_ names fail to parse and are ignored in the catch.
				string strID = tran.gameObject.name.Substring("good".Length);
				int itemID = -1;
				try {
					if(!strID.StartsWith("b")){
						itemID = int.Parse(strID);
						
						if(itemID == ClickStoreItem.clickedID){
							Debug.Log ("   更新列表中 降级后的ITEM");
							StorageInfo si = StorageInfo.getInstance();
							Storage st = si.getStorageByID(ClickStoreItem.clickedID);
							// Only the first slot with the clicked ID is redrawn.
							setItem ( tran.gameObject, st);
							break;
						}
					}					
				} catch (System.Exception) {
				}				
			}
		}
	}

}
