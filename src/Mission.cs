/*
 * Switches the task window between its tabs. Each tab method sets the static itemid, marks its tab
 * button, shows only that tab's panel and list, and sends the tab's list request with cmdCallBack
 * subscribed once. cmdCallBack accepts only the reply whose head code matches the open tab and
 * stores its result in the static rfalg. Update turns a success into showUI, which hands the
 * cached data to the tab's controller, and a failure into a tip. Start opens tab 0, and destroying
 * the window asks for fresh player info.
 */
using UnityEngine;

public class Mission : MonoBehaviour {

    public GameObject parent;

    public GameObject TianShuPrefabs;
    public GameObject ZaJinDanPrefabs;
    public GameObject ZhuXianPrefabs;
    public GameObject MeiRiPrefabs;

    public GameObject ZhuXian_List;
    public GameObject TianShu_List;
    public GameObject MeiRi_List;
    /// <summary>
    /// The open tab: 0 for main tasks, 1 for daily tasks, 3 for egg smashing. cmdCallBack and
    /// Update read it; load's parameter of the same name only chooses which tab method runs.
    /// </summary>
    public static int itemid;
    // The reply head of each tab's list request, by tab (tab 2 sends none).
    private static readonly int[] F_TAB_INIT = { 44202, 44301, 0, 90101 };

    /// <summary>
    /// -1 when idle, otherwise the r of the accepted reply; Update acts on 0 and 1.
    /// </summary>
    private static int rfalg = -1;
    private static string reason = string.Empty;
    /// <summary>
    /// 显示全局提示
    /// </summary>
    /// <param name="msg"></param>
    private void showTips(string msg)
    {
        if (null != MainCityControl.objCommonTips)
        {
            UICommonTip ctrl = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
            if (null != ctrl)
            {
                ctrl.setTipUIVisble(string.Empty, msg + string.Empty, null);
            }
        }
    }
	// Use this for initialization
	void Start () 
    {
        adapterLcd();
        // Opens the main-task tab at start.
        load(0);
	}

    /// <summary>
    /// 分辨率适配，目前主cs为开发机的分辨率，其他分辨率做特殊适配修改，尽量保证显示控件一致。
    /// </summary>
    private void adapterLcd()
    {
        float screen0_width = Screen.width / 800.0f;
        float screen_width = (float)Screen.width / (float)Screen.height;
        screen_width = float.Parse(screen_width.ToString("0.00"));
        if (screen_width == 1.6f)//16:10 1.6
        {


        }
        else if (screen_width == 1.5f)//3:2 1.5
        {


        }
        else if (screen_width == 1.33f)
        {

        }
    }

    private void OnDestroy()
    {
        // Sends a player-info request whenever the window is destroyed, so values changed by tasks
        // are reloaded.
        MainCityControl.updatePlayBaseInfoByCMD();
        Debug.Log("Mission.OnDestroy");
    }

    /// <summary>
    /// 4种任务/任务类型：天书/砸金蛋/主线/每日
    /// </summary>
    /// <param name="itemid"></param>
    public void load(int itemid)
    {
        
        // Any other id, 2 included, does nothing; TianShuOnClicked is not reached from here.
        switch (itemid)
        {
            case 0:
                ZhuXianOnClicked();
                break;
            case 1:
                MeiRiOnClicked();
                break;
            case 3:
                ZaJinDanOnClicked();
                break;
        }
        
    }


    // Update is called once per frame
    void Update()
    {
        if (rfalg == 0)
        {
            rfalg = -1;
            showUI(itemid);
        }
        else if (rfalg == 1)
        {

            rfalg = -1;
            showTips(string.Empty + reason);
        }

    }

    private void cmdCallBack(int h, int r, object obj)
    {
        // Only the reply to the open tab's own request is taken; one to a tab left before it came
        // leaves the handler waiting.
        if (itemid >= 0 && itemid < F_TAB_INIT.Length && h != F_TAB_INIT[itemid])
        {
            return;
        }
        // Unsubscribing only after a match keeps the handler waiting through replies with other
        // head codes.
        DParserTask.getInstance().handler -= cmdCallBack;
        Debug.Log("    cmdCallBack   "+h+"   r:"+r);
        // Update reads this on a later frame; r == 1 also brings a failure message in obj.
        rfalg = r;
        if (r == 1)
        {
            reason = (string)obj;
        }
    }

    /// <summary>
    /// Feeds the shown tab's controller from its cached reply. Main tasks and daily tasks fill
    /// details and then the list; eggs call setData only, and tab 2 has no handling.
    /// </summary>
    private void showUI(int itemid)
    {

        switch (itemid)
        {
            case 0:
                if (null != ZhuXianPrefabs)
                {
                    CtrlZhuXian ctrl = ZhuXianPrefabs.GetComponent<CtrlZhuXian>();
                    ctrl.setData();
                    ctrl.setListAdapter();

                    // While the guide runs, before guide step 10, with GuideDat.guideStep at 1 and
                    // GuideDat.guideCount below 27, the guide jumps ahead to its reward step.
                    if (GameSetting.ISRUN_GUIDE && PlayerGameData.getInstance().getGuideStep() < 10)
                    {
                        if (GuideDat.guideStep == 1 && GuideDat.guideCount < 27)
                        {
                            CtrlGuideMainCity.jumpToGetRewardStep();
                        }
                    }
                }
                break;
            case 1:
                if (null != MeiRiPrefabs)
                {
                    CtrlMeiRi ctrl = MeiRiPrefabs.GetComponent<CtrlMeiRi>();
                    ctrl.setData();
                    ctrl.setListAdapter();
                }
                break;
            case 2:
                break;
            case 3:
                if (null != ZaJinDanPrefabs)
                {
                    CtrlEgg ctrl = ZaJinDanPrefabs.GetComponent<CtrlEgg>();
                    ctrl.setData();
                }
                break;

        }
    }

    /// <summary>
    /// 切换：主线任务
    /// </summary>
    private void ZhuXianOnClicked()
    {

        itemid = 0;
        GameObject.Find("Button_1").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
        GameObject.Find("Button_2").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
        GameObject.Find("Button_4").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";

        ZhuXianPrefabs.SetActive(true);
        ZaJinDanPrefabs.SetActive(false);
        TianShuPrefabs.SetActive(false);
        MeiRiPrefabs.SetActive(false);

        ZhuXian_List.SetActive(true);
        TianShu_List.SetActive(false);
        MeiRi_List.SetActive(false);

        // Clearing both selections makes CtrlZhuXian.setData pick the first listed task once the
        // list arrives.
        CtrlZhuXian.clickedTaskid = -1;
        CtrlMeiRi.clickedTaskid = -1;

        // Removing before adding keeps a single subscription across repeated clicks on the tab.
        DParserTask.getInstance().handler -= cmdCallBack;
        DParserTask.getInstance().handler += cmdCallBack;
        CMDTask.cmdMainTaskInit();
    }

    /// <summary>
    /// 切换：每日任务
    /// </summary>
    private void MeiRiOnClicked()
    {
        itemid = 1;
        GameObject.Find("Button_1").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
        GameObject.Find("Button_2").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
        GameObject.Find("Button_4").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";

        ZhuXianPrefabs.SetActive(false);
        ZaJinDanPrefabs.SetActive(false);
        TianShuPrefabs.SetActive(false);
        MeiRiPrefabs.SetActive(true);

        ZhuXian_List.SetActive(false);
        TianShu_List.SetActive(false);
        MeiRi_List.SetActive(true);

        CtrlZhuXian.clickedTaskid = -1;
        CtrlMeiRi.clickedTaskid = -1;

        DParserTask.getInstance().handler -= cmdCallBack;
        DParserTask.getInstance().handler += cmdCallBack;
        CMDTask.cmdDailyTaskInit();
    }


    /// <summary>
    /// 切换：砸金蛋
    /// </summary>
    private void ZaJinDanOnClicked()
    {

        // The egg tab hides every list panel; only the egg prefab is shown.
        itemid = 3;
        GameObject.Find("Button_1").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
        GameObject.Find("Button_2").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
        GameObject.Find("Button_4").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";

        ZhuXianPrefabs.SetActive(false);
        ZaJinDanPrefabs.SetActive(true);
        TianShuPrefabs.SetActive(false);
        MeiRiPrefabs.SetActive(false);

        ZhuXian_List.SetActive(false);
        TianShu_List.SetActive(false);
        MeiRi_List.SetActive(false);

        DParserTask.getInstance().handler -= cmdCallBack;
        DParserTask.getInstance().handler += cmdCallBack;
        CMDTask.cmdEggsInnit();
    }

    /// <summary>
    /// 切换：天书任务
    /// </summary>
    private void TianShuOnClicked()
    {
        // Shows the TianShu panel and list without changing itemid or sending any request, and
        // leaves all three tab buttons unfocused.
        GameObject.Find("Button_1").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
        GameObject.Find("Button_2").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
        GameObject.Find("Button_4").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";

        ZhuXianPrefabs.SetActive(false);
        ZaJinDanPrefabs.SetActive(false);
        TianShuPrefabs.SetActive(true);
        MeiRiPrefabs.SetActive(false);
        ZhuXian_List.SetActive(false);
        TianShu_List.SetActive(true);
        MeiRi_List.SetActive(false);
    }
}
