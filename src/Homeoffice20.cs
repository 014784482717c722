/*
 * A six-tab panel in which each tab highlights its button, activates its child object and sends a
 * request for that tab's data. A reply comes back through a parser handler that the tab subscribed
 * to. That handler records only the result code and any error text in static fields, and Update
 * polls those fields to fill the tab or show an error tip. For example, opening tab 2 sends head
 * 14103, which matches F_TAB_INIT[2], so the reply is taken and ShuChengCtrl.setData runs on the
 * next Update.
 */
using System;
using UnityEngine;

public class Homeoffice20 : MonoBehaviour
{
    public GameObject parent;
    public GameObject obj1;
    public GameObject obj2;
    public GameObject obj3;
    public GameObject obj4;
    public GameObject obj5;
    public GameObject obj6;
    public GameObject objCommonTips;

    /// <summary>
    /// The index of the open tab, from 0 to 5. It is set by each tab method and read by the
    /// callbacks and by Update.
    /// </summary>
    public static int itemid;
    // The reply head of each tab's request, by tab.
    private static readonly int[] F_TAB_INIT = { 14105, 12400, 14103, 43101, 12300, 13100 };

    /// <summary>
    /// The tab picked at Start; a negative value means tab 1 is loaded.
    /// </summary>
    public int flag = -1;

    /// <summary>
    /// Set to -1 after Update handles a reply. A value of 0 means success to show and 1 means an
    /// error to report; Update acts on no other value.
    /// </summary>
    private static int rfalg = -1;
    /// <summary>
    /// The error text from the last reply whose result code was 1; Update shows it in the common
    /// tip.
    /// </summary>
    private static string reason = string.Empty;

    /// <summary>
    /// Runs when the panel is destroyed, including after the close animation, and refreshes the
    /// main city's player base info.
    /// </summary>
    void OnDestroy()
    {
        MainCityControl.updatePlayBaseInfoByCMD();
        Debug.Log("Homeoffice20.OnDestroy");
    }

    void Start()
    {
        // flag takes the tab the opener asked for (setHomeOffcie sets itemid before Instantiate).
        flag = itemid;
        objCommonTips = MainCityControl.objCommonTips;
        if (flag >= 0)
        {
            itemid = flag;
            load(flag);
        }
        else
        {
            load(1);
        }
    }

    /// <summary>
    /// Maps a tab index to its tab method; an index outside 0 to 5 opens no tab and sends nothing.
    /// </summary>
    public void load(int itemid)
    {
        switch (itemid)
        {
            case 0:
                MyMessageOnClicked();
                break;
            case 1:
                ZhenShouOnClicked();
                break;
            case 2:
                ShuChengOnClicked();
                break;
            case 3:
                ShangDuiOnClicked();
                break;
            case 4:
                ShengGuangOnClicked();
                break;
            case 5:
                FoodOnClicked();
                break;
        }
    }

    /** 我的信息 */
    void MyMessageOnClicked()
    {
        itemid = 0;
        Debug.Log("    APromotionOnClicked   我的信息      ");
        // Buttons are named Button_1 to Button_6, so tab n highlights Button_(n+1); here tab 0
        // highlights Button_1.
        for (int i = 1; i < 7; i++)
        {
            GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = i == 1 ? "subui_btn_tag_f" : "subui_btn_tag_n";
        }
        obj1.SetActive(true);
        obj2.SetActive(false);
        obj3.SetActive(false);
        obj4.SetActive(false);
        obj5.SetActive(false);
        obj6.SetActive(false);
        // Removing the handler before adding it keeps it subscribed only once, even if the tab is
        // opened again before a reply arrives.
        DParserUser.getInstance().handler -= MyMessageCallBack;
        DParserUser.getInstance().handler += MyMessageCallBack;
        CMDHomeOffice.cmdMyMessage();
    }

    /** 镇守 */
    void ZhenShouOnClicked()
    {
        itemid = 1;
        // A failed button lookup is logged here, and the progress bar and request still go ahead.
        try
        {
            for (int i = 1; i < 7; i++)
            {
                GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = i == 2 ? "subui_btn_tag_f" : "subui_btn_tag_n";
            }
            obj2.SetActive(true);
            obj1.SetActive(false);
            obj3.SetActive(false);
            obj4.SetActive(false);
            obj5.SetActive(false);
            obj6.SetActive(false);
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.StackTrace);
        }
        // Unlike the other tab methods here, this one shows the progress bar; showUI or Update
        // closes it once the reply is handled.
        ClickMainBtn.mMainCityControl.showProgressBar();
        DParserUser.getInstance().handler -= MyMessageCallBack;
        DParserUser.getInstance().handler += MyMessageCallBack;
        CMDHomeOffice.cmdZhenZhouInit();
    }

    /** 输诚 */
    void ShuChengOnClicked()
    {
        itemid = 2;
        for (int i = 1; i < 7; i++)
        {
            GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = i == 3 ? "subui_btn_tag_f" : "subui_btn_tag_n";
        }
        obj3.SetActive(true);
        obj2.SetActive(false);
        obj1.SetActive(false);
        obj4.SetActive(false);
        obj5.SetActive(false);
        obj6.SetActive(false);
        DParserUser.getInstance().handler -= MyMessageCallBack;
        DParserUser.getInstance().handler += MyMessageCallBack;
        CMDHomeOffice.cmdShuChengInit();
    }

    /** 赏队 */
    void ShangDuiOnClicked()
    {
        itemid = 3;
        for (int i = 1; i < 7; i++)
        {
            GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = i == 4 ? "subui_btn_tag_f" : "subui_btn_tag_n";
        }
        obj4.SetActive(true);
        obj2.SetActive(false);
        obj3.SetActive(false);
        obj1.SetActive(false);
        obj5.SetActive(false);
        obj6.SetActive(false);
        // This tab's reply comes through DParserSys_UI rather than DParserUser, so it uses
        // sysuiCallBack.
        DParserSys_UI.getInstance().handler -= sysuiCallBack;
        DParserSys_UI.getInstance().handler += sysuiCallBack;
        CMDHomeOffice.cmdShanDuiInit();
    }

    /** 声光 */
    void ShengGuangOnClicked()
    {
        itemid = 4;
        for (int i = 1; i < 7; i++)
        {
            GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = i == 5 ? "subui_btn_tag_f" : "subui_btn_tag_n";
        }
        obj5.SetActive(true);
        obj2.SetActive(false);
        obj3.SetActive(false);
        obj4.SetActive(false);
        obj1.SetActive(false);
        obj6.SetActive(false);
        DParserUser.getInstance().handler -= MyMessageCallBack;
        DParserUser.getInstance().handler += MyMessageCallBack;
        CMDHomeOffice.cmdShengGuangInit();
    }

    /** 官库 */
    void FoodOnClicked()
    {
        itemid = 5;
        for (int i = 1; i < 7; i++)
        {
            GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = i == 6 ? "subui_btn_tag_f" : "subui_btn_tag_n";
        }
        obj6.SetActive(true);
        obj2.SetActive(false);
        obj3.SetActive(false);
        obj4.SetActive(false);
        obj5.SetActive(false);
        obj1.SetActive(false);
        // This tab sends its request through refreshLianCao, which is public so the food data can
        // be requested again while the tab stays open.
        refreshLianCao();
    }

    public void refreshLianCao()
    {
        // The handler is attached before the send, so it is already in place when the reply is
        // handled.
        DParserUser.getInstance().handler -= MyMessageCallBack;
        DParserUser.getInstance().handler += MyMessageCallBack;
        CMDHomeOffice.cmdFoodInit();
    }

    /// <summary>
    /// The callbacks only record the result, and the UI work happens here on a later frame; rfalg
    /// is reset first so each reply is handled once.
    /// </summary>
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
            ClickMainBtn.mMainCityControl.closeProgressBar();
            // The tip's title is empty and its text is the reason saved by the callback.
            UICommonTip tip = objCommonTips.GetComponent<UICommonTip>();
            if (null != tip)
                tip.setTipUIVisble("", reason + "", null);
        }
    }

    /// <summary>
    /// Fills the given tab from the reply by calling setData on that tab's control component; a
    /// missing object or component is skipped.
    /// </summary>
    private void showUI(int itemid)
    {
        Debug.Log("  内政  " + itemid);
        // The progress bar is closed here on success, and in Update on an error.
        ClickMainBtn.mMainCityControl.closeProgressBar();
        switch (itemid)
        {
            case 0:
                if (null != obj1)
                {
                    Myinformation info = obj1.GetComponent<Myinformation>();
                    if (null != info)
                        info.setData();
                }
                break;
            case 1:
                if (null != obj2)
                {
                    ZhenShouCtrl zhenShou = obj2.GetComponent<ZhenShouCtrl>();
                    if (null != zhenShou)
                        zhenShou.setData();
                }
                break;
            case 2:
                if (null != obj3)
                {
                    ShuChengCtrl shuCheng = obj3.GetComponent<ShuChengCtrl>();
                    if (null != shuCheng)
                        shuCheng.setData();
                }
                break;
            case 3:
                if (null != obj4)
                {
                    ShanDuiCtrl shanDui = obj4.GetComponent<ShanDuiCtrl>();
                    if (null != shanDui)
                        shanDui.setData();
                }
                break;
            case 4:
                if (null != obj5)
                {
                    ShengGuanCtrl shengGuan = obj5.GetComponent<ShengGuanCtrl>();
                    if (null != shengGuan)
                        shengGuan.setData();
                }
                break;
            case 5:
                if (null != obj6)
                {
                    LianCaoCtrl lianCao = obj6.GetComponent<LianCaoCtrl>();
                    if (null != lianCao)
                        lianCao.setData();
                }
                break;
        }
    }

    private void MyMessageCallBack(int h, int r, object obj)
    {
        // Only the reply to the open tab's own request is taken; one to a tab left before it came
        // leaves the handler waiting. Then it detaches, so one request gets exactly one handled
        // reply.
        if (itemid >= 0 && itemid < F_TAB_INIT.Length && h != F_TAB_INIT[itemid])
            return;
        DParserUser.getInstance().handler -= MyMessageCallBack;
        Debug.Log("  内政 MyMessageCallBack  " + itemid + "   h:" + h + "   r:" + r);
        // r is stored as is, and Update acts on it only when it is 0 or 1.
        rfalg = r;
        if (r == 1)
            reason = (string)obj;
    }

    /// <summary>
    /// Works the same way as MyMessageCallBack, but for replies from DParserSys_UI, which is used
    /// only by tab 3.
    /// </summary>
    private void sysuiCallBack(int h, int r, object obj)
    {
        if (itemid >= 0 && itemid < F_TAB_INIT.Length && h != F_TAB_INIT[itemid])
            return;
        DParserSys_UI.getInstance().handler -= sysuiCallBack;
        Debug.Log("  内政 sysuiCallBack  " + itemid + "   h:" + h + "   r:" + r);
        rfalg = r;
        if (r == 1)
            reason = (string)obj;
    }

    /// <summary>
    /// Moves tab buttons in depth by player level and nation. At level 15, Button_3, Button_4 and
    /// Button_6 all go to z 999999. At level 25 with a nonzero nation, Button_3 goes to z 0 and the
    /// other two stay at z 999999.
    /// </summary>
    private void updateTitle()
    {
        int level = PlayerGameData.getInstance().getPlayerLevel();
        UIButton[] buttons = gameObject.GetComponentsInChildren<UIButton>();
        foreach (UIButton button in buttons)
        {
            Transform buttonTransform = button.gameObject.transform;
            Vector3 pos = buttonTransform.localPosition;
            switch (button.gameObject.name)
            {
                case "Button_3":
                    // Button_3 gets z 0 only when the level is above 20 and the nation is not 0.
                    if (level <= 20 || PlayerGameData.getInstance().m.player.nation == 0)
                        buttonTransform.localPosition = new Vector3(pos.x, pos.y, 999999f);
                    else
                        buttonTransform.localPosition = new Vector3(pos.x, pos.y, 0f);
                    break;
                case "Button_4":
                case "Button_6":
                    // Button_4 and Button_6 get z 0 only below level 9, which is the reverse of
                    // the Button_3 rule.
                    if (level < 9)
                        buttonTransform.localPosition = new Vector3(pos.x, pos.y, 0f);
                    else
                        buttonTransform.localPosition = new Vector3(pos.x, pos.y, 999999f);
                    break;
            }
        }
    }

    /// <summary>
    /// Passes cleanup to the tab-1 controller; the component itself is not checked for null.
    /// </summary>
    private void gc()
    {
        if (null != obj2)
        {
            ZhenShouCtrl zhenShou = obj2.GetComponent<ZhenShouCtrl>();
            zhenShou.gc();
        }
    }

    void btnClose()
    {
        // Shrinks the panel over 0.2 seconds, and NGUI calls animFinished on this object by name
        // when the tween ends.
        TweenScale tween = TweenScale.Begin(gameObject, 0.2f, new Vector3(0.05f, 0.05f, 0.2f));
        tween.from = new Vector3(1f, 1f, 1f);
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "animFinished";
    }

    void animFinished()
    {
        Debug.Log("HomeOffice20.cs    TweenScale .callWhenFinished");
        gc();
        // Destroy takes effect at the end of the frame, so the seg lookup below still runs; the
        // destroy also triggers OnDestroy's refresh.
        Destroy(gameObject);
        if (null != MainCityControl.objectSEG)
        {
            MainCityControl.objectSEG.SetActive(false);
        }
        else
        {
            // If MainCityControl has no seg reference, the object tagged seg is looked up instead.
            GameObject seg = GameObject.FindGameObjectWithTag("seg");
            if (null != seg)
                seg.SetActive(false);
        }
    }
}
