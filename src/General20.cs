/*
 * Drives a seven-tab general screen. Start fits the layout to the screen ratio, labels the tabs,
 * opens the tab named by the static itemid and hides the buttons the player's level has not
 * reached. Each tab-open method marks its own Button_1 to Button_7 sprite, activates its content
 * panel and side list, sets itemid, subscribes cmdCallBack to DParserGeneral and sends that tab's
 * request. cmdCallBack only records the reply code and message in static fields. Update polls them
 * each frame and either fills the open tab through showUI or shows the error tip. itemid must be
 * set before the request is sent, because cmdCallBack filters replies by it.
 */
using UnityEngine;


public class General20 : MonoBehaviour {

    public const bool LOC_DEBUG = false; 
    public GameObject parent;
    public GameObject objTrain;
    public GameObject Recruit;
    public GameObject Equip;
    public GameObject Zhenfa;
    public GameObject ZhengBing;
    public GameObject KeJi;
    public GameObject PeiYang;
    public GameObject Hero_List; //右边列表 训练 招募 装备 培养 
    public GameObject KeJi_List; //右边列表 科技 
    public GameObject ZhenFa_List; //右边列表 阵法 
    public GameObject objCommonTips;   // 公共tips 
    public GameObject objItemGeneralList;// 武将项容器

    /**
    * 武将招募
    * 0.训练 、1.招募、 2.征兵。 3.装备、4.阵法、5.科技 ,6.培养
    * **/
    public GameObject objItemZhaoMuList; //招募 右边列表

    public GameObject objEquipList; //装备 右边列表

    /// <summary>
    /// Being static, it is shared by every instance and keeps its value after this object is
    /// destroyed. Start opens the tab it names. Each tab-open method overwrites it with its index,
    /// 0 to 6, which cmdCallBack and Update then read.
    /// </summary>
    public static int itemid = 0;
    // The reply head of each tab's list request, by tab.
    private static readonly int[] F_TAB_INIT = { 41100, 41200, 14101, 39205, 42103, 42201, 41300 };


    /// <summary>
    /// Reply state handed from cmdCallBack to Update: -1 means nothing is pending, 0 a successful
    /// reply, and 1 a failure whose message is in reason.
    /// </summary>
    private static int rfalg = -1;
    private static string reason = string.Empty;

	// Use this for initialization
	void Start () {
		Debug.Log (  "\t\tGeneral20  Start   itemid:"+itemid );
		// load only sends the first tab's request; the reply is shown later by Update, not within
		// Start.
		adapterLcd ();
        setUiLabel();
        load(itemid);

        updateLevelLimit();
	}

    /// <summary>
    /// Sets the seven tab captions, Labelg1 to Labelg7, matched by GameObject name.
    /// GetComponentsInChildren skips inactive children by default, so a label under an inactive
    /// object keeps its old text.
    /// </summary>
    private void setUiLabel() {

        UILabel[] arrLabels = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in arrLabels)
        {
            switch (label.gameObject.name)
            {
                case "Labelg1":
                    label.text = "训练";
                    break;
                case "Labelg2":
                    label.text = "招募";
                    break;
                case "Labelg3":
                    label.text = "征兵";
                    break;
                case "Labelg4":
                    label.text = "装备";
                    break;
                case "Labelg5":
                    label.text = "阵法";
                    break;
                case "Labelg6":
                    label.text = "科技";
                    break;
                case "Labelg7":
                    label.text = "培养";
                    break;
            }
        }
	}

	/// <summary>
	/// Picks one of three layouts by screen ratio. 1280x800 gives 1.6 and keeps the prefab layout.
	/// 960x640 gives 1.5. 1024x768 gives 1.333, which rounds to 1.33. Any other ratio, such as
	/// 1920x1080 at 1.78, leaves scale and positions unchanged.
	/// </summary>
	private void adapterLcd() {
		int dpiWidth = Screen.width;
		int dpiheight = Screen.height;
		float w_real = Screen.width / 800f;
		float ratio = ((float)(Screen.width)) / ((float)Screen.height);
		// The round trip through the "0.00" string rounds to two decimals, so the exact float
		// comparisons below can match values such as 1.333 against 1.33f.
		ratio = float.Parse( ratio.ToString("0.00"));
		if (ratio == 1.6f) {
			// 16:10   ------------------------------------ 标准
			//nothing
		} else if (ratio == 1.5f) {
			// 3:2
			this.transform.localScale = new Vector3(9f, 5f, 1f);
			this.transform.localPosition = new Vector3(0f, -38.6703f, 0f);

			Hero_List.transform.localPosition = new Vector3(-249.1553f, 39.87824f, 0f);
			ZhenFa_List.transform.localPosition = new Vector3(-88.71169f, 87f, 0f);
		}else if (ratio == 1.33f) {
			// 4:3
			this.transform.localScale = new Vector3(8f, 5f, 1f);
			this.transform.localPosition = new Vector3(0f, -40.67081f, 0f);

			ZhenFa_List.transform.localPosition = new Vector3(-28.59753f, 118.9588f, 0f);
		}
	}

    //训练 招募 征兵 科技 培养 根据等级开放
    private void updateLevelLimit()
    {
        PlayerGameData data = PlayerGameData.getInstance();
        int playerLevel = data.getPlayerLevel();
        //Button_1 训练
        //Button_2 招募

        int openLevel = 11; //当前将要设置的等级
        // Only Button_3 (level 15) and Button_6 and Button_7 (level 11) are gated; the others get
        // -1 and are left as they are. Example: at level 12, buttons 6 and 7 are set back to z 0,
        // and button 3 is pushed to z 999999.
        for (int i = 1; i < 8; i++) {

            if (i == 6 || i == 7) { //科技 培养 11级开放
                openLevel = 11;
            }  else if (i == 3) { // 征兵 15级开放
                openLevel = 15;
            }  else {
                openLevel = -1;
            }
            if (openLevel > 0) {
                // GameObject.Find returns only active objects, so these lookups and the ones in
                // the tab methods rely on all seven buttons staying active.
                GameObject childObj = GameObject.Find("Button_" + i);
                Vector3 pos = childObj.transform.localPosition;
                if (null != childObj) {

                    // Pushing z to 999999 moves the button out of view instead of deactivating it.
                    // The gate uses <, so at exactly level 11 or 15 the button is shown,
                    // matching the click handlers that allow entry at that level.
                    if (playerLevel < openLevel) {
                        childObj.transform.localPosition = new Vector3(pos.x,pos.y, 999999f);
                    } else {
                        childObj.transform.localPosition = new Vector3(pos.x, pos.y, 0f);
                    }
                }
            }
        }
    }

	// Update is called once per frame
	void Update () {
        // The flag is reset to -1 before acting, so each stored reply is handled once. Any other
        // value cmdCallBack stores, from an r other than 0 or 1, is ignored here and stays until
        // the next reply.
        if (rfalg == 0) {
            rfalg = -1;
            // Passes the static itemid, the tab whose reply got past the filter in cmdCallBack.
            showUI(itemid);
        } else if (rfalg == 1) {//失败，必须处理
            rfalg = -1;
            UICommonTip tips = objCommonTips.GetComponent<UICommonTip>();
            
            
            if (null != tips)
            {
                // reason is the failure text that cmdCallBack cast from the reply object; the tip
                // is opened with no listener.
                tips.setTipUIVisble(string.Empty,reason + string.Empty,null);
            }
        }
    }

    /**
     * 0.训练 、1.招募、 2.征兵。 3.装备、4.阵法、5.科技 ,6.培养
     * **/
    public void load(int itemid) {
		Debug.Log ( " 加载英雄 " + itemid);
		// The itemid parameter hides the static field of the same name; the called method sets the
		// static one. Values outside 0 to 6 open no tab.
		switch (itemid) {
		case 0:
			TrainOnClicked ();
			break;
		case 1:
			RecruitOnClicked ();
			break;
		case 2:
			ZhengBingOnClicked ();
			break;
		case 3:
			EquipOnClicked ();
			break;
		case 4:
			ZhenfaOnClicked ();
			break;
		case 5:
			KeJiOnClicked ();
			break;
		case 6:
			PeiYnagOnClicked ();
			break;
		}


        // This runs even when a level-gated tab method returned early. For example, load(5) at
        // level 8 hides the equipment list while every other panel keeps its previous state.
        if (itemid != 3)
        {
            objEquipList.SetActive(false);
        }
        else
        {
            objEquipList.SetActive(true);
        }


	}

	/*******************UI Init Start*****************/


    // 训练
	void TrainOnClicked() {
        Debug.Log(" 加载英雄" + " 训练");

        // Marks Button_1 with the focused sprite and Button_2 to Button_7 with the normal one;
        // each tab method repeats this loop with its own index.
        for (int i = 1; i < 8;i++ )
        {
            if (i == 1) {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
            }
            else
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            }
        }
		// One content panel is active per tab, but the side lists differ. Train, Recruit, Equip
		// and PeiYang show Hero_List, KeJi shows KeJi_List, Zhenfa shows ZhenFa_List, and
		// ZhengBing shows none.
		objTrain.SetActive (true);
		Recruit.SetActive (false);
		Equip.SetActive (false);
		Zhenfa.SetActive (false);
		ZhengBing.SetActive (false);
		KeJi.SetActive (false);
		PeiYang.SetActive (false);

		Hero_List.SetActive (true);
		KeJi_List.SetActive (false);
		ZhenFa_List.SetActive (false);

		objItemZhaoMuList.SetActive (false);
        objEquipList.SetActive(false);

		// Set before the request goes out, so cmdCallBack compares the reply head with
		// F_TAB_INIT[0].
		itemid = 0;
		// Each tab open subscribes cmdCallBack once before sending its request; the callback
		// unsubscribes itself on the reply to the open tab's request.
		DParserGeneral.getInstance().handler -= new DParserGeneral.DParserHandler(cmdCallBack);
		DParserGeneral.getInstance().handler += new DParserGeneral.DParserHandler(cmdCallBack);
		CMDGeneral.cmdTrainInit();
	}

    // 招募
	void RecruitOnClicked() {
        for (int i = 1; i < 8; i++)
        {
            if (i == 2)
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
            }
            else
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            }
        }
		objTrain.SetActive (false);
		Recruit.SetActive (true);
		Equip.SetActive (false);
		Zhenfa.SetActive (false);
		ZhengBing.SetActive (false);
		KeJi.SetActive (false);
		PeiYang.SetActive (false);

		Hero_List.SetActive (true);
		KeJi_List.SetActive (false);
		ZhenFa_List.SetActive (false);
		objItemZhaoMuList.SetActive (true);
        objEquipList.SetActive(false);

		itemid = 1;
		// The -= matters when an earlier tab's request is still unanswered: that subscription is
		// replaced rather than doubled.
		DParserGeneral.getInstance().handler -= new DParserGeneral.DParserHandler(cmdCallBack);
		DParserGeneral.getInstance().handler += new DParserGeneral.DParserHandler(cmdCallBack);
		CMDGeneral.cmdZhaoMuInit();
	}
	/// <summary>
	/// This method and the KeJi and PeiYang tab methods can refuse. Below level 15 it shows a toast
	/// and returns before touching any panel, itemid or subscription.
	/// </summary>
	void ZhengBingOnClicked() {


        PlayerGameData data = PlayerGameData.getInstance();
        int playerLevel = data.getPlayerLevel();
        // The gate here is < 15, so level 15 may enter, and updateLevelLimit shows the
        // button at 15.
        if (playerLevel < 15)
        {
            string tip = string.Format("{0} {1}级以上开启", "征兵", 15);
            Train.addToast(tip);
            tip = null;
            return;
        }

        for (int i = 1; i < 8; i++)
        {
            if (i == 3)
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
            }
            else
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            }
        }
		objTrain.SetActive (false);
		Recruit.SetActive (false);
		Equip.SetActive (false);
		Zhenfa.SetActive (false);
		ZhengBing.SetActive (true);
		KeJi.SetActive (false);
		PeiYang.SetActive (false);

		Hero_List.SetActive (false);
		KeJi_List.SetActive (false);
		ZhenFa_List.SetActive (false);
		objItemZhaoMuList.SetActive (false);
        objEquipList.SetActive(false);

		itemid = 2;
		// Both CtrlZhenBing counters are cleared before the init request each time this tab opens.
		CtrlZhenBing.solderRecirted = 0;
		CtrlZhenBing.soilderAddedNubmer = 0;
		DParserGeneral.getInstance().handler -= new DParserGeneral.DParserHandler(cmdCallBack);
		DParserGeneral.getInstance().handler += new DParserGeneral.DParserHandler(cmdCallBack);
		CMDGeneral.cmdZhengBingInit();
	}
	void EquipOnClicked() {
        for (int i = 1; i < 8; i++)
        {
            if (i == 4)
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
            }
            else
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            }
        }
		objTrain.SetActive (false);
		Recruit.SetActive (false);
		Equip.SetActive (true);
		Zhenfa.SetActive (false);
		ZhengBing.SetActive (false);
		KeJi.SetActive (false);
		PeiYang.SetActive (false);

		Hero_List.SetActive (true);
		KeJi_List.SetActive (false);
		ZhenFa_List.SetActive (false);
		objItemZhaoMuList.SetActive (false);
        objEquipList.SetActive(true);

		itemid = 3;
		DParserGeneral.getInstance().handler -= new DParserGeneral.DParserHandler(cmdCallBack);
		DParserGeneral.getInstance().handler += new DParserGeneral.DParserHandler(cmdCallBack);
		// The first request lists equipment by type 1. Its 39206 reply makes cmdCallBack send a
		// second request, and only that second reply fills the tab.
		CMDGeneral.cmdEquipmentListByType (1);
	}
	/// <summary>
	/// The formation tab has no level gate; it hides Hero_List and shows ZhenFa_List instead.
	/// </summary>
	void ZhenfaOnClicked() {
        for (int i = 1; i < 8; i++)
        {
            if (i == 5)
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
            }
            else
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            }
        }
		objTrain.SetActive (false);
		Recruit.SetActive (false);
		Equip.SetActive (false);
		Zhenfa.SetActive (true);
		ZhengBing.SetActive (false);
		KeJi.SetActive (false);
		PeiYang.SetActive (false);

		Hero_List.SetActive (false);
		KeJi_List.SetActive (false);
		ZhenFa_List.SetActive (true);
		objItemZhaoMuList.SetActive (false);
        objEquipList.SetActive(false);

		itemid = 4;
		DParserGeneral.getInstance().handler -= new DParserGeneral.DParserHandler(cmdCallBack);
		DParserGeneral.getInstance().handler += new DParserGeneral.DParserHandler(cmdCallBack);
		CMDGeneral.cmdZhengFaInit();
	}
	/// <summary>
	/// The tech tab is gated at level 11, like PeiYang, and level 11 itself may enter. The refusal
	/// goes through MainCityControl.showTips, not the toast that ZhengBing uses.
	/// </summary>
	void KeJiOnClicked() {

        PlayerGameData data = PlayerGameData.getInstance();
        int playerLevel = data.getPlayerLevel();
        if (playerLevel < 11)
        {
            MainCityControl.showTips(string.Format("{0} {1}级以上开启", "科技", 11));
            return;
        }

        for (int i = 1; i < 8; i++)
        {
            if (i == 6)
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
            }
            else
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            }
        }
		objTrain.SetActive (false);
		Recruit.SetActive (false);
		Equip.SetActive (false);
		Zhenfa.SetActive (false);
		ZhengBing.SetActive (false);
		KeJi.SetActive (true);
		PeiYang.SetActive (false);

		Hero_List.SetActive (false);
		KeJi_List.SetActive (true);
		ZhenFa_List.SetActive (false);
		objItemZhaoMuList.SetActive (false);
        objEquipList.SetActive(false);

		itemid = 5;
		DParserGeneral.getInstance().handler -= new DParserGeneral.DParserHandler(cmdCallBack);
		DParserGeneral.getInstance().handler += new DParserGeneral.DParserHandler(cmdCallBack);
		CMDGeneral.cmdKeJiInit();
	}
	/// <summary>
	/// Same level-11 gate as KeJiOnClicked. The Hero_List shown here later gets its highlight from
	/// PeiYangCtrl.clickedGeneralid in showUI.
	/// </summary>
	void PeiYnagOnClicked() {

        PlayerGameData data = PlayerGameData.getInstance();
        int playerLevel = data.getPlayerLevel();
        if (playerLevel < 11)
        {
            MainCityControl.showTips(string.Format("{0} {1}级以上开启", "培养", 11));
            return;
        }


        for (int i = 1; i < 8; i++)
        {
            if (i == 7)
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
            }
            else
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            }
        }
		objTrain.SetActive (false);
		Recruit.SetActive (false);
		Equip.SetActive (false);
		Zhenfa.SetActive (false);
		ZhengBing.SetActive (false);
		KeJi.SetActive (false);
		PeiYang.SetActive (true);
		Hero_List.SetActive (true);
		KeJi_List.SetActive (false);
		ZhenFa_List.SetActive (false);
		objItemZhaoMuList.SetActive (false);
        objEquipList.SetActive(false);

		itemid = 6;
		DParserGeneral.getInstance().handler -= new DParserGeneral.DParserHandler(cmdCallBack);
		DParserGeneral.getInstance().handler += new DParserGeneral.DParserHandler(cmdCallBack);
		CMDGeneral.cmdPaiYangInit();
	}
	/*******************UI Init End*****************/



	/*******************界面操作 Start*****************/
	private void cmdCallBack(int h, int r, object obj) {
		// Receives every DParserGeneral reply while subscribed: h is the reply head, and r is the
		// result code, with 1 carrying a string message in obj.
		Debug.Log ("    cmdCallBack   " + h + "   r:" + r);
		// Only the replies to the open tab's own requests are taken; one to a tab left before it
		// came leaves the handler waiting. The equipment tab's list (39206) asks for 39205.
		if (itemid >= 0 && itemid < F_TAB_INIT.Length && h != F_TAB_INIT[itemid] && !(itemid == 3 && h == 39206)) {
			// Example: on the train tab (itemid 0), a 41200 reply, which is the recruit tab's
			// head, returns here, and the handler stays subscribed for 41100.
			return;
		}
		// Unsubscribes before branching, so one accepted reply ends the request; the 39206 branch
		// subscribes again for its follow-up.
		DParserGeneral.getInstance().handler -= new DParserGeneral.DParserHandler(cmdCallBack);
        //如果是修改装备的时候主动请求装备
        if (h == 39206 && r == 0)
        {//初始化装备列表
            DParserGeneral.getInstance().handler += new DParserGeneral.DParserHandler(cmdCallBack);
            CMDGeneral.cmdInitGeneralEquipment(string.Empty);
            return;
        } 


		// Any r is stored here, but Update acts only on 0 and 1.
		rfalg = r;
		if (r == 1) {
			// The cast expects a failed reply to carry its message as a string in obj.
			reason = (string)obj;
		}
	}
    /// <summary>
    /// Fills the tab named by itemid by calling setData or setListAdapter on the components of its
    /// panel and side list; values outside 0 to 6 do nothing.
    /// </summary>
    private void showUI(int itemid) {
        Debug.Log(" 加载英雄showUI UI " + itemid);
        switch (itemid)
        {
            case 0: // 训练
                if (null != objTrain)
                {
                    Train train = objTrain.GetComponent<Train>();
                    train.setData();
                }
                if (null != Hero_List)
                {
                    CtrlGeneralList ctrl = Hero_List.GetComponent<CtrlGeneralList>();
                    ctrl.setListAdapter();
                }
                break;
            case 1: // 招募
                if (null != Recruit)
                {
                    Recruit recruit = Recruit.GetComponent<Recruit>();
                    recruit.setData();
                }
                if (null != objItemZhaoMuList)
                {
                    CtrlZhaoMuList ctrl = objItemZhaoMuList.GetComponent<CtrlZhaoMuList>();
                    ctrl.setAdapter();
                }
                break;
            case 2:// 征兵
                if (null != ZhengBing)
                {
                    CtrlZhenBing ctrl = ZhengBing.GetComponent<CtrlZhenBing>();
                    ctrl.setData();
                }
                break;
            // The equipment tab refreshes three views: its own panel, the equipment list and the
            // hero list.
            case 3:// 装备
                if (null != Equip)
                {
                    EquipCtrl ctrl = Equip.GetComponent<EquipCtrl>();
                    ctrl.setData();
                }
                if (null != objEquipList)
                {
                    CtrlEquipList ctrl = objEquipList.GetComponent<CtrlEquipList>();
                    ctrl.setListAdapter();
                }
                if (null != Hero_List)
                {
                    CtrlGeneralList ctrl = Hero_List.GetComponent<CtrlGeneralList>();
                    ctrl.setListAdapter();
                }
                break;
            case 4:// 阵法
                if (null != Zhenfa)
                {
                    ZhenFa ctrl = Zhenfa.GetComponent<ZhenFa>();
                    ctrl.setData();
                }
                break;
            case 5:// 科技
                if (null != KeJi)
                {
                    KeJi ctrl = KeJi.GetComponent<KeJi>();
                    ctrl.setData();
                }
                break;
            case 6: // 培养
                if (null != PeiYang)
                {
                    PeiYangCtrl ctrl = PeiYang.GetComponent<PeiYangCtrl>();
                    ctrl.setData();
                }
                if (null != Hero_List)
                {
                    CtrlGeneralList ctrl = Hero_List.GetComponent<CtrlGeneralList>();
                    ctrl.setListAdapter();
                    // After the list is rebuilt, the general stored in
                    // PeiYangCtrl.clickedGeneralid gets the selected background.
                    ctrl.updateGeneralListBackground(PeiYangCtrl.clickedGeneralid);
                }
                break;
        }
    }
    /*******************界面操作 End*****************/
}
