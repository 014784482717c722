/*
 * Drives the main-city buttons: each tap briefly enlarges the button, then after a delay either
 * opens a panel on the shared MainCityControl or starts a scene change. A scene change registers a
 * one-shot handler on a parser singleton and sends a server command. The handler sets static flags
 * (isLoaded, or rflag plus reason), and Update polls them each frame and acts on them. Because the
 * flags and loadCategory are static, whichever ClickMainBtn instance runs Update next performs the
 * switch, so a reply is handled even if the button that sent the request is gone.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ClickMainBtn : MonoBehaviour {

	private Vector3 orginLocalScale;
	/// <summary>
	/// Request flag polled by Update; -1 means nothing pending, and each branch resets it to -1 so
	/// it is handled once.
	/// </summary>
	static int rflag=-1;
	static int F_UPDATE_PLAYER_INFO=11102;
	static int F_TIPS=-100;
	/// <summary>
	/// Tip text paired with rflag==F_TIPS, shown by Update and then cleared.
	/// </summary>
	static string reason;
	
	/// <summary>
	/// Set by the network callbacks and read by Update, so the scene switch runs in Update rather
	/// than inside the callback.
	/// </summary>
	public static bool isLoaded=false;
	/// <summary>
	/// Target state for the pending switch; 3 is the value loadZhenZhan uses, and the others are
	/// GameSetting state constants.
	/// </summary>
	public static int loadCategory=-1;
	/// <summary>
	/// Cached across instances and scenes; findMainCityControlInstance only searches when it is
	/// null.
	/// </summary>
	public static MainCityControl mMainCityControl;
	/// <summary>
	/// Holds the pending LoadLevelAsync operation; Update clears it once isDone, and OnDestroy
	/// drops it.
	/// </summary>
	static AsyncOperation asynOper;
	
	// Use this for initialization
	void Start () {
		if(null==mMainCityControl){
			findMainCityControlInstance();		
		}
	}
	
	void OnDestroy(){
		asynOper=null;
	}
	

	// Update is called once per frame 到达新执政厅后监听 11102 并切换场景
	void Update () {
		if(isLoaded){
			// Cleared before acting so that one server reply triggers exactly one load of the
			// loading scene.
			isLoaded=false;
			findMainCityControlInstance();
			// Every case hands the target to CtrlLoading.stateToLoading and loads the intermediate
			// "s_loading" scene. An unmatched category does nothing.
			switch(loadCategory){
				case 3:
					CtrlLoading.stateToLoading=loadCategory;
					StartCoroutine(loadToLoading());
				break;
				
				case GameSetting.STATE_AREA:
					// Only the area case records the state being left in AreaControl.isFrom.
					AreaControl.isFrom=GameSetting.state;
					CtrlLoading.stateToLoading=loadCategory;
					StartCoroutine(loadToLoading());
				break;
				
				case GameSetting.STATE_MAINCITY:
					CtrlLoading.stateToLoading=loadCategory;
					StartCoroutine(loadToLoading());
				break;

				case GameSetting.STATE_WORLD:
					CtrlLoading.stateToLoading=loadCategory;
					StartCoroutine(loadToLoading());
				break;
			}
		}

		if(rflag==F_UPDATE_PLAYER_INFO){//new执政厅，更新用户数据，如经验，等级
			rflag=-1;
			MainCityControl.updatePlayBaseInfo();
			if(null!=mMainCityControl){
				mMainCityControl.closeProgressBar();
			}
		}
		if(rflag==F_TIPS){//飘字
			rflag=-1;
			// An empty or null reason is not shown, but the flag and text are still cleared.
			if(reason!=null && reason.Length>0){
				MainCityControl.showTips(reason);
			}
			reason=null;
		}
		if(asynOper!=null && asynOper.isDone){
			Debug.Log("  加载完了************************************ ");
			asynOper=null;
		}
	}

	void OnClick(){

		Debug.Log("    ========================主城UI:"+gameObject.name+"  state:"+GameSetting.state);

		// The general's portrait only toggles its sprite between "head" and "head1" and returns,
		// with no enlarge effect and no delayed action.
		if(name == "head_bk"){//点击武将头像，大小切换
			UISprite sp=gameObject.GetComponent<UISprite>();
			if("head".Equals( sp.spriteName)){
				sp.spriteName="head1";
			}else{
				sp.spriteName="head";
			}
			sp=null;
			return ;
		}
		if(IsInvoking("ClickRelease")){
			return;
		}
		orginLocalScale=gameObject.transform.localScale;

		// Scales x and y by 1.2 (a 1.0 button becomes 1.2) and sets z to 1. ClickRelease restores
		// the saved scale.
		gameObject.transform.localScale=new Vector3(orginLocalScale.x*1.2f,orginLocalScale.y*1.2f,1);

		// The action runs after 0.2 s, once the enlarged button has been visible. A second tap
		// within that window is ignored.
		Invoke("ClickRelease",0.2f);
	}
	
	void ClickRelease(){
		gameObject.transform.localScale=orginLocalScale;
		doButtonClick();
	}

	void doButtonClick(){
		// Clears any stale flag so an earlier reply cannot trigger a switch for this tap.
		isLoaded=false;
		switch(gameObject.name){	
			//征战按键
			case "zz_go":
			case "zz_go_back" ://征战返回按键
				// The scene-switch buttons show the progress bar before sending the request and
				// use the cached mMainCityControl directly. The panel buttons below first call
				// findMainCityControlInstance.
				mMainCityControl.showProgressBar();
				loadZhenZhan();
			break;
			//世界按键
			case "btnWorld":
				mMainCityControl.showProgressBar();
				loadWorld();
			break;
			//矿山按键
			case "btnArea":
				mMainCityControl.showProgressBar();
				// -2 is passed through to CMDWorld.cmdAreaInit unchanged.
				loadArea(-2);
			break;
			case "btnMaincity"://主城切换执政厅按键
				mMainCityControl.showProgressBar();
				loadMainCity();
			break;
			case "btnLeftSet"://主城左上角的按键
				loadSettingUI();
			break;
			case "btnChat":
				loadChat();
			break;
			
			case "btnHomeOffice":
				loadHomeOffice();
			break;
			
			case "btnGeneral":
				loadGeneral();
			break;
			
			case "btnGood":
				loadGood();
			break;
			
			case "btnLegion":
				loadLegion();
			break;
			
			case "btnTask":
				loadTask();
			break;
			
			case "btnMail":
				loadMail();
			break;

			case "btnRanklist":
				loadRankList();
				break;
			
			case "btnleftBox":
				loadBox();
				break;
			case "btnLeftCD":
				loadCDPanel();
				break;
			// Recognised but takes no action.
			case "btnAddToken":
				break;
			case "btnTianFu":
				mMainCityControl.setTianFu();
				break;
			case "btnZhenShou":
				loadHomeOfficeZhenSout();
				break;
		}
	}
	
	IEnumerator loadToLoading(){
		asynOper=Application.LoadLevelAsync("s_loading");
		yield return asynOper;
	}
	
	/// <summary>
	/// Saves the current state as oldstate, subscribes zzInitCallback, then sends the request.
	/// Update later loads the loading scene with category 3.
	/// </summary>
	public static void loadZhenZhan(){
		  GameSetting.oldstate=GameSetting.state;
		loadCategory=3;
		 DParserZhenZhang.getInstance().handler +=new DParserZhenZhang.DParserHandler(zzInitCallback);
		 CMDZhenZhanMap.cmdBattleSelect();
	}

	public static void zzInitCallback(int h,int r,System.Object obj){
		Debug.Log("   征战地图 已回调 "+h);
		// Unsubscribing with a new delegate for the same method removes the earlier subscription,
		// so the handler fires for one reply only.
		DParserZhenZhang.getInstance().handler-=new DParserZhenZhang.DParserHandler(zzInitCallback);
		isLoaded=true;
	}
	IEnumerator loadZZScene(){
		asynOper=Application.LoadLevelAsync("s_zhenzhan");
		yield return asynOper;
	}
	
	//加载主城
	public static void loadMainCity(){
		 GameSetting.oldstate=GameSetting.state;
		Debug.Log(" ClickMainBtn.cs"+"  loadMainCity");
		loadCategory=GameSetting.STATE_MAINCITY;
		 // The handler is attached before cmd11102 is sent so that the reply cannot arrive
		 // unobserved.
		 DParserUser.getInstance().handler +=new DParserUser.DParserHandler(maincityCallBack);
		 CMDMainCity.cmd11102();
	}
	static void maincityCallBack(int h,int r,System.Object obj){
		Debug.Log(GameSetting.state+" ClickMainBtn.cs"+"  maincityCallBack"+" 主城 已回调 "+h);
		DParserUser.getInstance().handler-=new DParserUser.DParserHandler(maincityCallBack);
		isLoaded=true;
	}
	IEnumerator loadMainScene(){
		asynOper=Application.LoadLevelAsync("s_maincity");
		yield return asynOper;
	}
	//转到世界地图
	void loadWorld(){
		GameSetting.oldstate=GameSetting.state;
			loadCategory=GameSetting.STATE_WORLD;
			 DParserWorld.getInstance().handler +=new DParserWorld.DParserHandler(worldCallBack);
			 CMDWorld.cmdWorldInit();
	}
	/// <summary>
	/// The only instance callback here; removing it with a new delegate still matches, since the
	/// target is the same object.
	/// </summary>
	void worldCallBack(int h,int r,System.Object obj){
		Debug.Log("   世界已回调 "+h);
		isLoaded=true;//加载世界场景切换
		DParserWorld.getInstance().handler-=new DParserWorld.DParserHandler(worldCallBack);
	}
	IEnumerator loadWorldScene(){
		asynOper=Application.LoadLevelAsync("s_world");
		yield return asynOper;
	}
	//加载矿点地图，矿山包括矿点
	public static void loadArea(int areaid){
		GameSetting.oldstate=GameSetting.state;
			loadCategory=GameSetting.STATE_AREA;
			DParserWorld.getInstance().handler +=new DParserWorld.DParserHandler(areaCallBack);
			CMDWorld.cmdAreaInit(areaid);
	}
	/// <summary>
	/// Paging variant: the callback is registered only when not already in the area state, so
	/// scrolling within the area map sends cmdUpdateAreaPageCmd without reloading the scene.
	/// </summary>
	public static void loadArea(int areaid,int scopeid){
		GameSetting.oldstate=GameSetting.state;
			loadCategory=GameSetting.STATE_AREA;
			if(GameSetting.state!=GameSetting.STATE_AREA){
				DParserWorld.getInstance().handler +=new DParserWorld.DParserHandler(areaCallBack);
			}
			CMDWorld.cmdUpdateAreaPageCmd(areaid,scopeid);
	}
	static void areaCallBack(int h,int r,System.Object obj){
		Debug.Log("   AREA 已回调 "+h);
		DParserWorld.getInstance().handler-=new DParserWorld.DParserHandler(areaCallBack);
		// The scene changes only when AreaKuanInfo reports area data. Otherwise the tip is queued
		// through reason and rflag for Update to show.
		if(AreaKuanInfo.getInstance() !=null && AreaKuanInfo.getInstance().isAreaData()){//世界地图矿山信息写入改为在网络返回时处理
			isLoaded=true;//加载矿山后场景切换
		}else{
			reason="矿山暂未开放";
			rflag=F_TIPS;
		}
	}
	IEnumerator loadAreaScene(){
		asynOper=Application.LoadLevelAsync("s_area");
		yield return asynOper;
	}
	//获取场景中MainCityControl的实例，作为全局的监听类
	public static void findMainCityControlInstance(){
		// Searches only when nothing is cached. The panel name depends on GameSetting.state: 32
		// uses "Panel_Map_World", 16 uses "Panel_AreaMap", and any other state uses "Panel_Map".
		if(null==mMainCityControl){
			try{
				string cName="Panel_Map";
				if( GameSetting.state==32){
					cName="Panel_Map_World";
				}else if( GameSetting.state==16){
					cName="Panel_AreaMap";
				}
				GameObject mPanel_Map = GameObject.Find(cName);
				// When GameObject.Find returns null this line throws NullReferenceException, which
				// the catch turns into a warning.
				mMainCityControl=mPanel_Map.GetComponentInChildren<MainCityControl>();
			}catch(NullReferenceException e){
				 Debug.LogWarning(e.StackTrace +"\n"+e.Data.ToString());
			};
		}
		// Logs a warning whenever the cache is still empty after the search, including when the
		// search threw.
		if(null==mMainCityControl){
			Debug.LogWarning("Can not find mMainCityControl ,in  class  ClickMainBtn.cs ; "+GameSetting.state);
		}
	}
	//转到执政厅设置内容
	void loadSettingUI(){
		// Each panel opener follows this pattern: refresh the cache, call the matching
		// MainCityControl setter with V_VISBLE (and 0 where the setter takes it), or log a failure
		// if no instance exists.
		findMainCityControlInstance();
		if (null != mMainCityControl) {
			Debug.Log ("loadSettingUI()");
			mMainCityControl.setSettingUI (MainCityControl.V_VISBLE);
		} else {
			Debug.Log ("loadSettingUI() FAILED"+ "     Can not find mMainCityControl ,in  class  ClickMainBtn.cs");
		}
	}
	//转到聊天
	void loadChat(){
		findMainCityControlInstance();
		if(null!=mMainCityControl){
			Debug.Log("loadChat()");
			mMainCityControl.setChat(MainCityControl.V_VISBLE,0);
		}else{
			Debug.Log("loadChat() FAILED"+"     Can not find mMainCityControl ,in  class  ClickMainBtn.cs");
		}
	}
	//转到武将信息
	void loadHomeOffice(){
		findMainCityControlInstance();
		if(null!=mMainCityControl){
			Debug.Log("loadHomeOffice()");
			mMainCityControl.setHomeOffcie(MainCityControl.V_VISBLE,0);
		}else{
			Debug.Log("loadHomeOffice() FAILED"+"     Can not find mMainCityControl ,in  class  ClickMainBtn.cs");
		}
	}
	void loadHomeOfficeZhenSout(){
		findMainCityControlInstance();
		if(null!=mMainCityControl){
			Debug.Log("loadHomeOfficeZhenSout()");
			mMainCityControl.setHomeOfficeZhenShou();
		}else{
			Debug.Log("loadHomeOfficeZhenSout() FAILED"+"     Can not find mMainCityControl ,in  class  ClickMainBtn.cs");
		}
	}
	//转到武将
	void loadGeneral(){
		findMainCityControlInstance();
		if(null!=mMainCityControl){
			Debug.Log("loadGeneral()");
				mMainCityControl.setGeneral(MainCityControl.V_VISBLE,0);
		}else{
			Debug.Log("loadGeneral() FAILED"+"     Can not find mMainCityControl ,in  class  ClickMainBtn.cs");
		}
	}
	//转到物品
	void loadGood(){
		findMainCityControlInstance();
		if(null!=mMainCityControl){
			Debug.Log("loadGood()");
			mMainCityControl.setGood(MainCityControl.V_VISBLE,0);
		}else{
			Debug.Log("loadGood() FAILED"+"     Can not find mMainCityControl ,in  class  ClickMainBtn.cs");
		}
	}
	//转到军团
	void loadLegion(){
		findMainCityControlInstance();
		if(null!=mMainCityControl){
			Debug.Log("loadLegion()");
			mMainCityControl.setLegion(MainCityControl.V_VISBLE,0);
		}else{
			Debug.Log("loadLegion() FAILED"+"     Can not find mMainCityControl ,in  class  ClickMainBtn.cs");
		}
	}
	//转到任务
	void loadTask(){
		findMainCityControlInstance();
		if(null!=mMainCityControl){
			Debug.Log("loadTask()");
			mMainCityControl.setTask(MainCityControl.V_VISBLE,0);
		}else{
			Debug.Log("loadTask() FAILED"+"     Can not find mMainCityControl ,in  class  ClickMainBtn.cs");
		}
	}
	//转到邮件
	void loadMail(){
		findMainCityControlInstance();
		if(null!=mMainCityControl){
			Debug.Log("loadMail()");
			mMainCityControl.setMail(MainCityControl.V_VISBLE,0);
		}else{
			Debug.Log("loadMail() FAILED"+"     Can not find mMainCityControl ,in  class  ClickMainBtn.cs");
		}
	}
	void loadRankList(){
		findMainCityControlInstance();
		if(null!=mMainCityControl){
			Debug.Log("loadRanklist()");
			mMainCityControl.setRankList(MainCityControl.V_VISBLE,0);
		}else{
			Debug.Log("loadRanklist() FAILED"+"     Can not find mMainCityControl ,in  class  ClickMainBtn.cs");
		}
	}
	void loadBox(){
		findMainCityControlInstance();
		if(null!=mMainCityControl){
			Debug.Log("loadBox()");
			mMainCityControl.setBox(MainCityControl.V_VISBLE,0);
		}else{
			Debug.Log("loadBox() FAILED"+"     Can not find mMainCityControl ,in  class  ClickMainBtn.cs");
		}
	}
	void loadCDPanel(){
		findMainCityControlInstance();
		if(null!=mMainCityControl){
			Debug.Log("loadCDPanel()");
			mMainCityControl.setCDPanel(MainCityControl.V_VISBLE,0);
		}else{
			Debug.Log("loadCDPanel() FAILED"+"     Can not find mMainCityControl ,in  class  ClickMainBtn.cs");
		}
	}
	
	/// <summary>
	/// Releases resources for state st by fetching the matching map component from the GameObject
	/// of mMainCityControl and calling its gc(). 2 selects CSUIZZMapControl, and any state outside
	/// these four does nothing.
	/// </summary>
	public static void gcByState(int st){
		Debug.LogWarning("    开始释放资源  state:"+st);
		if(st==GameSetting.STATE_MAINCITY){
			CSUIDragMapControl mCSUIDragMapControl=mMainCityControl.gameObject.GetComponent<CSUIDragMapControl>();
			if(null!=mCSUIDragMapControl){
				mCSUIDragMapControl.gc();
			}
			mCSUIDragMapControl=null;
		}else if(st==GameSetting.STATE_WORLD){
			WorldCityControl mWorldCityControl=mMainCityControl.gameObject.GetComponent<WorldCityControl>();
			if(null!=mWorldCityControl){
				mWorldCityControl.gc();
			}
			mWorldCityControl=null;
		}else if(st==2){
			CSUIZZMapControl mCSUIZZMapControl=mMainCityControl.gameObject.GetComponent<CSUIZZMapControl>();
			if(null!=mCSUIZZMapControl){
				mCSUIZZMapControl.gc();
			}
			mCSUIZZMapControl=null;
		}else if(st==GameSetting.STATE_AREA){
			AreaControl mAreaControl=mMainCityControl.gameObject.GetComponent<AreaControl>();
			if(null!=mAreaControl){
				mAreaControl.gc();
			}
			mAreaControl=null;
		}
	}
}
