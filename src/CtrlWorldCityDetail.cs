/*
 * Drives the world-map city detail panel, from button clicks to the server's answers. Each request
 * method first adds cmdCallBack to DParserWorld's handler and then sends a CMDWorld command.
 * cmdCallBack removes itself and stores the response code in the static rflag and any text in
 * reason. Update checks rflag every frame, resets it to -1 and does the matching UI work:
 * refreshing cities, loading the area scene, opening the invest panel or showing tips. The move
 * flow is steered by the static UICommonTip.FLAG and CtrlMoveNation.FLAG, which btnMoveTo sets
 * before a dialog calls back into doConfirm or doCancel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CtrlWorldCityDetail : MonoBehaviour, UICommonListener {
	/// <summary>
	/// -1 means nothing is pending; otherwise holds one of the F_ codes below, or 1 when a response
	/// came back with r == 1.
	/// </summary>
	public static int rflag = -1;
	/// <summary>
	/// Text delivered with the last response; Update reads it for the tips it shows.
	/// </summary>
	public static string reason = string.Empty;
	public GameObject panelCommonTips;
	public GameObject panelRotateProgressbar;
	public GameObject panelInvestUI;
	public GameObject panelMoveToUI;
	AsyncOperation asynOper;
	const int F_INIT_WORLD=30100; 
	const int F_AREA_INIT_OK=31101; 
	const int F_INVEST_INIT=30202; //投资初始化
	const int F_INVEST_OK=30201; //投资成功
	const int F_MOVE=30204; //迁移
	const int F_MOVE_SELECT_NATION=30205; //选择国家 迁移

	void Start () {
		setLabel ();
	}
	void initWorld () {
		DParserWorld.getInstance ().handler += cmdCallBack;
		CMDWorld.cmdWorldInit ();
	}

	void showTips (string msg,UICommonListener listener) {
		if (null != panelCommonTips) {
			UICommonTip dia = panelCommonTips.GetComponent <UICommonTip> ();
			if (null != dia) {
				dia.setTipUIVisble (string.Empty,msg + string.Empty,listener);
			}
		}
	}

	void showMoveNationConfirm (string msg) {
		if (null != panelMoveToUI) {
			CtrlMoveNation dia = panelMoveToUI.GetComponent <CtrlMoveNation> ();
			if (null != dia) {
				dia.setTipUIVisble (null,msg + string.Empty,this);
			}
		}
	}
	void showPorgressbar () {
		if (null != panelRotateProgressbar) {
			panelRotateProgressbar.SetActive (true);
		}
	}
	void closeProgressbar () {
		if (null != panelRotateProgressbar) {
			panelRotateProgressbar.SetActive (false);
		}
	}
	void Update () {
		// Each branch resets rflag to -1 first, so its work runs once per response.
		if (rflag == F_INIT_WORLD) {
			rflag=-1;
			GameObject g = GameObject.Find ("Panel_Map_World");
			if (null != g) {
				WorldCityControl wc = g.GetComponent <WorldCityControl> ();
				wc.updateCitys ();
			}
		}
		
		if (rflag == F_AREA_INIT_OK) {
			rflag=-1;
			// Set before the area scene loads; StartCoroutine then begins the asynchronous load of
			// "s_area".
			AreaControl.isFrom=32; 
			StartCoroutine (loadArea ());
		}

		if (rflag == F_MOVE || rflag == F_MOVE_SELECT_NATION) {
			rflag=-1;
			initWorld();
			// A non-empty reason from the server is shown as is; otherwise a fixed success message
			// appears.
			if(reason!=null && reason.Length>0){
				showTips(reason,null);
			}else{
				showTips("迁移成功",null);
			}
		}
		
		if (rflag == F_INVEST_INIT) {
			rflag=-1;
			closeProgressbar();
			if(null!=panelInvestUI){
				panelInvestUI.SetActive(true);
				CtrlInvestUI cf = panelInvestUI.GetComponent<CtrlInvestUI>();
				if(null!=cf){
					cf.setLabels();  
				}
			}else{
				Debug.LogWarning("投资二级UI NULL");
			}
		}
		
		if (rflag == F_INVEST_OK) {
			rflag=-1;
			closeProgressbar();
			// reason carries the prestige amount from the invest response, formatted into the
			// message and then cleared so it is not reused.
			string msg = string.Format("投资成功!\n获得[7070ff]{0}威望[-],投资冷却时间为[7070ff]3小时[-]",reason);
			showTips(msg,null);
			reason=string.Empty;  
		}
		// cmdCallBack sets rflag to 1 after the code-specific assignments whenever r == 1, so this
		// branch replaces every code-specific branch and only shows reason through
		// MainCityControl.
		if(rflag==1){
			rflag=-1; 
			closeProgressbar ();
			MainCityControl.showTips(reason+string.Empty);
		}
	}

	#region  @interface
	/// <summary>
	/// Three confirmation paths. A plain move needs UICommonTip.FLAG == F_MOVE with
	/// CtrlMoveNation.FLAG == 0, as set by btnMoveTo. A confirm from the nation dialog needs
	/// UICommonTip.FLAG == 0 with CtrlMoveNation.FLAG == 5201314, and it opens a second tip. A
	/// final confirm arrives with flag == F_MOVE_SELECT_NATION.
	/// </summary>
	public void doConfirm (int flag,System.Object obj) {
		if (UICommonTip.FLAG == F_MOVE && CtrlMoveNation.FLAG == 0 ) {
			SingleWorldArea area = WorldMapInfo.getAreaByID (CSWorldCityMenu.buildingClickedId);
			//迁移
			if (area != null && area.areaid > 0) {
				DParserWorld.getInstance ().handler += cmdCallBack;
				CMDWorld.cmdWorldMoveTo (area.areaid);		
			}
		}
		//听天由命 并CMD
		else if(UICommonTip.FLAG == 0 && CtrlMoveNation.FLAG == 5201314){
			// Setting UICommonTip.FLAG here stops the first two branches from matching on the next
			// confirm, so the second tip's confirm can only reach the third branch.
			UICommonTip.FLAG =F_MOVE_SELECT_NATION; 
			SingleWorldArea area = WorldMapInfo.getAreaByID (CSWorldCityMenu.buildingClickedId);
			string msg = string.Format("您确定要迁移到[7070ff]{0}[-],并加入国家[7070ff]{1}[-],国家一旦选择就无法变更,请谨慎!",area.areaname,City.getNationDesForLegion(area.nation));

			showTips(msg,this);
		}
		//听天由命   cmd
		else if(flag==F_MOVE_SELECT_NATION){
			Debug.Log ("迁移   CMD 选择国家");
			SingleWorldArea area = WorldMapInfo.getAreaByID (CSWorldCityMenu.buildingClickedId);
			DParserWorld.getInstance ().handler += cmdCallBack;
			CMDWorld.cmdWorldMoveToNationConfirm (area.areaid);
		}
	}
	/// <summary>
	/// Cancelling the nation dialog in the random-nation state does not abort the move; it opens
	/// the same second confirmation, worded for a system-chosen nation, which then ends in the
	/// third doConfirm branch.
	/// </summary>
	public void doCancel () {
		if(UICommonTip.FLAG == 0 && CtrlMoveNation.FLAG == 5201314){
			UICommonTip.FLAG =F_MOVE_SELECT_NATION; 
			SingleWorldArea area = WorldMapInfo.getAreaByID (CSWorldCityMenu.buildingClickedId);
			string msg = string.Format("您确定要由系统帮您选择一个国家?国家一旦选择就无法变更,请谨慎!\n选定后可获得20万银币");
			
			showTips(msg,this);
		}
	}
	#endregion
	/// <summary>
	/// The response F_AREA_INIT_OK makes Update load the "s_area" scene.
	/// </summary>
	void btnEnter () {
		Debug.Log ("-----------btnEnter");
		SingleWorldArea area = WorldMapInfo.getAreaByID (CSWorldCityMenu.buildingClickedId);
		if(area!=null && area.areaid>0){
			showPorgressbar();
			DParserWorld.getInstance ().handler += cmdCallBack;
			CMDWorld.cmdAreaInit(area.areaid);
		}
	}


	void btnInvest () {
		Debug.Log ("-----------btnInvest");
		SingleWorldArea area = WorldMapInfo.getAreaByID (CSWorldCityMenu.buildingClickedId);
		if(area!=null && area.areaid>0){
			showPorgressbar();
			DParserWorld.getInstance ().handler += cmdCallBack;
			CMDWorld.cmdWorldInvestInit(area.areaid);
		}
	}
	
	/// <summary>
	/// Public entry for the invest panel; it passes areaid and both flags unchanged to the request
	/// and shows the progress bar until Update handles the reply.
	/// </summary>
	public void cmdWorldInvest (int areaid,int weiwangFlag,int copperFlag) {
		showPorgressbar ();
		DParserWorld.getInstance ().handler += cmdCallBack;
		CMDWorld.cmdWorldInvestRequest(areaid,weiwangFlag,copperFlag);
	}


	void btnMoveTo () {
		Debug.Log ("-----------btnMoveTo");
		SingleWorldArea area = WorldMapInfo.getAreaByID (CSWorldCityMenu.buildingClickedId);
		if (area != null && area.areaid > 0) {
			// tmpflag is a local fixed at false, so the choice rests only on the second condition.
			bool tmpflag=false;
			// A player with nation 0 moving to area 3, 4 or 5 gets the nation dialog; for example,
			// area 4 takes this branch, while area 7, or a player who already has a nation, takes
			// the plain move tip.
			if(tmpflag ||( PlayerGameData.getInstance().m.player.nation==0 && area.areaid>=3 && area.areaid<=5)){
				//在未选择国家情况下 移动到三大城市中 提示 听天由命
				string msg = string.Format("您确定要迁移到[7070ff]{0}[-]吗?",area.areaname)+"\n[7070ff][听天由命][-]是由系统随机帮您选择一个国家,并可获得20万银币(国家一旦选择便无法变更)";
				CtrlMoveNation.FLAG=5201314;// ->   cmd国家+迁移
				UICommonTip.FLAG=0; 
				showMoveNationConfirm(msg);
			
			}else{
				string msg = string.Format("您确定要迁移到[7070ff]{0}[-]吗?",area.areaname);
				UICommonTip.FLAG=F_MOVE;//直接cmd移动
				CtrlMoveNation.FLAG=0;//普通云游
				showTips(msg,this);
			}
		}
	}
	IEnumerator loadArea () {
        asynOper = Application.LoadLevelAsync("s_area");
        yield return asynOper;
	}
	/// <summary>
	/// Removing itself first means each subscription handles exactly one response, which is why
	/// every request method adds cmdCallBack again before sending.
	/// </summary>
	void cmdCallBack (int h,int r,System.Object obj) {
		DParserWorld.getInstance ().handler -= cmdCallBack;
		Debug.Log ("    cmdCallBack   " + h + "   r:" + r);
		if (h == F_INIT_WORLD) {
			rflag = F_INIT_WORLD;
		}
		if (h == F_AREA_INIT_OK) {
			rflag = F_AREA_INIT_OK;
		}
		if (h == F_INVEST_INIT) {
			rflag=F_INVEST_INIT;
		}
		if (h==F_INVEST_OK) {
			// For these codes obj is cast to string, so a response whose payload is not a string
			// throws InvalidCastException here.
			reason=(string) obj; 
			rflag=F_INVEST_OK;
		}
		if (h == F_MOVE) {
			reason=(string) obj; 
			rflag=F_MOVE;
		}
		if (h == F_MOVE_SELECT_NATION) {
			reason=(string) obj; 
			rflag=F_MOVE_SELECT_NATION;
		}
		if (r == 1) {
			rflag =1;
			reason=(string)obj;
		}
	}
	
	/// <summary>
	/// Writes fixed captions prefixed with the NGUI colour tag [ffffff]; the three button labels
	/// are matched but left unchanged.
	/// </summary>
	public void setLabel(){
		string color="[ffffff]";
		UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels){
			switch(label.gameObject.name){
			case "LabelEnter":
				break;
			case "LabelInvest":
				break;
			case "LabelMove":
				break;
			case "Label1":
				label.text=color+"繁荣:";
				break;
			case "Label2":
				label.text=color+"本国占有:";
				break;
			case "Label3":
				label.text=color+"特色:";
				break;
			case "Label4":
				label.text=color+"物价:";
				break;
			case "Label5":
				label.text=color+"等级上限:";
				break;
			case "Label6":
				label.text=color+"说明:";
				break;
			}
		}
	}
	
	/// <summary>
	/// A null area leaves every label as it was; otherwise content labels are matched by their
	/// exact object names, including the "LabeLContent" spelling.
	/// </summary>
	public void setLabelData(SingleWorldArea area){
		if(area==null){
			return;
		}
		string color="[ffffff]";
		UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels){
			switch(label.gameObject.name){
			case "LabelTitle":
				label.text=color+area.areaname+"\t\t"+City.getNationDes(area.nation);
				break;
			case "LabeLContent1":
				label.text=color+area.prosperity+string.Empty;
				break;
			case "LabeLContent2":
				label.text=color+area.possession+"%";
				break;
			case "LabeLContent3":
				label.text=color+SingleWorldArea.getAreaTypeDes(area.areatype);
				break;
			case "LabeLContent4":
				label.text=color+area.areaprice+"%";
				break;
			case "LabeLContent5":
				label.text=color+area.maxlevel+string.Empty;
				break;
			case "LabeLContent6":
				label.text=color+area.intro;
				break;
			}
		}
	}
}
