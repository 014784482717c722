/*
 * Drives a hero training panel that starts, ends and speeds up training, buys training slots and
 * clears a cooldown through server commands. Each command subscribes a static callback to a
 * parser's handler, and the callback unsubscribes itself, then records the outcome in the static
 * rflag and reason fields. Update polls rflag every frame, acts on it and resets it to 0, so
 * results are handled on Unity's frame loop. Paid actions first open the shared UICommonTip dialog
 * with UICommonTip.FLAG set, and the dialog's confirm comes back through doConfirm. The shared
 * GeneralTranInfo singleton holds the data every view reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class Train : MonoBehaviour,UICommonListener
{
	/// <summary>
	/// The *_OK codes are the command codes that callbacks receive as h. The *_FAIL codes are local
	/// rflag values only, built by appending 00 to the OK code.
	/// </summary>
	private const int F_START_TRAIN_OK = 41101;
	private const int F_START_TRAIN_FAIL = 4110100;
	private const int F_END_TRAIN_OK = 41102;
	private const int F_END_TRAIN_FAIL = 4110200;
	private const int F_CLICK_GENERAL_OK = 41107;
	private const int F_CLICK_GENERAL_FAIL = 4110700;
	private const int F_ADD_POSITION_OK = 41106;
	private const int F_GETCLEAR_CD_COST = 11300;
	private const int F_CLEAR_CD = 11301;
	
	/// <summary>
	/// objPanelRoot must carry a General20 whose Hero_List has a CtrlGeneralList, or the success
	/// branch of Update throws.
	/// </summary>
	public GameObject objPanelRoot;
    public GameObject WuHun;
	public GameObject Training;
	public GameObject TimeModelUI;
	public GameObject objGeneralAttri;
	public GameObject objToastuilabel;
	private GameObject obj3 = null;
	private GameObject objCommonTips;
	/// <summary>
	/// Written by the static callbacks and consumed by Update. 0 means nothing pending, 1 means a
	/// generic cooldown failure, and any other value is one of the constants above.
	/// </summary>
	private static int rflag = 0;
	
	/// <summary>
	/// Static so the static CMDClickGeneral and the callbacks can use it. setData overwrites it
	/// with the general matching the detail record.
	/// </summary>
	public static int clickedGeneralid = 0;
	
	/// <summary>
	/// Cached by updateTrainUI so the one-second timer can update the two countdowns without
	/// searching the children again.
	/// </summary>
	UILabel labelTrainCD = null;
	UILabel labelTufeiCD = null;
	
	void Start(){
		setTitleLabel ();
		
		// The training panel stays hidden until setData finds a general whose trainflag is
		// nonzero.
		Training.SetActive (false);
	}
	
	/// <summary>
	/// Looks up the shared dialog from MainCityControl on first use. If none exists yet, nothing is
	/// shown and no confirm can arrive.
	/// </summary>
	private void showTips(string msg,UICommonListener listener )
	{
		if (null == objCommonTips) {
			objCommonTips = MainCityControl.objCommonTips;
		}
		if (null != objCommonTips)
		{
			UICommonTip tipUI = objCommonTips.GetComponent<UICommonTip> ();
			{
				tipUI.setTipUIVisble (string.Empty, string.Empty + msg,listener);
			}
		}
	}
	/// <summary>
	/// Holds the server text from the last callback. For the cooldown cost query it carries the
	/// cost shown in the confirm dialog, not an error.
	/// </summary>
	static string reason = string.Empty ;
	void Update(){
		// Each branch resets rflag before doing its work, so the later ifs in this method cannot
		// also fire in the same frame.
		if (rflag == F_GETCLEAR_CD_COST) 
		{
			rflag =0;
			// Setting FLAG before opening the dialog makes doConfirm receive F_GETCLEAR_CD_COST
			// and send the actual clear command.
			UICommonTip.FLAG = F_GETCLEAR_CD_COST;
			showTips (  string.Format( "您确定花费[7070ff]{0}钻石[-]将等待时间清零么?",reason ) ,this);
			reason = string.Empty;
		}
		if (rflag == F_CLEAR_CD) 
		{
			rflag = 0;
			MainCityControl.updatePlayBaseInfo();
			//将等待时间清零
			GeneralTranInfo info = GeneralTranInfo.getInstance();
			// The clear succeeded, so the local cooldown is zeroed before the training view is
			// redrawn from it.
			info.m.cd = 0;
			try {
				General g = GeneralTranInfo.getInstance().getGeneralByID(clickedGeneralid);
				updateTrainUI(g);
			} catch (System.Exception) {
				// getGeneralByID may fail for a stale clickedGeneralid. In that case the whole
				// view is rebuilt from the singleton instead.
				setData ();//返回的信息不对，得重载数据
			}
		}
		if (rflag == F_START_TRAIN_OK || rflag == F_CLICK_GENERAL_OK || rflag == F_END_TRAIN_OK) 
		{
			if(rflag == F_END_TRAIN_OK)
			{
				// An end-train result can carry a message. It is shown once as a toast and then
				// cleared so it does not repeat.
				string tufeiMsg = GeneralTranInfo.getInstance().getTufeiMsg();
				if(tufeiMsg!=null&&tufeiMsg.Length>0)
				{
					rflag = 0;
					addToast(tufeiMsg);
					GeneralTranInfo.getInstance().clearTufeiMsg();
				}
			}
			
			General20 generalPanel = objPanelRoot.GetComponent<General20> ();
			CtrlGeneralList generalList = generalPanel.Hero_List.GetComponent<CtrlGeneralList> ();
			generalList.updateGeneralListBackground(clickedGeneralid);
			// Only a newly started training changes which heroes the list marks as training.
			if (rflag == F_START_TRAIN_OK) {
				generalList.setTrainGeneralList();
			}
			rflag =0;
			setTitleLabel();
			setData ();
		}else if (rflag == 1 || rflag == F_START_TRAIN_FAIL || rflag == F_CLICK_GENERAL_FAIL||rflag == F_END_TRAIN_FAIL){
			rflag =0;
			Debug.Log ("			Update ERROR: "+reason);
			if (reason != null && reason.Length > 0) {
				if (null == objCommonTips) {
					objCommonTips = MainCityControl.objCommonTips;
				}
				if (null != objCommonTips)
				{
					UICommonTip tipUI = objCommonTips.GetComponent<UICommonTip> ();
					tipUI.setTipUIVisble (string.Empty, string.Empty + reason ,null);
				}
			}
		}
		// After a slot purchase, the detail view and player info are refreshed, and the new slot
		// total and used count are reported from info.m.
		if (rflag == F_ADD_POSITION_OK) {
			rflag =0;
			MainCityControl.updatePlayBaseInfo();
			GeneralTranInfo info = GeneralTranInfo.getInstance();
			Generaldto generaldto = info.m.generaldto;
			updateGeneralDetailView(generaldto);
			
			if (null == objCommonTips) {
				objCommonTips = MainCityControl.objCommonTips;
			}
			if (null != objCommonTips)
			{
				UICommonTip tipUI = objCommonTips.GetComponent<UICommonTip> ();
				string msg = string.Format("增加训练位置成功\n您当前共有[00ff00]{0}[-]训练位,已使用[00ff00]{1}[-]个.",info.m.maxnum,info.m.currentnum);
				tipUI.setTipUIVisble (string.Empty, string.Empty + msg,null);
			}
		}
		
	}
	
	void setTitleLabel(){
		
		// GetComponentsInChildren skips inactive objects by default, so this is called again after
		// panels are toggled, to label the ones that just appeared.
		UILabel[] temp = gameObject.GetComponentsInChildren<UILabel> ();
		foreach (UILabel label in temp) {
			setTitleLabel (label);
		}
		temp = null;
	}
	/// <summary>
	/// Maps a label's GameObject name to fixed white-prefixed text. Labels with other names keep
	/// their text.
	/// </summary>
	void setTitleLabel(UILabel label){
		string havecolor ="[ffffff]";
		var obj = label.gameObject;
		switch (obj.name) {
		case "Label_WuHun":
			label.text = havecolor + "武魂训练师";
			break;
		case "Label_KaiShi":
			label.text = havecolor + "开始训练";
			break;
		case "Label_ZengJia":
			label.text = havecolor + "增加训练位";
			break;
		case "Label_WuJiang":
			label.text = havecolor + "英雄列表";
			break;
		case "Label_ShiJian":
			label.text = havecolor + "训练时间";
			break;
		case "Label1":
			label.text = havecolor + "英雄:";
			break;
		case "Label2":
			label.text = havecolor + "等级:";
			break;
		case "Label3":
			label.text = havecolor + "兵种:";
			break;
		case "Label4":
			label.text = havecolor + "属性:";
			break;
		case "Label5":
			label.text = havecolor + "生命:";
			break;
		case "Label6":
			label.text = havecolor + "部队:";
			break;
		case "Label7":
			label.text = havecolor + "战力:";
			break;
		case "Labelbutton1":
			label.text = havecolor + "变更模式";
			break;
		case "Labelbutton2":
			label.text = havecolor + "结束训练";
			break;
		case "Labelbutton3":
			label.text = havecolor + "突飞猛进";
			break;
		case "Labelbutton4":
			label.text = havecolor + "钻石突飞";
			break;
		case "Labeling1":
			label.text = havecolor + "训练模式:";
			break;
		case "Labeling2":
			label.text = havecolor + "训练冷却时间:";
			break;
		case "Labeling3":
			label.text = havecolor + "英雄经验:";
			break;
		case "Labeling5":
			label.text = havecolor + "消耗军功:";
			break;
		case "Labeling6":
			label.text = havecolor + "突飞获得经验:";
			break;
		case "Labeling7":
			label.text = havecolor + "突飞令:";
			break;
		case "Labeling8":
			label.text = havecolor + "突飞冷却时间:";
			break;
		}
		havecolor = null;
	}
	
	
	//主菜单按钮，
	void WuHunOnClicked(){		
    }
	//变更模式按钮
	void btnClickChangeMode(){
	}
	//结束训练按钮
	void btnClickEndTrain(){
		Debug.Log("    btnClickEndTrain");
		// The end-train request is sent only after the dialog is confirmed, via doConfirm with
		// F_END_TRAIN_OK. If the shared dialog is missing, the click does nothing.
		if (null != MainCityControl.objCommonTips)
		{
			objCommonTips = MainCityControl.objCommonTips;
			UICommonTip tipUI = objCommonTips.GetComponent<UICommonTip> ();
			UICommonTip.FLAG = F_END_TRAIN_OK;
			tipUI.setTipUIVisble (string.Empty, "您确定花费[7070ff]1 钻石[-]结束训练么?",this);
		}
	}
	/// <summary>
	/// The flag matches the value this class stored in UICommonTip.FLAG before opening the dialog.
	/// Flags with no branch are ignored.
	/// </summary>
	public void doConfirm(int flag, object obj)
    {
		Debug.Log ("    doConfirm 共用DIALOG 接口doConfirm 确认调用 flag:"+flag);
		if (flag == Train.F_END_TRAIN_OK) {
			DParserGeneral.getInstance ().handler += cmdCallBack;
			// The second argument selects how training ends. This path passes 0, btnClickTufei
			// passes 1, and btnClickTufeiGold passes 2.
			CMDGeneral.cmdEndTrain (Train.clickedGeneralid,0);
		} else if (flag == Train.F_ADD_POSITION_OK) {
			DParserGeneral.getInstance().handler += cmdCallBack;
			CMDGeneral.cmdAddTrainPosition();
		} else if(flag == F_GETCLEAR_CD_COST)
		{
			DParserUser.getInstance().handler += cmdCDCallBack;
			// Uses the same (6, 0) arguments as the cost query in btnClickTufeiCDClear. The reply
			// arrives in cmdCDCallBack as F_CLEAR_CD.
			CDControl.cmdClearCD(6, 0);
		}
    }
    public void doCancel()
	{
		Debug.Log ("    doCancel");
	}
	//突飞按钮
	void btnClickTufei(){
		Debug.Log("    btnClickTufei");
		// Compares the general's jyungong cost with the player's total. If the cost is higher, a
		// notice is shown instead of sending the command.
		General g = GeneralTranInfo.getInstance ().getGeneralByID (Train.clickedGeneralid);
		if (g != null && g.jyungong > PlayerGameData.getInstance ().getJyungong()) {
			//军功不足，无法突飞猛进
			if (null != MainCityControl.objCommonTips){
				objCommonTips = MainCityControl.objCommonTips;
				UICommonTip tipUI = objCommonTips.GetComponent<UICommonTip> ();
				UICommonTip.FLAG = 0;
				tipUI.setTipUIVisble (string.Empty, "军功不足,无法突飞猛进",null);
				return;
			}
		}
		
		DParserGeneral.getInstance ().handler += cmdCallBack;
		CMDGeneral.cmdEndTrain (Train.clickedGeneralid,1);
	}
	//清除突飞冷却时间
	void btnClickTufeiCDClear(){
		Debug.Log("    btnClickTufeiCDClear");
		GeneralTranInfo instance = GeneralTranInfo.getInstance ();
		// The cost is only queried while a cooldown is running. The reply makes Update open the
		// confirm dialog.
		if(instance!=null&&instance.m!=null&&instance.m.cd>0)
		{
			DParserUser.getInstance().handler+=cmdCDCallBack;
			CDControl.cmdGetCDCost (6, 0);
		}else
		{
		}
	}
	//钻石突飞按钮
	void btnClickTufeiGold(){		
		Debug.Log("    btnClickTufeiGold");
		// The gold check happens on the client before the mode-2 request is sent.
		if (PlayerGameData.getInstance ().getGold () >= 50) {
			DParserGeneral.getInstance().handler += cmdCallBack;
			CMDGeneral.cmdEndTrain (Train.clickedGeneralid,2);
		}else{
			//钻石不足    
			if (null != MainCityControl.objCommonTips){
				objCommonTips = MainCityControl.objCommonTips;
				UICommonTip tipUI = objCommonTips.GetComponent<UICommonTip> ();
				UICommonTip.FLAG = 0;
				tipUI.setTipUIVisble (string.Empty, "钻石不足!",null);
			}
			return;
		}
	}
	
	//开始训练按钮
	void TrainingOnClicked(){
		GameObject obj = TimeModelUI;
		// Each time checkbox is named "Checkbox" plus a 1-based number. The checked one selects a
		// timemodel by position. For example, "Checkbox2" gives time 2 and picks tmlist[1].id.
		UICheckbox[] temp = obj.GetComponentsInChildren<UICheckbox>();
		int time = 0;
		foreach(UICheckbox uic in temp)
		{
			if(uic.isChecked)
			{
				time = int.Parse(uic.gameObject.name.Substring("Checkbox".Length));
				break;
			}
		}
		
		// If no box is checked, time stays 0, no index matches, and the request goes out with
		// model 0.
		int tmodel = 0;
		List<Timemodel> tmlist = GeneralTranInfo.getInstance().m.timemodel;
		for(int i=0;i<tmlist.Count;i++)
		{
			if(time-1==i)
			{
				tmodel = tmlist[i].id;
				break;
			}
		}
		
		
		Debug.Log ("   点了开始训练 time:"+time+"       clickedGeneralid:"+Train.clickedGeneralid+"    trainmodel:"+tmodel);
		DParserGeneral.getInstance ().handler += cmdCallBack;
		CMDGeneral.cmdStartTrain (Train.clickedGeneralid,tmodel);
		
	}
	/// <summary>
	/// The prompt's cost comes from info.m.cost. Confirming leads to doConfirm with
	/// F_ADD_POSITION_OK.
	/// </summary>
	private void ClickAddTrainPosition(){
		bool haveenoughgold = false;
		if (PlayerGameData.getInstance () != null && PlayerGameData.getInstance ().getGold () >= GeneralTranInfo.getInstance ().m.cost) {
			haveenoughgold = true;
		} else {
			haveenoughgold =false;
		}
		haveenoughgold = true;
		if (null != MainCityControl.objCommonTips)
		{
			objCommonTips = MainCityControl.objCommonTips;
			UICommonTip tipUI = objCommonTips.GetComponent<UICommonTip> ();
			if (haveenoughgold) 
			{
				UICommonTip.FLAG = F_ADD_POSITION_OK;
				string msg = string.Format("增加训练位置能让多个英雄同时训练\n你确认花费[00ff00]{0}钻石[-]增加一个训练位置么？",GeneralTranInfo.getInstance().m.cost);
				tipUI.setTipUIVisble (string.Empty, string.Empty + msg,this);
			}
			else
			{
				UICommonTip.FLAG = 0;
				tipUI.setTipUIVisble (string.Empty, "钻石不足!",null);
			}
		}
	}
	
	/// <summary>
	/// Unsubscribes first, so each subscription handles exactly one reply. For the cost query a
	/// positive r means success, while the clear command succeeds on r == 0.
	/// </summary>
	public static void cmdCDCallBack(int h, int r, System.Object obj)
	{
		DParserUser.getInstance().handler-=cmdCDCallBack;
		if (h == Train.F_GETCLEAR_CD_COST) 
		{
			if (r > 0)
			{
				reason = (string)obj;
				rflag =  Train.F_GETCLEAR_CD_COST;
			}
			else
			{
				rflag = 1;
				reason = (string)obj;
			}
		}
		else if (h == Train.F_CLEAR_CD)
		{
			if(r==0)
			{
				rflag =  Train.F_CLEAR_CD;
			}
			else
			{
				rflag = 1;
				reason = (string)obj;
			}
		}
	}
	//响应武将列表的信息
	public static void cmdCallBack(int h, int r, System.Object obj)
    {
		Debug.Log("  cmdCallBack  h:"+h);
		DParserGeneral.getInstance().handler -=cmdCallBack;
		if (h == Train.F_START_TRAIN_OK) 
		{
			if (r == 0) 
			{
				Train.rflag = Train.F_START_TRAIN_OK;
			}else
			{
				Train.rflag = Train.F_START_TRAIN_FAIL;
				reason = (string)obj; 
			}
		}else if (h == Train.F_CLICK_GENERAL_OK) 
		{
			if (r == 0) 
			{
				Train.rflag = Train.F_CLICK_GENERAL_OK;
			}else
			{
				Train.rflag = Train.F_CLICK_GENERAL_FAIL;
				reason = (string)obj; 
			}
		}else if (h == Train.F_END_TRAIN_OK) 
		{
			if (r == 0) 
			{
				Train.rflag = Train.F_END_TRAIN_OK;
			}else
			{
				Train.rflag = Train.F_END_TRAIN_FAIL;
				reason = (string)obj; 
			}
		}else if (h == Train.F_ADD_POSITION_OK) 
		{
			if(r == 0)
			{
				Train.rflag = Train.F_ADD_POSITION_OK;
			}else
			{
				// A failed slot purchase reuses F_START_TRAIN_FAIL, so Update just shows reason as
				// for any failure.
				Train.rflag = Train.F_START_TRAIN_FAIL;
				reason = (string)obj; 
			}
		}
    }

	/// <summary>
	/// The id is stored after the request goes out. Update uses it when the F_CLICK_GENERAL_OK
	/// reply arrives.
	/// </summary>
	public static void CMDClickGeneral(int generalid)
	{
		DParserGeneral.getInstance ().handler += cmdCallBack;
		CMDGeneral.cmdClickGeneralInList(generalid);
		Train.clickedGeneralid = generalid;
	}
	
	public static void addToast( string msg)
	{
		Debug.Log ("		addToast:"+msg);
		// Needs an active object tagged "labeltoast" that carries a ToastLabel.
		GameObject objToast = GameObject.FindGameObjectWithTag ("labeltoast");
		ToastLabel toast = objToast.GetComponent<ToastLabel>();
		toast.startToast(msg,0,Color.white);
	}
	public void test()
	{
		//加载文件，设置英雄数据
		TextAsset file = (TextAsset)Resources.Load("41100", typeof(TextAsset));
		string filetext = file.text;
		
		Debug.Log (filetext);
		
		GeneralTranInfo tranInfo = CaltenoJson.ToObject<GeneralTranInfo>(filetext);
		
		GeneralTranInfo.setInstance(tranInfo);
		Debug.Log(GeneralTranInfo.getInstance().tolog());
	}
	/// <summary>
	/// Does nothing until the singleton and its m are loaded. The general shown is the one whose
	/// pic matches the detail record.
	/// </summary>
	public void setData()
	{
		GeneralTranInfo info = GeneralTranInfo.getInstance();
		if (info == null||info.m == null)
		{
			return;
		}
		Generaldto generaldto = info.m.generaldto;
		updateGeneralDetailView(generaldto);
		General temp = GeneralTranInfo.getInstance().getGeneralByPic(generaldto.pic);
		clickedGeneralid = temp.generalid;
		updateTrainCenterView(temp);
	}
	/// <summary>
	/// trainflag 0 shows the time-model picker, and any other value shows the running-training
	/// panel. The titles are reapplied because the newly active labels were skipped before.
	/// </summary>
	private void updateTrainCenterView(General general)
	{
		if (general.trainflag == 0) {//可以尽早训练
			trainTimemModelUI();
			setTitleLabel();
		} else {//   正在训练
			Training.SetActive(true);
			TimeModelUI.SetActive(false);
			updateTrainUI(general);
			setTitleLabel();
		}
	}	
	private void trainTimemModelUI()//开始训练
	{
		
		Training.SetActive(false);
		
		TimeModelUI.SetActive(true);
		GameObject obj = TimeModelUI;
		List<Timemodel> tm = GeneralTranInfo.getInstance().m.timemodel;
		string havecolor ="[707070]";
		
		UICheckbox[] temp = obj.GetComponentsInChildren<UICheckbox>();
		
		int time = 0;
		// Checkboxes beyond the number of timemodels are hidden. For example, with 3 models
		// Checkbox4 is hidden, and Checkbox1 is checked by default. A null entry hides its box
		// too.
		foreach(UICheckbox uic in temp)
		{
			time = int.Parse(uic.gameObject.name.Substring("Checkbox".Length));
			if(time-1<tm.Count)//有可用的时间段,否则就直接将其隐藏
			{
				Timemodel t = tm[time-1];
				if(t!=null)
				{
					uic.gameObject.SetActive(true);
					UILabel l = uic.GetComponentInChildren<UILabel>();
					// The label text is the grey prefix, then time, unit and cost in parentheses.
					l.text = havecolor + t.time + t.timeunit + "("+t.cost+")";
					
					if(time==1)//默认选中第一个时间段
					{
						
						uic.isChecked = true;
					}else
					{
						
						uic.isChecked = false;
					}
				}else
				{
					uic.gameObject.SetActive(false);
				}
				
			}else{
				uic.gameObject.SetActive(false);
			}
			
		}
		string cname = "Label_ShiJian";
		UILabel[] temp1 = obj.GetComponentsInChildren<UILabel>();
		for(int i=0;i<temp1.Length;i++)
		{
			if(temp1[i].gameObject.name == cname)
			{
				temp1[i].text = havecolor + "训练时间";
				break;
			}
		}
		temp1 = null;
		
		temp = null;
		
		cname = null;
	}
	//训练中
	private void updateTrainUI(General general)
	{
		// Fills each label under Training by its object name and caches the two countdown labels.
		string havecolor ="[ffffff]";
		UILabel[] l = Training.GetComponentsInChildren<UILabel>();
		
		foreach(UILabel v in l)
		{
			switch (v.gameObject.name){
			case "Labeling_1":
				// Falls back to the fixed default name when getTrainModel finds no entry for this
				// model id.
				int trainmodel = (int)general.trainmodel;
				Trainmodel tm = GeneralTranInfo.getInstance().getTrainModel(trainmodel);
				if(tm!=null)
				{
					v.text =havecolor + tm.name;
				}else
				{
					v.text = havecolor + "普通模式";
				}
				break;
			case "Labeling_2":
				labelTrainCD = v;
				v.text = havecolor + general.remainingtime + "" ;
				break;
			case "Labeling_4":
				v.text = havecolor + general.generalexp + " / [0000ff]"+general.nextlevelexp;
				break;
			case "Labeling_5":
				v.text = havecolor + general.jyungong + "" ;
				break;
			case "Labeling_6":
				v.text = havecolor + general.jyungongexp + "" ;
				break;
			case "Labeling_7":
				v.text = havecolor + GeneralTranInfo.getInstance().m.tufeiTokenCount+"[突飞时优先使用]" ;
				break;
			case "Labeling_8":
				labelTufeiCD = v;
				if(GeneralTranInfo.getInstance().m.cd>0)
				{
					v.text = havecolor + CDPannelEntity.getTimeByMillSecords(GeneralTranInfo.getInstance().m.cd);
				}else
				{
					v.text = string.Empty;
				}
				break;
			}
		}
		// CancelInvoke first keeps repeated refreshes from stacking several one-second timers. The
		// timer only starts when a countdown is running.
		if(general.remainingtime>0||GeneralTranInfo.getInstance().m.cd>0)
		{
			CancelInvoke();
			InvokeRepeating ("trainingRemainCD", 0, 1f);
		}
		
		//英雄当前经验条
		UISlider[] temp1 = Training.GetComponentsInChildren<UISlider>();
		foreach(UISlider slide in temp1)
		{
			if( slide.gameObject.name == "Progress Bar" )
			{
				// Example: 300 exp out of 1200 needed sets the slider to 0.25.
				float c = (float)general.generalexp / (float) general.nextlevelexp ;
				slide.sliderValue = c;
			}
		}
		//突飞时间冷却
		UIButton[] buttons = Training.GetComponentsInChildren<UIButton>();
		//突飞按钮和 清除冷却时间按钮
		foreach(UIButton b in buttons)
		{
			// Button5 (clear cooldown) is shown only while cd > 0, and Button4 only for vip 10 or
			// more. Each is toggled by rewriting its local z instead of deactivating it.
			if(b.gameObject.name == "Button5")
			{
				Vector3 v = b.gameObject.transform.localPosition;
				if(GeneralTranInfo.getInstance().m.cd>0)
				{
					b.gameObject.transform.localPosition = new Vector3(v.x,v.y,0.5090703f);
				}else
				{
					b.gameObject.transform.localPosition = new Vector3(v.x,v.y,999999f);
				}
			}
			else if(b.gameObject.name == "Button4"){
				Vector3 v = b.gameObject.transform.localPosition;
				if (PlayerGameData.getInstance().m.player.vip >= 10)
				{
					b.gameObject.transform.localPosition = new Vector3(v.x,v.y,0.5090703f);
				}else
				{
					b.gameObject.transform.localPosition = new Vector3(v.x,v.y,999999f);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Runs once a second and subtracts 1000 ms from both countdowns. It only acts once
	/// updateTrainUI has cached both labels.
	/// </summary>
	void trainingRemainCD()
	{
		if (labelTrainCD != null && labelTufeiCD != null) 
		{
			GeneralTranInfo info = GeneralTranInfo.getInstance();
			Generaldto generaldto = info.m.generaldto;
			General g = GeneralTranInfo.getInstance().getGeneralByPic(generaldto.pic);
			
			g.remainingtime-=1000;
			// A cooldown under 999 ms is snapped to 0 rather than going negative.
			if(info.m.cd>=999)
			{
				info.m.cd-=1000;
			}else
			{
				GeneralTranInfo.getInstance().m.cd = 0;
			}
			// Example: remainingtime 2500 ticks to 1500, then 500. At that point, if cd is also
			// under 999, the timer stops.
			if(g.remainingtime < 999 && info.m.cd < 999)
			{
				CancelInvoke();
			}
			
			//更新进度条，经验等
			if(g.remainingtime < 999 )
			{
				// Training is finished, so the general is marked idle and setData switches the
				// panel back to the time-model picker.
				g.trainflag = 0;
				g.remainingtime =0;
				setData();					
			}
			labelTrainCD.text = CDPannelEntity.getTimeByMillSecords(g.remainingtime);
			if(GeneralTranInfo.getInstance().m.cd>0)
			{
				labelTufeiCD.text = CDPannelEntity.getTimeByMillSecords(info.m.cd);
			}else
			{
				labelTufeiCD.text = string.Empty;
			}
			
			
		}
	}
	//设置武将信息
	private void updateGeneralDetailView(Generaldto generaldto){
		if(null == objGeneralAttri)
		{
			Debug.LogWarning("   objGeneralAttri NULL ");
			return;
		}
		UILabel[] temp = objGeneralAttri.GetComponentsInChildren<UILabel>();
		string name;
		foreach (UILabel label in temp) {
			name = label.gameObject.name;
			switch(name)
			{
			case "Label_geshu":
				label.text = GeneralTranInfo.getInstance().getTrainPositon();
				break;
			case "Label_1":
				label.text = "[ffffff]" + generaldto.generalname;
				break;
			case "Label_2":
				label.text = "[ffffff]" + generaldto.generallevel + "级";
				break;
			case "Label_3":
				label.text = "[ffffff]" + Train.getTroopname(generaldto.troopname);
				break;
			case "Label_4":
				label.text = "[7090ff]统" + generaldto.leader + "[-][00ff00]武" + generaldto.forces + "[-][707070]智" + generaldto.intelligence + "[-]";
				break;
			case "Label_5":
				label.text = "[ffffff]" + generaldto.solidernum + "/" + generaldto.maxsolidernum;
				break;
			case "Label_6":
				label.text = "[ffffff]" + generaldto.troopstagename + generaldto.trooplevel + "星";
				break;
			case "Label_7":
				label.text = "[ffffff]" + generaldto.skillintro;
				break;
			}
		}
		UISprite[] ss = objGeneralAttri.GetComponentsInChildren<UISprite>();
		foreach (UISprite temp1 in ss) {
			if (temp1.gameObject.name == "icongeneral" )
			{
				temp1.spriteName = generaldto.pic;
			}
		}
	}
	/// <summary>
	/// Returns the text before the first carriage return, so "abc\r\n" gives "abc". Null or empty
	/// input returns an empty string.
	/// </summary>
	public static string getTroopname(string troopname){
		if (troopname == null || troopname.Length <= 0) {
			return string.Empty;
		}
		string temp = null;
		int a = troopname.IndexOf ('\r');
		if (a != -1) {
			temp = troopname.Substring (0, a);
		} else {
			temp = troopname;
		}
		return  temp;
	}
	
}
