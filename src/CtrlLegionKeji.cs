/*
 * Drives a legion technology panel built with Unity and NGUI: a three-column grid of techs, a
 * detail pane for the selected tech, the default-donation tech and a copper-donation dialog.
 * Button handlers subscribe cmdCallBack to DParserArmy's handler and then issue a CMDLegion
 * command. The callback unsubscribes itself and stores the reply code, or an error reason, in
 * static fields that Update polls every frame. An init reply rebuilds the whole UI through
 * setData, while set-default, donation and flag-upgrade replies send a fresh init. Labels, sprites
 * and buttons are found by GameObject name, so renaming a prefab child stops it updating without
 * any error.
 */
using System.Collections.Generic;
using UnityEngine;

//点击科技icon事件处理
//科技-树
public class CtrlLegionKeji : MonoBehaviour,UICommonListener {

	/// <summary>
	/// Prefix for grid item names; each item is named prefix plus techid, and updateListForce
	/// parses the id back from that suffix.
	/// </summary>
	public const string TAG_ITEM="itemkeji";
	/// <summary>
	/// These codes are compared with the h argument in cmdCallBack; F_JUNHUI_UPDATE is also the tip
	/// flag that doConfirm checks.
	/// </summary>
	private const int F_INIT_OK = 32117;
	private const int F_SET_DEFAULT_OK = 32118;
	private const int F_JUANZHENG = 32120;
	private const int F_JUNHUI_UPDATE = 32122;
	/// <summary>
	/// NGUI colour tag put in front of label text so the text renders white.
	/// </summary>
	private const string color ="[ffffff]";

	public GameObject objContainer;
	public GameObject objItem;
	public GameObject objJuanZhenCopperUI;
	/// <summary>
	/// Found by getInputWidget and cached; the copper buttons look it up again while it is still
	/// null.
	/// </summary>
	private UIInput inputCopper;

	/// <summary>
	/// Scale given to grid items created in setAdapter; adapterLcd changes it only for a 1.5 aspect
	/// ratio.
	/// </summary>
	private Vector3 itemScale = Vector3.one;
	/// <summary>
	/// Static, and -1 means no selection; setRightUI overwrites it with the tech being shown, and
	/// the action buttons require a value above 0.
	/// </summary>
	public static int clickedKejiId = -1;
	/// <summary>
	/// -1 means idle; otherwise it holds a pending reply code, or 1 for an error, for Update to act
	/// on in the next frame.
	/// </summary>
	private static int rflag = -1;
	private static string reason = string.Empty;
	
	void Start(){
		setTitleLabel ();
		adapterLcd();
	}

	private void adapterLcd(){
		float whRatio = (float)Screen.width / (float)Screen.height;
		// Rounds to two decimals so the float equality checks below can match: 960x640 gives 1.5,
		// 1024x768 gives 1.33, and 1920x1080 gives 1.78, which matches no branch.
		whRatio = float.Parse (whRatio.ToString ("0.00"));
		//1920/1080=1.7777777777777777
		if(whRatio==1.6f){
		}else if(whRatio==1.5f){
			// Only the 1.5 layout is changed: the clip area is narrowed, the container is moved,
			// and items are scaled to 0.8 by 0.6.
			UIPanel up = objContainer.GetComponent<UIPanel>();
			up.clipRange = (new Vector4(-40f,-25f,280f,150f));
			up = null;
			objContainer.transform.localPosition =new Vector3(-152.1638f,25.20882f,0);
			itemScale=new Vector3(0.8f,0.6f,1f);
		}else if(whRatio==1.33f){//1024/768 
		}
	}

	private void showTips(string msg,UICommonListener listener){
		// Does nothing if the shared tip object or its UICommonTip is missing; a null listener
		// means no confirm or cancel callback.
		if (null != MainCityControl.objCommonTips) {
			UICommonTip ct = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
			if(null != ct){
				ct.setTipUIVisble(string.Empty, msg + string.Empty, listener);
			}
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	private void cmdLegionKejiInit(){
			// The callback is subscribed before the command is sent so the reply can be caught;
			// cmdCallBack removes it again.
			DParserArmy.getInstance ().handler += cmdCallBack;
			CMDLegion.cmdLegionKeJiInit ();
	}
	/// <summary>
	/// 捐赠
	/// </summary>
	private void clickBtnJuanZhen(){
		Debug.Log ("-------clickBtnJuanZhen          "+clickedKejiId);
		// Only opens and labels the dialog; the donation itself is sent by clickBtn2Confirm.
		getInputWidget ();
		setJunZhenCopperUI ();
	}

	private void getInputWidget(){
		if (null != objJuanZhenCopperUI) {
			objJuanZhenCopperUI.SetActive(true);
			// Takes the first UIInput named InputJunZhenCopper; if none exists, inputCopper keeps
			// its previous value.
			UIInput[] il = objJuanZhenCopperUI.GetComponentsInChildren<UIInput>();
			for (int i=0, imax=il.Length; i<imax; i++) {
				UIInput ui=il[i];
				if(ui.gameObject.name=="InputJunZhenCopper"){
					inputCopper=ui;
					break;
				}
			}
		}
	}

	private void clickBtnUdateJunhui(){
		Debug.Log ("-------clickBtnUdateJunhui          "+clickedKejiId);
		if (clickedKejiId > 0) {
			// The cost is read from Army_Data; the clicked tech's intro is added to the question
			// only when the lookup finds it.
			int goldvalue = Army_Data.getInstance().m.nextupgold;
			Army_Tech_data atd = Army_Tech.getInstance().getTechByid(clickedKejiId);
			string content=string.Empty;
			if(atd!=null){
				content=string.Format("您确定花费[7070ff]{0}钻石[-]升级军旗,[7070ff]{1}[-]吗?",goldvalue,atd.intro);
			}else{
				content=string.Format("您确定花费[7070ff]{0}钻石[-]升级军旗吗?",goldvalue);
			}
			// doConfirm acts only when it receives this flag, so it is set before the tip is
			// shown.
			UICommonTip.FLAG=F_JUNHUI_UPDATE;
			showTips(content, this);
		}
	}
	
	/// <summary>
	/// 默认捐赠
	/// </summary>
	private void clickBtnSetDefault(){
		Debug.Log ("-------clickBtnSetDefault          "+clickedKejiId);
		if (clickedKejiId > 0) {
						DParserArmy.getInstance ().handler += cmdCallBack;
						CMDLegion.cmdLegionKeJiSetDefault (clickedKejiId);
				}
	}

	/// <summary>
	/// 捐赠 & UI按钮回调
	/// </summary>
	/// <param name="flag">F_JUNHUI_UPDATE.</param>
	/// <param name="obj">Object.</param>
	public void doConfirm(int flag,System.Object obj){
		// The upgrade is sent with nextupgold as read at confirm time, after null checks on
		// Army_Data and its m.
		if(flag==F_JUNHUI_UPDATE
		   &&Army_Data.getInstance()!=null
		   &&Army_Data.getInstance().m!=null){
			DParserArmy.getInstance ().handler += cmdCallBack;
			CMDLegion.cmdLegionKeJiUpdateJunCalteno (Army_Data.getInstance().m.nextupgold);
		}
	}
	
	/// <summary>
	/// 捐赠 & UI按钮回调
	/// </summary>
	public void doCancel(){
		
	}

	private void clickBtn2Confirm(){
		if (null != objJuanZhenCopperUI) {
			// The dialog is hidden first, so it closes even when parsing fails; empty or
			// non-numeric text makes int.Parse throw and shows the input-error tip, and zero or
			// negative amounts send nothing.
			objJuanZhenCopperUI.SetActive(false);
			try {
				if(inputCopper!=null){
					string  copperstr=inputCopper.text;
					Debug.Log("inputCopper.text:"+copperstr);
					int copper=int.Parse(copperstr);
					if(copper>0
					   &&clickedKejiId>0){
						DParserArmy.getInstance ().handler += cmdCallBack;
						CMDLegion.cmdLegionKeJiJuanZheng(copper,clickedKejiId);
					}
				}
			} catch (System.Exception e) {
				Debug.LogWarning(inputCopper.text+" ERROR  inputCopper.text   "+e.StackTrace);
				showTips("输入错误",null);
			}
		}
	}
	
	private void clickBtn2Close(){
		if (null != objJuanZhenCopperUI) {
			objJuanZhenCopperUI.SetActive(false);
		}
	}
	
	
	
	private void clickBtnMax(){
		if (null == inputCopper) {
			getInputWidget();
		}
		if (null != inputCopper) {
			// Max fills in the rest of today's allowance: with totalnum 5000 and nownum 1200 the
			// text becomes 3800.
			int totalnum =Army_Tech.getInstance().m.totalnum;
			int nownum= Army_Tech.getInstance().m.nownum;
			try {
				int copper =totalnum-nownum;
				inputCopper.text=copper+string.Empty;
			} catch (System.Exception e) {
				Debug.LogWarning(inputCopper.text+" ERROR  inputCopper.text   "+e.StackTrace);
			}
		}else{
			Debug.Log("inputCopper == null ");
		}
	}
	
	private void clickBtnReduce(){
		if (null == inputCopper) {
			getInputWidget();
		}
		if (null != inputCopper) {
			// Empty text counts as 0; the amount drops by 100 and never goes below 0, so 250
			// becomes 150 and 60 becomes 0.
			string  copperstr=inputCopper.text;
			try {
				Debug.Log("inputCopper.text:"+copperstr);
				if(copperstr==null||copperstr.Length<=0){
					copperstr="0";
				}
				int copper=int.Parse(copperstr);
				if(copper>=100){
					copper-=100;
					if(copper<0){
						copper=0;
					}
					inputCopper.text=copper+string.Empty;
				}else{
					inputCopper.text=0+string.Empty;
				}
			} catch (System.Exception e) {
				Debug.LogWarning(inputCopper.text+" ERROR  inputCopper.text   "+e.StackTrace);
				showTips("输入错误",null);
			}
		}else{
			Debug.Log("inputCopper == null ");
		}
	}
	
	private void clickBtnAdd(){
		if (null == inputCopper) {
			getInputWidget();
		}
		if (null != inputCopper) {
			int totalnum =Army_Tech.getInstance().m.totalnum;
			int nownum= Army_Tech.getInstance().m.nownum;
			string  copperstr=inputCopper.text;
			try {
				Debug.Log("inputCopper.text:"+copperstr);
				if(copperstr==null||copperstr.Length<=0){
					copperstr="0";
				}
				int copper=int.Parse(copperstr);
				// Below the remaining allowance the amount grows by 100; at or above it, the
				// amount snaps to the remainder. With 5000 total and 1200 donated, 3750 becomes
				// 3850 and 3900 becomes 3800.
				if(copper< totalnum-nownum){//总共-今日已捐赠
					copper+=100;
					if(copper>totalnum){
						copper=totalnum;
					}
				}else{
					copper=totalnum-nownum;
				}
				// Keeps the text from going negative when nownum is already above totalnum.
				if(copper<0){
					copper=0;
				}
				inputCopper.text=copper+string.Empty;
			} catch (System.Exception e) {
				Debug.LogWarning(inputCopper.text+" ERROR  inputCopper.text   "+e.StackTrace);
				showTips("输入错误",null);
			}
		}else{
			Debug.Log("inputCopper == null ");
		}
	}

	private void cmdCallBack(int h,int r,System.Object obj){
		// Removing itself first means each subscription handles exactly one reply; the next
		// command must subscribe again.
		DParserArmy.getInstance ().handler -= cmdCallBack;
		Debug.Log ("    cmdCallBack   " + h+"   r:" +r);
		if(h==F_INIT_OK){
			rflag = F_INIT_OK;
		}
		if (h == F_SET_DEFAULT_OK) {
			rflag = F_SET_DEFAULT_OK;
		}
		if (h == F_JUANZHENG) {
			rflag = F_JUANZHENG;
		}
		if(h==F_JUNHUI_UPDATE){
			rflag = F_JUNHUI_UPDATE;
		}
		// An error result overrides the code stored above, and obj is cast to the message string
		// that Update shows.
		if(r==1){
			rflag=1;
			reason=(string)obj;
		}
	}

	void Update () {
		// At most one pending state is handled per frame, because rflag is reset to -1 before any
		// later check could match.
		if (rflag == F_INIT_OK) {
			rflag=-1;
			setData();
			CMDLegion.cmdLegionInfoInit();//刷新军团信息
		}
		if(rflag==F_SET_DEFAULT_OK||rflag==F_JUANZHENG||rflag==F_JUNHUI_UPDATE){
			rflag=-1;
			cmdLegionKejiInit();
		}
		if(rflag==1){
			rflag=-1;
			MainCityControl.showTips(string.Empty+reason);
		}
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	public void setData(){
		// With no selection and a non-empty list, the first tech is shown; otherwise the id is
		// looked up, and setRightUI skips a null result.
		if(clickedKejiId<=0
		   &&Army_Tech.getInstance().m.legion_techdto.Count>0){
			Army_Tech_data atd=Army_Tech.getInstance().m.legion_techdto[0];
			setRightUI (atd);
			setRightUIButton(atd);
		}else{
			Army_Tech_data atd=Army_Tech.getInstance().getTechByid(clickedKejiId);
			setRightUI (atd);
			setRightUIButton(atd);
		}
		// setRightUI has already updated clickedKejiId by this point, so the rebuilt grid
		// highlights the tech now shown.
		setAdapter();
		setDefaultTech ();
		updateListForce(clickedKejiId);
	}

	/// <summary>
	/// Fills the default-tech block, whose labels have no underscore, unlike the detail-pane
	/// labels.
	/// </summary>
	public void setDefaultTech(){
		Army_Tech_data atd = Army_Tech.getInstance().getDefaultTech();
		if (null != atd) {
			UILabel[] lables = this.GetComponentsInChildren<UILabel>();
			foreach (UILabel label in lables) {
				switch(label.gameObject.name){
				case "VLabelDengJi":
					label.text = "[ffffff]Lv:"+atd.lv;
					break;
				case "VLabelYiJuanZeng":
					label.text =""+color+atd.copper+"/"+atd.upcopper;
					break;
				case "VLabelMingCheng":
					label.text = color+atd.techname;
					break;
				default:
				break;
				}
			}

			UISprite[] uisprites=this.GetComponentsInChildren<UISprite>();
			foreach (UISprite uisprite in uisprites) {
				if(uisprite.gameObject.name=="icon_default"){
					// The sprite name is built from the tech id, e.g. techid 7 gives army_7.
					uisprite.spriteName = "army_" + atd.techid;
					break;
				}
			}
			uisprites=null;
			lables=null;
		}
	}

	public void setRightUI(Army_Tech_data atd){
		if (null != atd) {
			// Storing the shown tech's id makes the later donate, set-default and upgrade buttons
			// act on it.
			clickedKejiId=atd.techid;
			UILabel[] lables = this.GetComponentsInChildren<UILabel>();
			foreach (UILabel label in lables) {
				switch(label.gameObject.name){
				case "VLabel_DengJi":
					label.text = "[ffffff]Lv:"+atd.lv;
					break;
				case "VLabel_JinRiJuanZeng":
					label.text =""+color+Army_Tech.getInstance().m.nownum+"/"+Army_Tech.getInstance().m.totalnum;;
					break;
				case "VLabel_MingCheng":
					label.text =""+color+atd.techname;
					break;
				case "VLabel_XianZhi":
					label.text = "[ffffff]"+"军团等级:"+atd.lv;
					break;
				case "VLabel_YiJuanZeng":
					label.text =""+color+atd.copper+"/"+atd.upcopper;
					break;
				case "VLabel_ShuoMing":
					label.text =""+color+atd.intro;
					break;
				default:
					break;
				}
			}

			UISprite[] uisprites=this.GetComponentsInChildren<UISprite>();
			foreach (UISprite uisprite in uisprites) {
				if(uisprite.gameObject.name=="icon_right"){
					uisprite.spriteName = "army_" + atd.techid;
					break;
				}
			}
			uisprites=null;
			lables=null;
		}
	}

	//设置按钮值
	public void setRightUIButton(Army_Tech_data atd){
		// Only the flag-upgrade button is affected: it is hidden by pushing its z far away and
		// brought back to zValue on every call, so each refresh decides its visibility again.
		float zValue=-0.2585362f;
		UIButton[] buttons=this.GetComponentsInChildren<UIButton>();
		foreach (UIButton ub in buttons) {
			Vector3 v3=ub.gameObject.transform.localPosition;
			switch(ub.gameObject.name){
			case "Button_Default":
				break;
			case "Button_JuanZeng":
				break;
			case "Button_ShengJiJunCalteno":
				if(Army_Data.getInstance().m.nextupgold<0||PlayerGameData.getInstance().m.player.nation==0){
					ub.gameObject.transform.localPosition=new Vector3(v3.x,v3.y,999999f);//移出按钮
				}else{
					ub.gameObject.transform.localPosition=new Vector3(v3.x,v3.y,zValue);
				}
				break;
			default:
				break;
			}
		}
	}
	
	private void clearItems(){
		// An item is found through its child sprite named background, and the sprite's parent is
		// destroyed only when that parent's name has the item prefix.
		if (null != objContainer && objContainer.transform.childCount > 0) {
			UISprite[] sprites=objContainer.GetComponentsInChildren<UISprite>();
			foreach(UISprite sprite in sprites){
				if(null!=sprite &&sprite.gameObject.name=="background" && sprite.gameObject.transform.parent.gameObject.name.StartsWith(TAG_ITEM)){
					Destroy(sprite.gameObject.transform.parent.gameObject);
				}
			}
		}
	}

	//强制刷新
	public void updateListForce(int clickedid){
		if (null != objContainer && objContainer.transform.childCount > 0) {
			UISprite[] sprites=objContainer.GetComponentsInChildren<UISprite>();
			foreach(UISprite sprite in sprites){
				if(null!=sprite &&sprite.gameObject.name=="background" && sprite.gameObject.transform.parent.gameObject.name.StartsWith(TAG_ITEM)){
					try {
						// The tech id comes from the name suffix, e.g. itemkeji12 gives 12; the
						// matching item is tinted yellow, the others are reset to white, and parse
						// failures are only logged.
						string  name=sprite.transform.parent.gameObject.name.Substring(TAG_ITEM.Length);
						int  pos=int.Parse(name);//position
						if(pos==clickedid){
							sprite.color=new Color(1,1,0.5f,1);
						}else{
							sprite.color=new Color(1,1,1,1);
						}
					}catch (System.Exception exc) {
						Debug.LogWarning("   ERROR   "+exc.Message);
					}
				}
			}
		}
	}
	
	private void setAdapter(){
		clearItems();
		Army_Tech att = Army_Tech.getInstance();
		if (null == att || null == att.m) {
			return;
		}
		List<Army_Tech_data> atdL = att.m.legion_techdto;
		// Items are placed three per row: column is i % 3 and row is i / 3. For i = 4, x = 40.66 +
		// 1 × 104.38 ≈ 145.04 and y = 30 + 1 × (−134) = −104.
		float x1 = 40.66026f;
		float y1 = 30;
		float x2 = 145.0443f;
		float y2 = -104;
		float dx=x2 - x1;
		float dy=y2 - y1;
		int pos = 0;
		int imax = atdL.Count;
		for (int i=0; i<imax; i++) {
			Army_Tech_data atd = atdL[i];
			if (null != atd) {
				GameObject go = Instantiate(objItem) as GameObject;
				go.SetActive(true);
				// The parent is set before scale and position, so both are local to the container.
				go.transform.parent = objContainer.transform;
				go.name =TAG_ITEM+atd.techid;
				pos = i % 3;
				int flag=i / 3;
				go.transform.localScale=itemScale;
				go.transform.localPosition = new Vector3(x1 + pos * dx, y1 + flag * dy, 0);
				setItem(go, atd);
			}
		}
	}
	
	/// <summary>
	/// Fills one grid item with the tech's name, level and icon, and forces its labels to white.
	/// </summary>
	private void setItem(GameObject obj, Army_Tech_data atd) {
		if (null != obj && null != atd) {
			UILabel[] lables = obj.GetComponentsInChildren<UILabel>();
			foreach (UILabel label in lables) {
				label.color=Color.white;
				switch(label.gameObject.name){
				case "Label_Name":
					label.text = atd.techname;
					break;
				case "Label_LV":
					label.text = "lv:"+atd.lv;
					break;
				default:
					break;
				}
			}
			UISprite[] uisprites=obj.GetComponentsInChildren<UISprite>();
			foreach (UISprite uisprite in uisprites) {
				if(uisprite.gameObject.name=="icon_keji"){
					uisprite.spriteName = "army_" + atd.techid;
					break;
				}
			}
		}
	}
	/// <summary>
	/// 设置捐赠UI文本
	/// </summary>
	private void setJunZhenCopperUI(){
		if (null != objJuanZhenCopperUI) {
			UILabel[] lables=objJuanZhenCopperUI.GetComponentsInChildren<UILabel>();
			foreach (UILabel label in lables) {
				label.color=Color.white;
				switch(label.gameObject.name){
				case "LabelBtnAdd":
					label.text="增加";
					break;
				case "LabelBtnReduce":
					label.text="减少";
					break;
				case "LabelBtnAddMax":
					label.text="最大";
					break;
				case "LabelBtnOK":
					label.text="开始捐赠";
					break;
				case "LApplyTitle":
					label.text="捐献银币";
					break;
				case "LValidate":
					// Shows today's donated amount against the daily total, the same figures the
					// Add and Max buttons use.
					label.text="今日捐赠:"+Army_Tech.getInstance().m.nownum+"/"+Army_Tech.getInstance().m.totalnum;
					break;
				default:
					break;
				}
			}
		}
	}

	private void setTitleLabel(){
		// Runs once from Start and sets the static captions; every label under this object is
		// turned white.
		UILabel[] lables = this.GetComponentsInChildren<UILabel>();
		foreach (UILabel label in lables) {
			label.color=Color.white;
			setTitleLabel(label);
		}
		lables=null;
	}

	private void setTitleLabel(UILabel label){
		switch(label.gameObject.name){
		case "Label_btnDefault":
			label.text = "默认捐赠";
			break;
		case "Label_JuanZeng":
			label.text = "捐赠银币";
			break;
		case "Label_ShengJiJunCalteno":
			label.text = "升级军旗";
			break;
		case "Label_DengJi":
			label.text = "等级:";
			break;
		case "Label_JinRiJuanZeng":
			label.text = "今日捐赠:";
			break;
		case "Label_MingCheng":
			label.text = "名称:";
			break;
		case "Label_MoRen":
			label.text = "默认捐赠科技:";
			break;
		case "Label_XianZhi":
			label.text = "限制:";
			break;
		case "Label_YiJuanZeng":
			label.text = "已捐赠:";
			break;
		case "Label_ShuoMing":
			label.text = "说明:";
			break;
		default:
			
			break;
		}
	}
}
