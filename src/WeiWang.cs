/*
 * Builds the prestige list rows and handles the QuanBu, Wei, Shu, Wu and ChaKan buttons. The four
 * filter buttons clear the rows, request page 0 with their argument, record GuoJia and reset the
 * static page; ChaKanOnClick requests the next page with the same filter. Replies reach
 * cmdCallBack, which only sets the static rfalg, and Update then builds rows for the current page
 * or shows an error tip. Page 0 comes from prestigerank and later pages from prestigerankAdded,
 * each placed below the earlier rows. PaiMing.showUI builds the first page through setData.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeiWang : MonoBehaviour
{

    /// <summary>
    /// Prefix of every row object name. setListAdapter names rows with it plus paiMing, such as
    /// weiwangitem12, and clearListItems destroys only objects whose names start with it.
    /// </summary>
    public const string TAG_ITEM = "weiwangitem";

    public GameObject objContainer;
    public GameObject objListItem;

    public GameObject objChaKan;

    public GameObject WeiWang_List;

    /// <summary>
    /// Last page requested, shared statically. PaiMing and the filter buttons reset it to 0,
    /// ChaKanOnClick raises it before each request, and Update builds rows for this page.
    /// </summary>
    public static int page = 0;

    /// <summary>
    /// Selected filter, from 1 to 4. Value 1 requests with no second argument, and 2, 3 and 4 pass
    /// 1, 2 and 3, as set by WeiOnClick, ShuOnClick and WuOnClick.
    /// </summary>
    public static int GuoJia = 1;

    private const int F_UPDATE_PAGE = 46304;
    private Vector3 itemScale = Vector3.one;

    /// <summary>
    /// Static handoff from cmdCallBack to Update: -1 means idle, F_UPDATE_PAGE means build rows,
    /// and 1 means show reason as a tip.
    /// </summary>
    private static int rfalg = -1;
    private static string reason = string.Empty;

    private static Dictionary<string, int> ib;

    private static Dictionary<string, int> ic;

    void Start()
    {
        setTitleLabel();
        adapterLcd();
    }
    public void adapterLcd()
    {
        float W = Screen.width / 800f;
        float k2 = ((float)Screen.width) / ((float)Screen.height);
        k2 = float.Parse(k2.ToString("0.00"));

        if (k2 == 1.6f)
        {

        }
        else if (k2 == 1.5f)
        {
            this.objContainer.transform.localScale = new Vector3(0.95f,  0.95f, 1);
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


    public void setData()
    {
        setListAdapter(0);
    }

    public void clearListItems()
    {

        // Rows are found through the UIButtons they contain. Each button's parent, the row itself,
        // is destroyed when its name starts with TAG_ITEM, and Unity carries out the Destroy at
        // the end of the frame.
        if (null != objContainer && objContainer.transform.childCount > 0)
        {
            UIButton[] itembuttons = objContainer.GetComponentsInChildren<UIButton>();

            foreach (UIButton b in itembuttons)
            {
                if (null != b && b.transform.parent.gameObject.name.StartsWith(TAG_ITEM))
                {
                    Destroy(b.transform.parent.gameObject);
                }

            }
        }
    }

    private void setListAdapter(int m)
    {
        adapterLcd();

        RankWeiWangInfo info = RankWeiWangInfo.getInstance();

        // info.m must be set by the time this runs. Page 0 reads prestigerank, and any later page
        // reads prestigerankAdded.
        List<ItemRankWeiWang> list = info.m.prestigerank;
        if (m <= 0)
        {
            list = info.m.prestigerank;
        }
        else
        {
            list = info.m.prestigerankAdded;
        }


        // Rows go in one column, 40 units apart going down: spX is 0 and spY is -40.
        float starX = 0;
        float starY = 0;
        float endX = 0;
        float endY = -40;

        float spX = endX - starX;
        float spY = endY - starY;

        // ii runs from m*10 to list.Count + m*10 - 1, and the list is read at ii - m*10. The whole
        // list is drawn, but positioned as if the page starts at row slot m*10. For page 1 with 10
        // rows, ii runs from 10 to 19 and the rows sit at y -400 to -760. A null entry leaves a
        // gap at its slot.
        for (int i = list.Count, ii = 0 + m * 10; ii < i + m * 10; ii++)
        {
            ItemRankWeiWang datum = list[ii - m * 10];
            if (null != datum)
            {
                GameObject item = Instantiate(objListItem) as GameObject;
                item.SetActive(true);
                item.transform.parent = objContainer.transform;
                item.name = TAG_ITEM + datum.paiMing;

                int itemlineType = 0;
                int itemlineIndex = ii;

                item.transform.localPosition = new Vector3(starX + itemlineType * spX, starY + itemlineIndex * spY, 0);


                item.transform.localScale = new Vector3(0.9f, 1, 222);
                setItem(item, datum);
                // objChaKan moves after each row, so it ends 20 units below the last row placed,
                // at -780 in the page 1 example.
                objChaKan.transform.localPosition = new Vector3(0, starY + itemlineIndex * spY -20, 0);
            }
        }
    }


    private void setItem(GameObject obj, ItemRankWeiWang itemdat)
    {
        if (null != obj && null != itemdat)
        {

            UILabel[] alabel = obj.GetComponentsInChildren<UILabel>();

            foreach (UILabel alb in alabel)
            {

                // Labels are matched by object name. Label_1 to Label_6 get paiMing, playerName,
                // nation, legionName, playerLevel and prestige, with numbers turned into text;
                // other labels keep their text.
                switch (alb.gameObject.name)
                {
                    case "Label_1":
                        alb.text = string.Empty + itemdat.paiMing;

                        break;
                    case "Label_2":
                        alb.text = itemdat.playerName;

                        break;
                    case "Label_3":
                        alb.text = itemdat.nation;

                        break;
                    case "Label_4":
                        alb.text = itemdat.legionName;

                        break;
                    case "Label_5":
                        alb.text = string.Empty + itemdat.playerLevel;

                        break;
                    case "Label_6":
                        alb.text = string.Empty + itemdat.prestige;

                        break;

                    default: break;
                }


            }
        }
    }

    private void setTitleLabel()
    {
        UILabel[] alabel = base.GetComponentsInChildren<UILabel>();

        for (int i = 0, ii = alabel.Length; i < ii; i++)
        {
            setTitleLabel(alabel[i]);
        }

        if (null != WeiWang_List)
        {
            UILabel[] labelsChaKan = WeiWang_List.GetComponentsInChildren<UILabel>();
            foreach (UILabel ulabel in labelsChaKan)
            {
                if (ulabel.gameObject.name == "Label")
                {
                    ulabel.text = ("\u67e5\u770b\u66f4\u591a");
                    break;
                }
            }
            labelsChaKan = null;
        }
        alabel = null;
    }

    private void setTitleLabel(UILabel label)
    {
        // Names not listed keep their text. These header names, Label1 to Label6, differ from the
        // row names Label_1 to Label_6 used by setItem.
        switch (label.gameObject.name)
        {
            case "Label_QuanBu":

                label.text = "\u5168\u90e8";
                break;

            case "Label_Shu":

                label.text = "\u7f57\u9a6c";
                break;

            case "Label_Wei":

                label.text = "\u57c3\u53ca";
                break;

            case "Label_Wu":

                label.text = "\u5e0c\u814a";
                break;


            case "Label1":

                label.text = "\u6392\u540d";
                break;
            case "Label2":

                label.text = "\u73a9\u5bb6\u540d";
                break;
            case "Label3":

                label.text = "\u6240\u5c5e\u52bf\u529b";
                break;
            case "Label4":

                label.text = "\u6240\u5c5e\u519b\u56e2";
                break;
            case "Label5":

                label.text = "\u7b49\u7ea7";
                break;
            case "Label6":

                label.text = "\u5a01\u671b\u6570\u503c";
                break;

            default: break;
        }
    }

    void ChaKanOnClick()
    {
        // page is raised before the request, so the first click after a reset asks for page 1. Its
        // reply makes Update build that page from prestigerankAdded, starting at row slot 10.
        page++;
        if (page > 0)
        {
            DparserRank.getInstance().handler += cmdCallBack;

            switch (GuoJia)
            {
                case 1: CMDRankList.cmdWeiWangInit(page); break;
                case 2: CMDRankList.cmdWeiWangInit(page, 1); break;
                case 3: CMDRankList.cmdWeiWangInit(page, 2); break;
                case 4: CMDRankList.cmdWeiWangInit(page, 3); break;
                default: break;
            }
        }
        Debug.Log("====================    ChaKan    =======================");
    }

    private void setPosition()
    {
        float k2 = ((float)Screen.width) / ((float)Screen.height);
        k2 = float.Parse(k2.ToString("0.00"));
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
    void WuOnClick()
    {
        // Each filter button follows the same order: clear the rows, subscribe, send page 0 with
        // its argument, then record GuoJia and reset page. ChaKanOnClick then continues with the
        // same filter from page 1.
        clearListItems();

        DparserRank.getInstance().handler += cmdCallBack;

        CMDRankList.cmdWeiWangInit(0, 3);

        GuoJia = 4;
        WeiWang.page = 0;
        setPosition();
    }

    void ShuOnClick()
    {
        clearListItems();

        DparserRank.getInstance().handler += cmdCallBack;

        CMDRankList.cmdWeiWangInit(0, 2);

        GuoJia = 3;
        WeiWang.page = 0;
        setPosition();
    }

    void WeiOnClick()
    {
        clearListItems();

        DparserRank.getInstance().handler += cmdCallBack;

        CMDRankList.cmdWeiWangInit(0, 1);

        GuoJia = 2;
        WeiWang.page = 0;
        setPosition();
    }

    void QuanBuOnClick()
    {
        clearListItems();

        DparserRank.getInstance().handler += cmdCallBack;

        // The request is sent for page 0, and page is reset to 0 below.
        CMDRankList.cmdWeiWangInit(0);


        GuoJia = 1;
        WeiWang.page = 0;
    }


    private void cmdCallBack(int h, int r, object obj)
    {
        DparserRank.getInstance().handler -= cmdCallBack;
        Debug.Log("    cmdCallBack   " + h + "   r:" + r);
        // If a reply has both F_UPDATE_PAGE and r 1, the failure check runs second and wins, so a
        // tip is shown instead of rows. Any other h with r other than 1 leaves rfalg unchanged.
        if (h == F_UPDATE_PAGE)
        {
            rfalg = F_UPDATE_PAGE;
        }

        if (r == 1)
        {
            reason = (string)obj;
            rfalg = 1;
        }

    }

    void Update()
    {
        // Each flag is reset before acting, so one reply builds one page or shows one tip, and
        // rows are built in the frame loop rather than inside the callback.
        if (rfalg == F_UPDATE_PAGE)
        {
            rfalg = -1;
            setListAdapter(WeiWang.page);
        }

        if (rfalg == 1)
        {
            rfalg = -1;
            showTips(string.Empty + reason);
        }
    }
}
