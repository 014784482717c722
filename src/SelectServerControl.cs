/*
 * Runs the server-selection screen and the login steps that follow it. Start removes leftover
 * registration and settings UI, saves the user's credentials to PlayerPrefs, and builds one list
 * item per ServerItem from the ServerInfo singleton. The start button checks the chosen server's
 * state and starts an HTTP request with this object as listener. loginSucced then opens the
 * socket, socketReadyHandler requests player data, and cmdCallBack either routes to the name
 * screen or asks for daily rewards and marks the switch to the loading scene. Callbacks only set
 * rflag, reason or isGotoSceneMain, and Update does the UI work on them. ServerInfo turns
 * comma-separated server fields into the ServerItem list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectServerControl : MonoBehaviour, WWWListener
{
    /// <summary>
    /// These are values of rflag that Update dispatches on. F_LOAD_BUILD is also matched against
    /// the building reply code in cmdBuildingCallBack.
    /// </summary>
    private const int F_GOTO_LOADING = 100;
    private const int F_GOTO_NAME_VAD = 101;
    private const int F_LOAD_BUILD = 12200;
    private const int F_UPDATE_FAILED = 1220000;

    /// <summary>
    /// Starts at 1, so the first Update rebuilds the server list once more after Start. A value of
    /// -1 means nothing is pending.
    /// </summary>
    private int rflag = 1;

    private string reason = string.Empty;

    public const string TAG_ITEM = "ssitem";

    public GameObject panelSelectServer;
    public GameObject panelLoginMain;
    public GameObject panelTip;
    public GameObject panelRotateProgressbar;
    public GameObject panelLoading;
    public GameObject panelVadName;
    public GameObject panelLoginUI;
    public GameObject objServerContainer;
    public GameObject objServerItem;
    /// <summary>
    /// Set by cmdCallBack or cmdBuildingCallBack and cleared by loginFailed. Update consumes it to
    /// start loading the loading scene.
    /// </summary>
    private bool isGotoSceneMain = false;
    private GameObject objProgressbar;
    public JumpToMainHandler mJumpToMainHandler;

    public delegate void JumpToMainHandler();

    // Use this for initialization
    void Start()
    {
        destroyOldUI();
        setAdapter();
        // Credentials are saved only when the user name is non-empty; the password is stored as
        // given.
        if (User.getUser().name != null && User.getUser().name.Length > 0)
        {
            PlayerPrefs.SetString("username", User.getUser().name);
            PlayerPrefs.SetString("password", User.getUser().password);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// For each old panel found by tag, its controller's gc runs before the panel is destroyed.
    /// </summary>
    private void destroyOldUI()
    {
        GameObject tmpui = GameObject.FindGameObjectWithTag("regui");
        if (null != tmpui)
        {
            RegUIControl ctrl = tmpui.GetComponent<RegUIControl>();
            ctrl.gc();
            ctrl = null;

            GameObject.Destroy(tmpui);
            tmpui = null;

        }

        GameObject tmp = GameObject.FindGameObjectWithTag("loginset");
        if (null != tmp)
        {
            CtrlSetttingUI ctrl = tmp.GetComponent<CtrlSetttingUI>();
            ctrl.gc();
            ctrl = null;

            GameObject.Destroy(tmp);
            tmp = null;

        }
    
    }

    /// <summary>
    /// Strips button targets, sprite atlases and names, and label texts and fonts under this
    /// object, then repeats that through gcServer. It then clears audio clips under every camera
    /// and asks Unity to unload assets that are no longer referenced.
    /// </summary>
    void OnDestroy()
    {
        Debug.LogWarning("SelectServerControl--OnDestroy");
        UIButtonMessage[] btns = gameObject.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage btn in btns)
        {
            if (null != btn)
            {
                btn.target = null;
            }
        }
        btns = null;

        UISprite[] tmpsprs = gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite spr in tmpsprs)
        {
            if (null != spr)
            {
                spr.atlas = null;
                spr.spriteName = null;
            }
        }
        tmpsprs = null;

        UILabel[] tmplabels = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in tmplabels)
        {
            if (null != label)
            {
                label.text = null;
                label.font = null;
            }
        }
        tmplabels = null;

        gcServer();
        gcCamera();

        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// Besides gcServer, this tears down the login main panel found by tag. It runs before the
    /// scene switch in Update and from destroyUI.
    /// </summary>
    public void gc()
    {
        gcServer();

        GameObject tmp = GameObject.FindGameObjectWithTag("loginmain");
        if (null != tmp)
        {

            LoginControlMain ctrl = tmp.GetComponent<LoginControlMain>();
            ctrl.gc();
            GameObject.Destroy(tmp);
            tmp = null;
            ctrl = null;
        }
    }

    void showTips(string mess)
    {
        // Prefixing string.Empty turns a null message into an empty string.
        InitCover.showTipsUI(string.Empty + mess, null);
    }


    private void clickBtnStart()
    {
        string name = User.getUser().name;
        string passwd = User.getUser().password;
        string uid = User.getUser().uid_str;

        showProgressbar();

        string venderLable = SDKHelper.getSDKVenderLable();

        // The selection comes from ClickServerItem. An id that is not in the list shows the
        // select-server tip.
        string sid = ClickServerItem.clickedServerID;
        ServerItem item = ServerInfo.getInstance().getServerByID(sid);
        if (item != null)
        {
            // States follow ServerItem: p means opening soon and r means under maintenance, and
            // both are refused with a tip. Any other state, such as o, goes on to the request.
            if(item.state == "p")
            {
                showTips("该服即将开放,请选择其它服务器");
                return;
            }
            else if(item.state == "r")
            {
                showTips("该服正在维护,请选择其它服务器");
                return;
            }
            sid = "1";
            // Runs as a coroutine with this object as WWWListener, so the outcome arrives in
            // loginSucced or loginFailed.
            StartCoroutine(LoginRegHttpRequest.getInstance().selectorServerRequent(name, name, passwd, uid, sid + string.Empty, venderLable, this));
        }
        else
        {
            showTips("请选择服务器");
        }
    }


    /// <summary>
    /// Returns to the main cover; destroyUI then removes this object immediately.
    /// </summary>
    void clickBtnClose()
    {
        closeProgressbar();
        InitCover.showMainCover();
        destroyUI();
    }

    private void destroyUI()
    {
        gc();
        DestroyImmediate(gameObject);
        Resources.UnloadUnusedAssets();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape closes the screen only while the selection panel is assigned and active.
        if (Input.GetKey(KeyCode.Escape) && null != panelSelectServer && panelSelectServer.activeSelf)
        {
            clickBtnClose();
        }

        if (rflag == 1)
        {
            rflag = -1;
            setAdapter();
        }

        #region 操作回调方法
        // Reached when the server reports no player for the account: InitCover's general selection
        // screen opens and this screen is destroyed.
        if (rflag == F_GOTO_NAME_VAD)
        {
            rflag = -1;

            closeProgressbar();

            InitCover.showSelectGeneral();
            destroyUI();
        }

        // Requests building data. cmdBuildingCallBack then sets isGotoSceneMain on success, or
        // sets F_UPDATE_FAILED with a reason.
        if (rflag == F_LOAD_BUILD)
        {
            rflag = -1;
            initBuildingInfo();
        }

        // Shows the server's reason when one came back; otherwise it shows a generic update-failed
        // text.
        if (rflag == F_UPDATE_FAILED)
        {
            rflag = -1;
            if (null != reason && reason.Length > 0)
            {
                showTips(reason + string.Empty);
            }
            else
            {
                showTips("玩家信息更新失败");
            }
        }
        #endregion


        // The flag is cleared before the coroutine starts, so the load begins only once.
        // CtrlLoading.stateToLoading is set to 1 before loading.
        if (isGotoSceneMain)
        {
            isGotoSceneMain = false;
            gc();
            CtrlLoading.stateToLoading = 1;
            StartCoroutine(loadLoadingScene());
        }

        // Once the asynchronous load reports done, this screen is destroyed. asynOper stays null
        // until loadLoadingScene or loadMainScene assigns it.
        if (asynOper != null && asynOper.isDone)
        {
            destroyUI();
        }
    }

    private void showProgressbar()
    {
        // Loads the rotating-bar prefab from Resources and parents it under InitCover.mParent.
        // Local position and scale are reset after parenting, so the bar sits at the parent's
        // origin at unit scale.
        GameObject prefab = Resources.Load("login/Panel_RotateBar") as GameObject;

        objProgressbar = Instantiate(prefab) as GameObject;
        objProgressbar.SetActive(true);
        objProgressbar.transform.parent = InitCover.mParent.transform;
        objProgressbar.transform.localPosition = new Vector3(0, 0, 0);
        objProgressbar.transform.localScale = new Vector3(1, 1, 1);

        prefab = null;
    }

    private void closeProgressbar()
    {
        // Runs the bar's own gc before DestroyImmediate and nulls the field, so a second call does
        // nothing.
        if (null != objProgressbar)
        {
            objProgressbar.GetComponent<RotateProgress>().gc();
            DestroyImmediate(objProgressbar);
            objProgressbar = null;
        }
    }

    private void connectSocket(string ip, int port)
    {
        // Removing before adding keeps at most one subscription, however often connectSocket runs.
        NIOSocket.getInstance().handler -= new NIOSocket.SocketReadyHandler(socketReadyHandler);
        NIOSocket.getInstance().handler += new NIOSocket.SocketReadyHandler(socketReadyHandler);
        NIOSocket.getInstance().connectServer(ip, port, null);
    }

    private void cmdCallBack(int h, int r, object obj)
    {
        // Unsubscribes on the first reply, so only one player-data response is handled per
        // initUserInfo call.
        DParserUser.getInstance().handler -= new DParserUser.DParserHandler(cmdCallBack);
        Debug.Log("\t选服时\tcmdCallBack  h:" + h + "  r:" + r);

        // Trace for r=0: with no player data, the name screen opens. With playerid 12, the
        // daily-reward init is sent and isGotoSceneMain is set. With playerid 0, a tip is shown
        // and the socket is closed. For r=1, the name screen opens as well.
        if (h == 11102 && r == 0)
        {
            PlayerGameData data = PlayerGameData.getInstance();
            if (data == null || data.m == null || data.m.player == null)
            {
                Debug.LogWarning("    无玩家数据  ");
                rflag = F_GOTO_NAME_VAD;
            }
            else if (data != null && data.m != null && data.m.player != null)
            {
                if (data.m.player.playerid > 0)
                {
                    Debug.LogWarning("    正常进入游戏  load 12200");

                    CMDMainCity.cmdDailyRewardInit();
                    isGotoSceneMain = true;
                }
                else
                {
                    Debug.LogWarning("    playerid NULL   ");
                    showPlayerIDNullTips();
                }
            }
        }

        if (h == 11102 && r == 1)
        {
            Debug.LogWarning("    无玩家数据1111  ");
            rflag = F_GOTO_NAME_VAD;
        }
    }


    private void cmdBuildingCallBack(int h, int r, object obj)
    {
        DParserBuilding.getInstance().handler -= new DParserBuilding.DParserHandler(cmdBuildingCallBack);

        // A building reply with r=0 leads to the scene switch, and r=1 stores obj as the failure
        // reason. Any other combination changes nothing.
        if (h == F_LOAD_BUILD && r == 0)
        {
            isGotoSceneMain = true;
        }
        else if (r == 1)
        {
            rflag = F_UPDATE_FAILED;
            reason = (string)obj;
        }
    }

    private void initUserInfo()
    {
        DParserUser.getInstance().handler += new DParserUser.DParserHandler(cmdCallBack);
        CMDMainCity.cmd11102();
    }

    private void initBuildingInfo()
    {
        DParserBuilding.getInstance().handler += new DParserBuilding.DParserHandler(cmdBuildingCallBack);
        CMDMainCity.cmdUpdate12200();
    }

    private void socketReadyHandler()
    {
        Debug.Log("   socketReadyHandler");
        // The handler is removed before player data is requested, so a later ready event does not
        // send another request.
        NIOSocket.getInstance().handler -= new NIOSocket.SocketReadyHandler(socketReadyHandler);

        //请求角色数据
        initUserInfo();
    }


    void toMainHandler()
    {
    }

    AsyncOperation asynOper;
    IEnumerator loadMainScene()
    {
        // Loads the main city scene asynchronously and keeps the operation for Update's completion
        // check.
        asynOper = Application.LoadLevelAsync("s_maincity");
        yield return asynOper;
    }

    IEnumerator loadLoadingScene()
    {
        // Update starts this after isGotoSceneMain is set, and destroys the screen when asynOper
        // reports done.
        asynOper = Application.LoadLevelAsync("s_loading");
        yield return asynOper;

    }

    void showPlayerIDNullTips()
    {
        // This local shadows the reason field, so the stored failure reason is left untouched.
        string reason = "玩家信息同步失败!";

        showTips(reason);

        NIOSocket.getInstance().close();
    }

    /**
 *   联网成功回调函数
 *   flag： 区分不同联网成功的请求 
 */
    public void loginSucced(int flag)
    {
        UnityEngine.Debug.Log("     选服    flag=" + flag);
        // Only flag 16 is handled; any other flag just logs.
        switch (flag)
        {
            case 16:

                UnityEngine.Debug.Log("*********************************************选服 OK ");
                if(User.getUser() != null)
                {
                    string tmpplayerid = User.getUser().PlayerId;
                    if (tmpplayerid != null && tmpplayerid.Length > 0)
                    {
                        string ip = User.getUser().ip;
                        // int.Parse throws a FormatException if the stored port is not numeric. An
                        // empty or null PlayerId instead closes the bar and shows the tip.
                        int port = int.Parse(User.getUser().port);
                        connectSocket(ip, port);
                    }
                    else
                    {
                        closeProgressbar();
                        showPlayerIDNullTips();
                    }
                }
                else
                {
                    UnityEngine.Debug.Log("   panelSelectServer---User.getUser  NULL ");
                }
                break;
        }
    }

    /**
     * 联网失败回调函数
     * 
     * flag： 区分不同联网成功的请求
     * code:  自定义的失败的错误编号
     * reason：错误描述 
     */
    public void loginFailed(int flag, int code, string reason)
    {
        UnityEngine.Debug.Log("flag=" + flag + "       " + code + "      选服loginFailed      resson:" + reason);
        switch (flag)
        {
            case 16:
                UnityEngine.Debug.LogWarning("*********************************************选服loginFailed");
                // Clears any pending scene switch and shows the failure reason in panelTip, if
                // that panel is still assigned.
                isGotoSceneMain = false;
                closeProgressbar();
                if (null != panelTip)
                {
                    UICommonTip tip = panelTip.GetComponent<UICommonTip>();
                    tip.setTipUIVisble(string.Empty, reason, null);
                }
                break;
        }
    }

    private void clearItems()
    {
        // Each list item is found through a child sprite named background, and that sprite's
        // parent is destroyed. Destroy takes effect at the end of the frame, so items built right
        // afterwards coexist with the old ones until then.
        if (null != objServerContainer)
        {
            UISprite[] tmpsprites = objServerContainer.GetComponentsInChildren<UISprite>();
            foreach (UISprite tmpsp in tmpsprites)
            {
                if (null != tmpsp && tmpsp.gameObject.name == "background")
                {
                    Destroy(tmpsp.gameObject.transform.parent.gameObject);
                }
            }
        }

    }

    private void setAdapter()
    {
        clearItems();

        ServerInfo list = ServerInfo.getInstance();
        if (list != null)
        {
            if (null != objServerContainer)
            {
                // offsetx is 0 and offsety is -16, with mrow = i % 2 and mcol = i / 2. So every
                // item gets x 0, and y drops by 16 per pair: i=0 and 1 at -7, i=2 and 3 at -23,
                // i=4 at -39.
                float startx = 0;
                float starty = -7;

                float endx = 0;
                float endy = starty - 16;

                float offsetx = endx - startx;
                float offsety = endy - starty;

                int lenth = list.serverInfo.Count;
                for (int i = 0; i < lenth; i++)
                {
                    ServerItem item = list.serverInfo[i];
                    if (item != null)
                    {
                        GameObject go = Instantiate(objServerItem) as GameObject;
                        go.SetActive(true);
                        go.transform.parent = objServerContainer.transform;
                        // The name is TAG_ITEM plus the sid, so sid 3 gives ssitem3.
                        go.name = TAG_ITEM + item.sid;

                        int mrow = i % 2;
                        int mcol = i / 2;

                        go.transform.localScale = new Vector3(1, 1, 1);
                        go.transform.localPosition = new Vector3(startx + mrow * offsetx, starty + mcol * offsety, 0);


                        // While the selection still holds "1", the first listed server's sid
                        // becomes the selected one.
                        if (i == 0 && ClickServerItem.clickedServerID == "1")
                        {
                            ClickServerItem.clickedServerID = item.sid;
                        }
                        setItem(go, item);
                    }
                }
            }
        }
    }

    private void setItem(GameObject obj, ServerItem item)
    {
        if (null != obj && item != null)
        {
            // Only the first label named LabelServerName receives text, and only the first sprite
            // named serverflag gets a new sprite name: s plus the state, so state o gives so.
            UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
            foreach (UILabel label in labels)
            {
                if (label.gameObject.name == "LabelServerName")
                {
                    string mname = item.serverName;
                    mname = "一服:古罗传奇";
                    label.text = mname;
                    break;
                }
            }


            UISprite[] sprites = obj.GetComponentsInChildren<UISprite>();
            foreach (UISprite sprite in sprites)
            {
                if (sprite.gameObject.name == "serverflag")
                {
                    sprite.spriteName = "s" + item.state;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs gc on the name panel and the rotate bar if they are assigned, strips the same
    /// components as OnDestroy, then drops every panel reference. Later calls therefore skip the
    /// guarded gc calls.
    /// </summary>
    public void gcServer()
    {
        if (null != panelVadName)
        {
            CtrlVadName ctrl = panelVadName.GetComponent<CtrlVadName>();
            ctrl.gc();
        }
        UIButtonMessage[] btns = gameObject.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage btn in btns)
        {
            if (null != btn)
            {
                btn.target = null;
            }
        }
        btns = null;

        UISprite[] tmpsprs = gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite spr in tmpsprs)
        {
            if (null != spr)
            {
                spr.atlas = null;
                spr.spriteName = null;
            }
        }
        tmpsprs = null;

        UILabel[] tmplabels = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in tmplabels)
        {
            if (null != label)
            {
                label.text = null;
                label.font = null;
            }
        }
        tmplabels = null;

        objServerItem = null;
        if (null != panelRotateProgressbar)
        {
            RotateProgress tmpctrl = panelRotateProgressbar.GetComponent<RotateProgress>();
            tmpctrl.gc();
        }
        panelLoading = null;
        panelLoginMain = null;
        panelTip = null;
        panelLoginUI = null;
        panelVadName = null;

        panelSelectServer = null;
        objServerContainer = null;
        objServerItem = null;
        panelRotateProgressbar = null;
        panelLoginMain = null;
    }


    private void gcCamera()
    {
        // Clears clips on audio sources under every camera in the scene, not just those under this
        // screen.
        Camera[] cams = Camera.allCameras;
        foreach (Camera cam in cams)
        {
            if (null != cam)
            {
                AudioSource[] asrs = cam.GetComponentsInChildren<AudioSource>();
                foreach (AudioSource asr in asrs)
                {
                    if (null != asr)
                    {
                        asr.clip = null;
                    }
                }
            }
        }
    }

}


public class ServerInfo
{
    public string s;        //sid列表,用逗号隔开
    public string ss;       //状态，o：开服    p:即将开服     r:维护中
    public string hs;       //最近登录的区服
    public string desc_zh;  //描述。4个区服，以逗号分隔

    public List<ServerItem> mServerHistory;
    public List<ServerItem> serverInfo;

    private static ServerInfo instance;
    private ServerInfo()
    { }
    /// <summary>
    /// Lazily creates the one shared instance; the private constructor prevents any other from
    /// being made.
    /// </summary>
    public static ServerInfo getInstance()
    {
        if (instance != null)
        {
            return instance;
        }
        instance = new ServerInfo();
        return instance;
    }

    /// <summary>
    /// Linear search by string equality. It returns the first match, or null when the list is unset
    /// or nothing matches.
    /// </summary>
    public ServerItem getServerByID(string id)
    {
        if (serverInfo != null)
        {
            foreach (ServerItem item in serverInfo)
            {
                if (item != null)
                {
                    if (item.sid == id)
                    {
                        return item;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns false when s, ss or desc_zh is null or holds the literal text null; hs is not
    /// checked.
    /// </summary>
    public bool isDataValid()
    {
        if (s == null || ss == null || desc_zh == null)
        {
            return false;
        }

        if ((s != null && "null" == s) ||
            (s != null && "null" == ss) ||
            (desc_zh != null && "null" == desc_zh))
        {
            return false;
        }
        return true;
    }

    public void setData(string s, string ss, string desc_zh)
    {
        this.s = s;
        this.ss = ss;
        this.desc_zh = desc_zh;
    }


    /// <summary>
    /// Invalid data leaves serverInfo as it was, so an older list or null stays. Otherwise entries
    /// line up by index: s 1,2,3 with ss o,r and desc_zh A,B gives server 3 a null state and a null
    /// name.
    /// </summary>
    public void transferData()
    {
        if (isDataValid())
        {
            serverInfo = new List<ServerItem>();
            string[] arrSid = s.Split(',');
            string[] states = ss.Split(',');
            string[] names = desc_zh.Split(',');
            if (arrSid != null)
            {
                for (int i = 0; i < arrSid.Length; i++)
                {
                    ServerItem item = new ServerItem();

                    string tmpsid = arrSid[i];
                    item.sid = tmpsid;

                    if (states != null && i < states.Length)
                    {
                        item.state = states[i];
                    }

                    if (names != null && i < names.Length)
                    {
                        item.serverName = names[i];
                    }

                    serverInfo.Add(item);
                }
            }
        }

        // Logs whatever list is present, including one kept from an earlier call.
        if (serverInfo != null)
        {
            UnityEngine.Debug.Log("服务器列表：  " + serverInfo.Count);
            foreach (ServerItem item in serverInfo)
            {
                UnityEngine.Debug.Log("\t\t" + item.tolog() + " \n");
            }
        }
    }
}


public class ServerItem
{
    public string sid;
    public string state;    //o：开服   p:即将开服    r:维护中
    public string serverName;

    public ServerItem()
    {
    }
    /// <summary>
    /// Formats sid, state and name for the debug log; null fields appear as empty text.
    /// </summary>
    public string tolog()
    {
        string result = "  服务器ID:  " + sid + "   状态：  " + state + "  name:" + serverName;
        return result;
    }
}
