/*
 * Drives a three-tab rank window: tab 0 shows WeiWang, tab 1 JunTuan1 and tab 2 DengJi. Each tab
 * handler records the tab in the static itemid, swaps button sprites and active panels, and resets
 * that list's page and rows. It then subscribes cmdCallBack to DparserRank and sends the matching
 * CMDRankList request. The callback only stores the result in static fields, and Update then fills
 * the current tab through its setData or shows an error tip. The enter, chat and mail actions look
 * up the row whose paiMing or top equals the stored clicked item ID, act on it and destroy the
 * window.
 */
using UnityEngine;

public class PaiMing : MonoBehaviour
{

    public GameObject parent;
    
    public GameObject WeiWangPrefabs;
    public GameObject JunTuanPrefabs;
    public GameObject DengJiPrefabs;
   
    public GameObject WeiWang_List;
    public GameObject JunTuan_List;
    public GameObject DengJi_List;


    /// <summary>
    /// Current tab, 0, 1 or 2. It is static and read by showUI and the doEnter, doChat and doMail
    /// switches. Inside load, the parameter of the same name hides it.
    /// </summary>
    public static int itemid;

    /// <summary>
    /// Set by doMail to the chosen row's playerName or armyleader just before setMail(1, 4) is
    /// called. Nothing in this class reads it back.
    /// </summary>
    public static string playernameToMeil;

    /// <summary>
    /// Static handoff from cmdCallBack to Update. -1 means nothing is pending, 0 means the list
    /// data is ready, and 1 means a failure whose text is in reason. Update reacts only to 0 and 1.
    /// </summary>
    private static int rfalg = -1;
    private static string reason = string.Empty;


    void Start()
    {
        // The window opens on tab 2, so the first request sent is the level list from
        // CMDRankList.cmdLevelInit.
        load(2);
        adapterLcd();
    }

    private void adapterLcd()
    {
        float W = Screen.width / 800f;
        float k2 = ((float)Screen.width) / ((float)Screen.height);
        // The width-to-height ratio is rounded to two decimals through text so it can equal the
        // literals below. 960x640 gives 1.50 and takes the 1.5 branch, and 1024x768 gives 1.33.
        // 800x480 gives 1.67, which matches no branch and leaves the transform unchanged.
        k2 = float.Parse(k2.ToString("0.00"));

        if (k2 == 1.6f)
        {

        }
        else if (k2 == 1.5f)
        {
            this.transform.localScale = new Vector3(9f, 5f, 1f);
            this.transform.localPosition = new Vector3(0, -40f, 0);
        }
        else if (k2 == 1.33f)
        {

        }

    }

    void showTips(string msg)
    {
        if (null != MainCityControl.objCommonTips)
        {
            UICommonTip comtrolTips = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
            if (null != comtrolTips)
            {
                comtrolTips.setTipUIVisble(string.Empty, msg + string.Empty, null);
            }
            else
            {
            }
        }
    }

    public void load(int itemid)
    {
        switch (itemid)
        {
            case 0: WeiWangOnClicked(); break;
            case 1: JunTuanOnClicked(); break;
            case 2: DengJiOnClicked(); break;
            default: break;
        }
    }

    void Update()
    {
        // Each check resets rfalg before acting, so a stored result is handled once, on the first
        // frame after it arrives.
        if (rfalg == 0)
        {
            rfalg = -1;
            showUI(itemid);
        }
        if (rfalg == 1)
        {
            rfalg = -1;
            showTips(string.Empty + reason);
        }


    }

    private void cmdCallBack(int h, int r, object obj)
    {
        // The handler removes itself before anything else, so each subscription made by a tab
        // click handles one reply.
        DparserRank.getInstance().handler -= cmdCallBack;
        Debug.Log("    cmdCallBack   " + h + "   r:" + r);

        // Only r is kept; h is just logged. The reply is therefore applied to whichever tab itemid
        // names when Update runs.
        rfalg = r;

        if (r == 1)
        {
            reason = (string)obj;
        }

    }

    private void showUI(int itemid)
    {
        switch (itemid)
        {
            case 0: if (null != WeiWangPrefabs)
                {
                    WeiWang mWeiWang = WeiWangPrefabs.GetComponent<WeiWang>();
                    mWeiWang.setData();
                }
                break;

            case 1:
                if (null != JunTuanPrefabs)
                {
                    JunTuan1 mJunTuan = JunTuanPrefabs.GetComponent<JunTuan1>();
                    mJunTuan.setData();
                }
                break;

            case 2:
                if (null != DengJiPrefabs)
                {
                    DengJi mDengJi = DengJiPrefabs.GetComponent<DengJi>();
                    mDengJi.setData();
                }
                break;


            default: break;
        }
    }



    void WeiWangOnClicked()
    {
        itemid = 0;
        // The tab buttons are found by name in the whole scene on every click. The selected button
        // gets the _f sprite and the other two get the _n sprite.
        GameObject.Find("Button_1").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
        GameObject.Find("Button_2").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
        GameObject.Find("Button_3").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";

        WeiWangPrefabs.SetActive(true);
        JunTuanPrefabs.SetActive(false);
        DengJiPrefabs.SetActive(false);
        WeiWang_List.SetActive(true);
        JunTuan_List.SetActive(false);
        DengJi_List.SetActive(false);

        // Resetting the static page makes the list restart from page 0. Clearing RankWeiWangInfo
        // and the row objects removes rows from an earlier view before the new request is sent.
        WeiWang.page = 0;

        if (RankWeiWangInfo.getInstance() != null)
        {
            RankWeiWangInfo.getInstance().clear();
        }

        WeiWang mWeiWang = WeiWangPrefabs.GetComponent<WeiWang>();
        mWeiWang.clearListItems();

        // Subscribing before the request is sent means a reply that arrives right after send still
        // finds the handler.
        DparserRank.getInstance().handler += cmdCallBack;

        CMDRankList.cmdWeiWangInit();

        float k2 = ((float)Screen.width) / ((float)Screen.height);
        k2 = float.Parse(k2.ToString("0.00"));
        // A 1.5 ratio gives the list the smaller clip area, 580 by 230 centred at y -84, and moves
        // it to (8, 25). Any other ratio uses 650 by 300 centred at y -135. The rounding matches
        // adapterLcd, so 960x640 takes the first branch.
        if (k2 == 1.5f)
        {
            WeiWang_List.GetComponent<UIPanel>().clipRange = new Vector4(0, -84f, 580f, 230f);
            WeiWang_List.transform.localPosition = new Vector3(8f, 25f, 0f);
        }
        else
        {
            WeiWang_List.GetComponent<UIPanel>().clipRange = new Vector4(0, -135f, 650f, 300f);
            WeiWang_List.transform.localPosition = new Vector3(-9.189391f, 116.6567f, -80);
        }

    }

    void JunTuanOnClicked()
    {
        itemid = 1;

        GameObject.Find("Button_2").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
        GameObject.Find("Button_1").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
        GameObject.Find("Button_3").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";

        WeiWangPrefabs.SetActive(false);
        JunTuanPrefabs.SetActive(true);
        DengJiPrefabs.SetActive(false);
        WeiWang_List.SetActive(false);
        JunTuan_List.SetActive(true);
        DengJi_List.SetActive(false);

        JunTuan1.page = 0;

        if (RankLegionInfo.getInstance() != null)
        {
            RankLegionInfo.getInstance();
        }

        JunTuan1 mJunTuan = JunTuanPrefabs.GetComponent<JunTuan1>();
        mJunTuan.clearListItems();

        DparserRank.getInstance().handler += cmdCallBack;
        CMDRankList.cmdLegionInit();


        float k2 = ((float)Screen.width) / ((float)Screen.height);
        k2 = float.Parse(k2.ToString("0.00"));
        if (k2 == 1.5f)
        {
            JunTuan_List.GetComponent<UIPanel>().clipRange = new Vector4(0, -84f, 580f, 230f);
            JunTuan_List.transform.localPosition = new Vector3(8f, 25f, 0f);
        }
        else
        {
            JunTuan_List.GetComponent<UIPanel>().clipRange = new Vector4(0, -135f, 650f, 300f);
            JunTuan_List.transform.localPosition = new Vector3(2.98965f, 115.295f, 0f);
        }
    }

    /// <summary>
    /// The level tab shares the prestige store, so it clears that, and resets its own DengJi.page.
    /// </summary>
    void DengJiOnClicked()
    {
        itemid = 2;
        GameObject.Find("Button_3").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
        GameObject.Find("Button_1").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
        GameObject.Find("Button_2").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";

        WeiWangPrefabs.SetActive(false);
        JunTuanPrefabs.SetActive(false);
        DengJiPrefabs.SetActive(true);
        WeiWang_List.SetActive(false);
        JunTuan_List.SetActive(false);
        DengJi_List.SetActive(true);

        DengJi.page = 0;

        if (RankWeiWangInfo.getInstance() != null)
        {
            RankWeiWangInfo.getInstance().clear();
        }

        DengJi mDengJi = DengJiPrefabs.GetComponent<DengJi>();
        mDengJi.clearListItems();

        DparserRank.getInstance().handler += cmdCallBack;
        CMDRankList.cmdLevelInit();

        float k2 = ((float)Screen.width) / ((float)Screen.height);
        k2 = float.Parse(k2.ToString("0.00"));
        if (k2 == 1.5f)
        {
            DengJi_List.GetComponent<UIPanel>().clipRange = new Vector4(0, -84f, 580f, 230f);
            DengJi_List.transform.localPosition = new Vector3(8f, 25f, 0f);
        }
        else
        {
            DengJi_List.GetComponent<UIPanel>().clipRange = new Vector4(0, -135f, 650f, 300f);
            DengJi_List.transform.localPosition = new Vector3(-7.316541f, 114.8281f, -80);
        }
    }

    void clickCopy()
    {
        DDebug.Log(itemid + "-----clickCopy");
    }

    void clickEnter()
    {
        DDebug.Log(itemid + "-----clickEnter");
        doEnter();
    }

    void clickMail()
    {
        DDebug.Log(itemid + "-----clickMail");
        doMail();
    }

    void clickChat()
    {
        DDebug.Log(itemid + "-----clickChat");
        doChat();

    }


    void doEnter()
    {
        switch (itemid)
        {
            case 0:
            case 2:
                // Tabs 0 and 2 both read RankWeiWangInfo and differ only in which click class
                // supplies the ID: tab 2 uses ClickListDengJiItem and tab 0 uses
                // ClickListWeiwangItem. With ID 5, the row whose paiMing is 5 is used; no match
                // leaves the window open.
                ItemRankWeiWang item = RankWeiWangInfo.getInstance().getItemRankWeiWangByPeiMing(itemid == 2 ? ClickListDengJiItem.clickedItemID : ClickListWeiwangItem.clickedItemID);
                if (item != null)
                {
                    ClickMainBtn.loadArea(item.areaId, item.scopeId);
                    closeRank();
                }
                break;
            case 1:
                // Tab 1 matches the legion row by its top value and only logs it, so the window
                // stays open.
                ItemRankLegion item1 = RankLegionInfo.getInstance().getItemRankLegionByPeiMing(ClickListJunTuanItem.clickedItemID);
                if (item1 != null)
                {
                    Debug.Log(item1.tolog());
                }
                break;

        }
    }
    void doChat()
    {
        switch (itemid)
        {
            case 0:
            case 2:
                ItemRankWeiWang item = RankWeiWangInfo.getInstance().getItemRankWeiWangByPeiMing(itemid == 2 ? ClickListDengJiItem.clickedItemID : ClickListWeiwangItem.clickedItemID);
                if (item != null)
                {
                    // The chat target is playerName for tabs 0 and 2 and armyleader for tab 1. It
                    // is stored statically in Chat before setChat(1, 0) is called.
                    Chat.personalChatName = item.playerName;
                    ClickMainBtn.mMainCityControl.setChat(1, 0);
                    closeRank();
                }
                break;
            case 1:
                ItemRankLegion item1 = RankLegionInfo.getInstance().getItemRankLegionByPeiMing(ClickListJunTuanItem.clickedItemID);
                if (item1 != null)
                {
                    Chat.personalChatName = item1.armyleader;
                    ClickMainBtn.mMainCityControl.setChat(1, 0);
                    closeRank();

                }
                break;

        }
    }
    void doMail()
    {
        switch (itemid)
        {
            case 0:
            case 2:
                ItemRankWeiWang item = RankWeiWangInfo.getInstance().getItemRankWeiWangByPeiMing(itemid == 2 ? ClickListDengJiItem.clickedItemID : ClickListWeiwangItem.clickedItemID);
                if (item != null)
                {
                    playernameToMeil = item.playerName;
                    ClickMainBtn.mMainCityControl.setMail(1, 4);
                    closeRank();
                }
                break;
            case 1:
                ItemRankLegion item1 = RankLegionInfo.getInstance().getItemRankLegionByPeiMing(ClickListJunTuanItem.clickedItemID);
                if (item1 != null)
                {
                    playernameToMeil = item1.armyleader;
                    ClickMainBtn.mMainCityControl.setMail(1, 4);
                    closeRank();
                }
                break;

        }
    }


    private void closeRank()
    {
        // The parent holds this component, so destroying it also runs OnDestroy below as part of
        // closing.
        Destroy(gameObject.transform.parent.gameObject);
    }

    void OnDestroy()
    {
        // All three selections return to 0 so a later window does not act on a row picked in this
        // one.
        ClickListDengJiItem.clickedItemID = 0;
        ClickListJunTuanItem.clickedItemID = 0;
        ClickListWeiwangItem.clickedItemID = 0;
    }

}
