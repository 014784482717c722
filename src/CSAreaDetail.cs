/*
 * Runs the detail panel that opens over a selected city on the area map. setVisble shows the
 * panel, scales it to the screen and fills its button states and labels from AreaKuanInfo and
 * AreaOperation, starting a one-second protection countdown when needed. The action methods
 * subscribe cmdCallBack to DParserWorld's handler and then send a CMDWorld command; the callback
 * unsubscribes itself and only records a result code in the static rflag and text in reason.
 * Update reads those on a later frame and loads a scene, shows a tip or confirmation, or refreshes
 * the panel, resetting rflag to -1 each time.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;

/// <summary>

/// 
/// 地区地图 二级UI 操作
/// 
/// </summary>
public class CSAreaDetail : MonoBehaviour, UICommonListener {
	private const string LabelTitle = "LabelTitle";
	private const string LabelInfo = "LabelInfo";
	private const string LabelCD = "LabelCD";
	private const string SpriteIcon = "icon";
	
	//操作
	//征服
	private const int F_ZHENGFU_OK = 31112;
	//功击
	private const int F_GONGJI_OK = 31108;
	/// <summary>
	/// cmdCallBack never sets this value; areaEnter sets it itself, and Update then loads the
	/// loading scene with state 1.
	/// </summary>
	private const int F_GOTO_MAINCITY = 11102;
	
	//发送免战包，会提示扣费等信息
	private const int F_MAINZHAN_INIT = 31110;
	//发送免战请求
	private const int F_MAINZHAN_REQUEST = 31111;
	//商队
	private const int F_SHANGDUI = 43102;
	
	//挂二级UI的GameObj
	public GameObject panelAreaDetail;
	
	public GameObject uiCommTipPanel;
	public GameObject panelRotateProgressbar;
	/// <summary>
	/// Exactly one of the two button groups is made active, chosen by whether the city's player id
	/// matches the current player's.
	/// </summary>
	public GameObject btnGroupSelfArea;  //我的地区时
	
	public GameObject btnGroupOtherArea; //其他地区

    public GameObject panelModifyUI;     //修改旗号 UI
    public GameObject panelGongJiUI ;

    /// <summary>
    /// The label that updateLabelCD rewrites each second; assigned when a city with protection time
    /// is shown.
    /// </summary>
    private UILabel labclCD ;


	/// <summary>
	/// Pending result for Update: -1 means nothing, 1 means an error or message held in reason, and
	/// other values are the command ids handled there. Static, so ClickAreaButton can also post a
	/// refusal here.
	/// </summary>
	public static int rflag = -1;
	/// <summary>
	/// Text that goes with rflag; cmdCallBack casts the callback object to string to fill it.
	/// </summary>
	public static string reason = string.Empty;
	private AsyncOperation asynOper ;
	
	void Start() {
		if (null == panelAreaDetail) {
			Debug.LogError("  null == panelAreaDetail ");
			return;
		}
		setBtnLabels();
	}



    /// <summary>
    /// 显示提示信息
    /// </summary>
    /// <param name="msg">要提示的信息</param>
	private void showTips(string msg ,UICommonListener listener) {
		// Update passes this class as the listener, so a confirmation on the tip reaches
		// doConfirm.
		if (null != uiCommTipPanel) {
			UICommonTip t =  uiCommTipPanel.GetComponent<UICommonTip>();
			t.setTipUIVisble (string.Empty, msg ,listener);
		}
	}
	
    /// <summary>
    /// 设置进度条可见
    /// </summary>
	private void showProgressbar() {
		if (null != panelRotateProgressbar) {
			panelRotateProgressbar.SetActive(true);
		}
	}
	
    /// <summary>
    /// 设置进度条不可见
    /// </summary>
	private void closeProgressbar() {
		if (null != panelRotateProgressbar) {
			panelRotateProgressbar.SetActive(false);
		}
	}

    /// <summary>
    /// 设置二级界面大小 ： lcd 不同
    /// </summary>
	private void adapterLcd() {
        float scaleX = 0, scaleY = 0;
        int width = Screen.width;
        int height = Screen.height;
        // Scales against an 800 by 480 layout, stretching each axis independently when either side
        // is larger: 1280 by 720 gives 1.6 by 1.5. Smaller screens keep the current scale, and the
        // log then shows zeros.
        if (Screen.width > 800 || Screen.height > 480)
        {
            scaleX = width / 800f;
            scaleY = height / 480f;
            panelAreaDetail.transform.localScale = new Vector3(scaleX, scaleY, 1);
        }

        Debug.Log(" UICommonTip  screen scale:  " + scaleX + "     " + scaleY + "     Screen.width:" + Screen.width + "   parent:" + panelAreaDetail.gameObject.name);
	}
	
	void Update () {
		// Escape closes the panel only while it is showing.
		if (Input.GetKey(KeyCode.Escape) && panelAreaDetail.activeSelf) {
			//关闭二级地区地图界面
			setGone();
		}
		if (rflag == F_ZHENGFU_OK) {
			// Each flag is reset to -1 before acting, so its action runs on a single frame.
			// Conquest and attack successes both arrive as F_ZHENGFU_OK and lead to the loading
			// scene with state 5.
			rflag = -1 ;
			CtrlLoading.stateToLoading = 5 ;
			StartCoroutine(loadLoading());
		}
		if (rflag == F_GOTO_MAINCITY) {
			rflag = -1 ;
			CtrlLoading.stateToLoading = 1 ;
			StartCoroutine(loadLoading());
		}
		if (rflag == F_MAINZHAN_INIT) {
			rflag = -1;
			if (reason != null && reason.Length > 0) {
				// The tip now carries F_MAINZHAN_REQUEST, the only flag doConfirm acts on, so
				// confirming the server's message sends the actual request. An empty reason shows
				// nothing.
				UICommonTip.FLAG = F_MAINZHAN_REQUEST;
				showTips (string.Empty + reason, this);
			}
		}
		if (rflag == F_MAINZHAN_REQUEST) {
			rflag = -1;
			// After a successful request the panel is rebuilt for the same city and the player's
			// base info is refreshed.
			setVisble(ClickArea .clickedIndex);
			MainCityControl .updatePlayBaseInfo();
		}
		// rflag 1 is the generic error result (and the caravan's message); cmdCallBack sets it
		// last, so it overrides any command flag set in the same callback.
		if (rflag == 1) {
			rflag = -1;
			closeProgressbar();
			MainCityControl .showTips(reason + string.Empty);
		}
	}
	
	/// <summary>
	/// 关闭二级地区地图界面
	/// </summary>
	public void setGone() {
		if (null != panelAreaDetail) {
			// Clearing the selection makes ClickAreaButton ignore clicks and makes the next
			// updateLabelCD tick cancel the countdown.
			ClickArea .clickedIndex = -1;
			panelAreaDetail.SetActive(false);
			Debug.Log("  area子UI 关闭 ");
		}
	}
	
	/// <summary>
	/// 打开二级地区地图界面
	/// </summary>
	public void setVisble(int index) {
		Debug.Log("  area子UI 打开  index ：" + index);
        // Stored before the panel is filled, so the buttons, the countdown and later refreshes all
        // read this city.
        ClickArea.clickedIndex = index; 

		if (null != panelAreaDetail) {
			panelAreaDetail.SetActive(true);
			adapterLcd();
			
			setAreaCityInfo(index);
		}
	}
	private void setAreaCityInfo(int index) {
		City city  = AreaKuanInfo.getInstance().getCityByIndex(index);
		AreaOperation areaOpter = AreaOperation.getInstance();
		// Returns only when both are missing; with just one present, the button block runs for a
		// city and the label block below is skipped unless both exist.
		if (city == null && areaOpter == null) {
			return;
		}
		
		if (city != null) {
			// The player's own city shows the btn1 to btn3 group; any other player's city shows
			// the btn6 to btn9 group.
			if (city.playerid == PlayerGameData.getInstance().getPlayerID()) {
				btnGroupSelfArea.SetActive(true);
				btnGroupOtherArea.SetActive(false);
				UIButton[] btns = btnGroupSelfArea.GetComponentsInChildren<UIButton>(); 
				foreach (UIButton btn in btns ) {
                    string btnName = btn.gameObject.name;
					switch(btnName) {
						case "btn1": break;
						case "btn2": break;
						case "btn3": break;
					}
				}
			} else {
				btnGroupSelfArea.SetActive(false);
				btnGroupOtherArea.SetActive(true);
				UIButton[] btns = btnGroupOtherArea.GetComponentsInChildren<UIButton>(); 
				foreach (UIButton btn in btns ) {
                    string btnName = btn.gameObject.name;
					switch(btnName) {
						case "btn6": break;
						// Caravan, conquest and attack buttons get sprite btn when their operation
						// value is 1 and btn_f otherwise; ClickAreaButton's handlers check the
						// same values.
						case "btn7": 
							if (areaOpter.m.operation.shangdui == 1) {
								UISprite s = btn.GetComponentInChildren<UISprite>();
								s.spriteName = "btn";
							} else {
								UISprite s = btn.GetComponentInChildren<UISprite>();
								s.spriteName = "btn_f";
							}
							break;
						case "btn8": 
							if (areaOpter.m.operation.zhengfu == 1) {
								UISprite s = btn.GetComponentInChildren<UISprite>();
								s.spriteName = "btn";
							} else {
								UISprite s = btn.GetComponentInChildren<UISprite>();
								s.spriteName = "btn_f";
							}
							break;
						case "btn9": 
							if (areaOpter.m.operation.gongji == 1) {
								UISprite s = btn.GetComponentInChildren<UISprite>();
								s.spriteName = "btn";
							} else {
								UISprite s = btn.GetComponentInChildren<UISprite>();
								s.spriteName = "btn_f";
							}
							break;
					}
				}
			}

		}
		
		// When both the jinru and xinjian operations are unavailable, the labels switch to a
		// second layout: protection instead of vassal, hostility instead of lord, and an empty
		// signature.
		bool jinru = false;
		bool xinjian = false;
		if (null != panelAreaDetail && city != null && areaOpter != null) {
			if (areaOpter.m.operation.jinru == 1) {
				jinru = true;
			}
			if (areaOpter.m.operation.xinjian == 1) {
				xinjian = true;
			}
			GameObject group = GameObject.Find("labelAreaDetailGroup");
			UILabel[] labels = group.GetComponentsInChildren<UILabel>(); 
			foreach (UILabel lab in labels ) {
				// Each label is filled inside its own try, so one failing field leaves the others
				// set.
				try {
					string name = lab.gameObject.name;
					switch(name) {
						case  LabelCD :
							// CancelInvoke stops any countdown left from a previously shown city
							// before a new repeating call is started one second from now.
							CancelInvoke();
							if ( city.protectcd > 0 ) {
								labclCD = lab;
								lab.text = "保护时间:" + CDPannelEntity.getTimeByMillSecords(city.protectcd) ;
								InvokeRepeating("updateLabelCD" ,1 ,1);
							} else {
								lab.text = string.Empty;
							}
							break;
						case LabelTitle : 
							string title = city.playername + " Lv:" + city.citylevel;
							lab.text = title;
						break;
						case "shucheng" : 
							// In the second layout this text is replaced. For another nation, an
							// attackable city shows its protection time or a can-attack message,
							// and a non-attackable one shows a level message. For the same nation,
							// the protection time or the can-attack message is shown whatever the
							// attack flag.
							lab.text =  areaOpter.m.getVassalInfo();
							if (! jinru && !xinjian) {
								if ( PlayerGameData.getInstance().m.player.nation != city.nation ) {
									if (areaOpter.m.operation .gongji == 1) {
										string tempV = "当前可以功击";
										if (areaOpter.m.protectcd != 0) {
											tempV = CDPannelEntity.getTimeByMillSecords(areaOpter.m.protectcd) ;
										}
										lab.text = tempV;
									} else {
										lab.text = "不能攻击不同等级地区的玩家" ;
									}
								}else {
									string tempV = "当前可以功击";
									if (areaOpter.m.protectcd == 0) {
										tempV = "当前可以功击";
									} else {
										tempV = CDPannelEntity.getTimeByMillSecords(areaOpter.m.protectcd) ;
									}
									lab.text = tempV;
								}
							}
							break;
						case "sign" : 
							lab.text = city.citybanner  ;
							if (!jinru && !xinjian) {
								lab.text = string.Empty;
							}
							break;
						case "zhugong" : 
							lab.text = areaOpter.m.owner.playername   ;
							if (!jinru && !xinjian) {
								lab.text = areaOpter.m.hostility + string.Empty;
							}
							break;
						case "LabelShuCheng" : 
							lab.text = "属臣:" ;
							if (!jinru && !xinjian) {
								lab.text = "保护:" ;
							}
							break;
						case "LabelSign" : 
							lab.text = "签名:" ;
							if (!jinru && !xinjian) {
								lab.text = string.Empty;
							}
							break;
						case "LabeZhugong" : 
							lab.text = "主公:" ;
							if (!jinru && !xinjian) {
								lab.text = "敌对:" ;
							}
							break;
					}
				} catch  (Exception e) {
					Debug.LogWarning("地区二级UI 城的信息ERROR " + e.StackTrace);
				}
			}
		}
	}

    /// <summary>
    /// 更新保护CD
    /// </summary>
    private void updateLabelCD() {
        // Runs every second while a city is selected: it takes 1000 ms off the city's protectcd
        // and redraws the label. Below 500 ms the value is zeroed, the label cleared and the
        // repeat cancelled; 2300 becomes 1300, then 300, which ends it. The countdown lives in the
        // City's protectcd, so it carries on only while getCityByIndex returns the same object.
        if (ClickArea.clickedIndex  > 0 && null != labclCD ) {
			City city = AreaKuanInfo.getInstance().getCityByIndex(ClickArea.clickedIndex);
			if ( city  != null && city.protectcd > 0 ) {
				city.protectcd -= 1000 ;
				labclCD.text = "保护时间:" + CDPannelEntity.getTimeByMillSecords(city.protectcd);
			}
			if (city == null || city.protectcd < 500 ) {
				if (city != null) {
					city.protectcd = 0;
				}
				labclCD.text = string.Empty ;
				CancelInvoke() ;
			}
		} else {
			CancelInvoke();
		}
	}

    /// <summary>
    /// 初始化  二级地图上面的 按钮文字
    /// </summary>
	private void setBtnLabels() {
		if (null != panelAreaDetail) {
			// Gives Label1 to Label9 fixed captions once at start, matching each label by its
			// object name.
			UILabel[] labels = panelAreaDetail.GetComponentsInChildren<UILabel>(); 
			
			foreach (UILabel lab in labels ) {
				string name = lab.gameObject.name;
				switch(name) {
					case "Label1" : lab.text = "免战" ;break;
					case "Label2" : lab.text =  "进入"  ;break;
					case "Label3" : lab.text = "旗号"; break;
					case "Label4" : lab.text = "签名"; break;
					case "Label5" : lab.text = "属臣"; break;
					case "Label6" : lab.text = "写信"; break;
					case "Label7" : lab.text = "商队"; break;
					case "Label8" : lab.text = "征服"; break;
					case "Label9" : lab.text = "攻击"; break;
				}
			}
		}
	}
	
    /// <summary>
    /// 征服 功击等操作的回调
    /// </summary>
    /// <param name="h">主命令id</param>
    /// <param name="r">操作结果</param>
    /// <param name="obj">说明</param>
	private void cmdCallBack (int h, int r, object obj) {
		// Unsubscribing first limits each subscription to one result, since every action method
		// adds a fresh subscription before sending.
		DParserWorld.getInstance ().handler -= new DParserWorld.DParserHandler (cmdCallBack);
		Debug.Log("    cmdCallBack   " + h + "   r:" + r);
		if (h == F_ZHENGFU_OK || h == F_GONGJI_OK) {
			rflag = F_ZHENGFU_OK;
		}
		if (h == F_MAINZHAN_INIT) {
			reason = (string)obj;
			rflag = F_MAINZHAN_INIT;
		}
		if (h == F_MAINZHAN_REQUEST ) {
			rflag = F_MAINZHAN_REQUEST;
		}
		// An attack reply with r 0 leaves rflag at F_ZHENGFU_OK; the same reply with r 1 ends as
		// 1, with its text in reason. A caravan reply always ends as 1.
		if (r == 1 || h == F_SHANGDUI) {
			rflag = 1 ;
			reason = (string)obj ;
		}
	}
	
    /// <summary>
    /// 确认回调
    /// </summary>
    /// <param name="flag">回调模块</param>
    /// <param name="obj">回调信息</param>
	public void doConfirm(int flag, object obj) {
		// Only the tip opened for F_MAINZHAN_INIT leads here to a send.
		if(flag == F_MAINZHAN_REQUEST) {
			areaMianZhanRequest();
		}
	}

    /// <summary>
    /// 取消回调
    /// </summary>
	public void doCancel() {
	}
	/// <summary>
	/// 显示功击UI
	/// </summary>
	public void areaGongJiUI() {
		if (null != panelGongJiUI) {
			panelGongJiUI.SetActive(true);
			CtrlAreaGongUI c = panelGongJiUI.GetComponent<CtrlAreaGongUI>() ;
			if (null != c) {
				c.setData ();
			}
		}
	}

    /// <summary>
    /// 功击操作
    /// </summary>
    /// <param name="playerid"></param>
    /// <param name="flag"></param>
	public void areaGongji(int playerid, int flag) {
		showProgressbar ();
		// Subscribes before sending so the reply is caught; the progress bar is then closed by
		// Update's error branch or left to the scene change.
		DParserWorld.getInstance ().handler += new DParserWorld.DParserHandler (cmdCallBack);
		CMDWorld.cmdGongJi (playerid,flag) ;
	}

    /// <summary>
    /// 征服操作
    /// </summary>
    /// <param name="playerid"></param>
	public void areaZhenFu(int playerid) {
		showProgressbar ();
		DParserWorld.getInstance ().handler += new DParserWorld.DParserHandler (cmdCallBack);
		CMDWorld.cmdZhenFu (playerid);
	}
    /// <summary>
    /// 商队
    /// </summary>
	public void areaShangDui(int playerid) {
		// No progress bar is shown here; the reply is always displayed through the rflag 1 branch
		// of Update.
		DParserWorld.getInstance ().handler += new DParserWorld.DParserHandler (cmdCallBack);
		CMDWorld.cmdShuanDui (playerid);
	}
    /// <summary>
    /// 进入
    /// </summary>
	public void areaEnter () {
		showProgressbar ();
		// No server call: the flag alone makes Update open the loading scene with state 1 on the
		// next frame.
		rflag = F_GOTO_MAINCITY;
	}
    /// <summary>
    /// 免战初始化 去服务器获取免战cd时间
    /// </summary>
	public void areaMianZhanInit() {
		// DParserWorld.mianzhanFromFlag is reset to 0 before each mianzhan command goes out.
		DParserWorld.mianzhanFromFlag = 0;
		DParserWorld.getInstance ().handler += new DParserWorld.DParserHandler (cmdCallBack);
		CMDWorld.cmdMianZhanInit ();
	}

    /// <summary>
    /// 向服务器发送免战
    /// </summary>
	public void areaMianZhanRequest () {
		DParserWorld.mianzhanFromFlag = 0;
		DParserWorld.getInstance ().handler += new DParserWorld.DParserHandler (cmdCallBack);
		CMDWorld.cmdMianZhanRequest();
	}

    /// <summary>
    /// 修改签名
    /// </summary>
    public void areaModifySign() {
        if (null != panelModifyUI)
        {
            panelModifyUI.SetActive(true);
            CtrlAreaModifyUI c = panelModifyUI.GetComponent<CtrlAreaModifyUI>();
            if (null != c) {
                c.setData();
            }
        }

	}
    /// <summary>
    /// 修改旗号
    /// </summary>
	public void areaModifyQiHao() {
	
	}
	
	private IEnumerator loadLoading()
	{
		// CtrlLoading.stateToLoading is set in Update just before this load starts.
		asynOper = Application.LoadLevelAsync("s_loading");
		yield return asynOper;
	}
}
