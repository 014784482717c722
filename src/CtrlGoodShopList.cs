/*
 * Builds and runs a paged shop grid of goods and handles buying from it. A filter choice or a
 * finished page reply both end in setAdapter, which clears the old item objects and lays out every
 * good in ShopInfo's current list. The response callbacks only store a result code in the shared
 * static rflag; Update polls it once per frame and then rebuilds, refreshes player info or shows a
 * tip. Each callback removes itself from the DParsetItem handler on its first call, so every
 * request re-registers its callback before sending.
 */
using UnityEngine;
using System.Collections.Generic;

public class CtrlGoodShopList : MonoBehaviour
{
    public GameObject itemParentObj;
    public GameObject itemPrefab;
    private GameObject objCommonTip;

    /// <summary>
    /// Zero-based index of the last page requested; reset to 0 on a new filter and advanced by
    /// setAdapter while more pages remain.
    /// </summary>
    public static int currentPage = 0;

    public CtrlGoodShopList()
    {
    }


    /// <summary>
    /// Result code handed from the callbacks to Update: -1 idle, 0 rebuild list, 1 show reason,
    /// 15102 purchase done.
    /// </summary>
    private static int rflag = -1;

    static string reason = string.Empty;

    void Start()
    {
        adapterLcd();
    }



    // 分辨率自适应
    public void adapterLcd()
    {
        int n = Screen.width;
        int m = Screen.height;
        float a = (float)Screen.width / (float)800.0f;

        float r = (float)Screen.width / (float)Screen.height;
        // Rounding to two decimals lets exact float comparison work, e.g. 800x600 gives 1.3333,
        // which becomes 1.33 and matches the 1.33f branch; 1280x800 gives 1.6 and returns
        // unchanged.
        r = float.Parse(r.ToString("0.00"));

        if (r == 1.6f)
        {
            return;
        }
        if (r == 1.5f)
        {
            return;
        }

        if (r == 1.33f)
        {
            // (90, 121, 0)  localScale (200, 200, 200)
            itemParentObj.transform.localScale = new Vector3(200f, 200f, 200f);
            transform.localPosition = new Vector3(90f, 121.7208f, 0f);
            UIPanel late = transform.GetComponent("UIPanel") as UIPanel;
            late.clipRange = new Vector4(0f, -159.4771f, 520f, 300f);
        }
    }


    public void goodFilterCMD(int filtertype)
    {
        // Registered before the request so the page reply reaches cmdCallBack; it is removed again
        // inside the callback.
        DParsetItem.getInstance().handler += new DParsetItem.DParserHandler(cmdCallBack);
        updateItem_shopByindex(filtertype);
    }
    public static int updateItem_shopByindex(int vid)
    {
        // A mapped value below 0 asks for the mode-2 listing, 0 to 7 for the mode-1 listing by
        // type, and 8 for mode 3 with the stored filter type set to 9; each request starts at page
        // 0 with 8 rows. The method always returns 1.
        int bodynum = getShopTypeID(vid);
        if (bodynum < 0)
        {
            ShangDian.shopGoodFilterType = -1;
            currentPage = 0;
            CMDGood.cmdShopInit(2, bodynum, 0, 8);
        }
        else if (bodynum <= 7)
        {
            ShangDian.shopGoodFilterType = bodynum;
            currentPage = 0;
            CMDGood.cmdShopInit(1, bodynum, 0, 8);
        }
        else if (bodynum == 8)
        {
            ShangDian.shopGoodFilterType = 9;
            currentPage = 0;
            CMDGood.cmdShopInit(3, 8, 0, 8);
        }

        return 1;
    }


    /// <summary>
    /// Maps a filter index to a shop type: 0 to 3 map to themselves, 4 and 5 swap, 6 and 7 swap, 8
    /// gives -1, 9 gives 8, and any other value falls back to 0.
    /// </summary>
    public static int getShopTypeID(int vid)
    {
        if (vid == 0)
        {
            return 0;
        }
        else if (vid == 1)
        {
            return 1;
        }
        else if (vid == 2)
        {
            return 2;
        }
        else if (vid == 3)
        {
            return 3;
        }
        else if (vid == 4)
        {
            return 5;
        }
        else if (vid == 5)
        {
            return 4;
        }
        else if (vid == 6)
        {
            return 7;

        }
        else if (vid == 7)
        {
            return 6;

        }
        else if (vid == 8)
        {
            return -1;

        }
        else if (vid == 9)
        {
            return 8;

        }
        else
        {
            return 0;

        }
    }

    private void cmdCallBack(int h, int r, object obj)
    {
        // Removing a freshly created delegate works because delegates compare equal by target and
        // method.
        DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler(cmdCallBack);
        Debug.Log("    cmdCallBack   " + h + "   r:" + r);

        rflag = r;
        if (r == 1)
        {
            // For code 1 the payload is cast straight to string, so a non-string object here
            // throws.
            reason = (string)obj;
           
        }
    }
    private void clickBtnBuy()
    {
        Debug.Log("       clickBtnBuy  clickedID:" + ClickGoodInShopItem.clickedID);
        buyGood();
    }



    public void buyGood()
    {
        GoodInShop gis = (GoodInShop)ShopInfo.getInstance().getGoodInShopByID(ClickGoodInShopItem.clickedID);
        if (gis != null)
        {
            DParsetItem.getInstance().handler += new DParsetItem.DParserHandler(buyGoodsCallBack);

            // Three purchase modes: boxed goods without a weekly limit send mode 3 with a combined
            // id, e.g. boxtype 2 and id 5 give 25; plain goods send mode 1; goods with a weekly
            // limit send mode 2. When the clicked id has no good, nothing is registered or sent.
            if (gis.weeklimitnum <= 0)
            {
                if (gis.boxtype > 0)
                {
                    CMDGood.cmdBuyGoodInShop(3, gis.boxtype * 10 + gis.id, 1);
                }
                else
                {
                    // 非每周限购物品
                    CMDGood.cmdBuyGoodInShop(1, gis.id, 1);
                }

            }
            else
            {
                //每周限购物品
                CMDGood.cmdBuyGoodInShop(2, gis.id, 1);
            }

        }
    }

    private void buyGoodsCallBack(int h, int r, object obj)
    {
        DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler(buyGoodsCallBack);
        Debug.Log("    buyGoodsCallBack   " + h + "   r:" + r);

        rflag = r;

        // Handler id 15102 marks a completed purchase, but a result of 1 below overrides it so the
        // reason text is shown instead.
        if (h == 15102)
        {
            rflag = 15102;
        }

        if (r == 1)
        {
            rflag = 1;
            reason = (string)obj;

        }
    }

  

   

    void Update()
    {
        // Each branch resets rflag to -1 first so its action runs only once per stored result.
        if (rflag == 0)
        {
            rflag = -1;
            setAdapter();
        }
        else if (rflag == 15102)
        {
            rflag = -1;
            MainCityControl.updatePlayBaseInfo();
            // During guide step 13 the success tip is skipped, though base info is still
            // refreshed.
            if (GuideDat.guideStep != 13)
            {
                MainCityControl.showTips("购买成功");
            }
         
        }
        else if (rflag == 1)
        {
            rflag = -1;
            MainCityControl.showTips(string.Empty+reason);
        }
    }

    public void test()
    {
        // Fills the ShopInfo singleton with ten generated goods using random quality and price,
        // for layout without a server reply.
        ShopInfo si = new ShopInfo();
        si.m = new ShopInfoM();
        si.m.goodsdto = new List<GoodInShop>();
        for (int i = 0; i < 10; i++)
        {
            GoodInShop gs = new GoodInShop();
            gs.equiptype = 2;
            gs.name = "装备"+i;
            gs.quality = Random.Range(1, 6);
            gs.pic = "bingshu_ershisishi";
            gs.lv = 5;
            gs.equipstagename = "无名";
            gs.boxtype = 0;
            gs.weeklimitnum = 0;
            gs.value = Random.Range(100, 5000);
            si.m.goodsdto.Add(gs);
        }

        ShopInfo.setInstance(si);

    }

    private void clearParaentOldItems()
    {
        if (null != itemParentObj)
        {
            if (itemParentObj.transform.childCount > 0)
            {
                // GetComponentsInChildren also returns the parent itself; the "good" prefix
                // selects only the item objects named in setAdapter and their "goodbtn" children.
                Transform[] childs = itemParentObj.GetComponentsInChildren<Transform>();
                foreach (Transform item in childs)
                {
                    if (item.gameObject.name.StartsWith("good"))
                    {
                        Destroy(item.gameObject);
                    }
                }
            }
        }
    }


    public void setAdapter()
    {
        adapterLcd();

        // Old items are cleared before every rebuild, so the grid always shows exactly the current
        // goodsdto list.
        clearParaentOldItems();

        ShopInfo si = ShopInfo.getInstance();
        if (si == null || si.m == null)
        {
            Debug.LogWarning("  CtrlGoodShopList bean NULL ,return in class ctrlgoodshoplist.cs ");
            return;
        }
        List<GoodInShop> mList = si.m.goodsdto;

        float startX = -0.70f;
        float startY = -0.2720463f;

        float endX = 0f;
        float endY = -1.112045f;


        // Grid step between cells: 0.70 across and -0.84 down, in the parent's local units.
        float normalW = endX - startX;
        float normalH = endY - startY;

        float resOfShadow = 1f;
        int len = mList.Count;
        for (int i = 0; i < len; i++)
        {
            GoodInShop item = mList[i];
            if (item != null)
            {
                GameObject targetGobj = Instantiate(itemPrefab) as GameObject;
                targetGobj.SetActive(true);
                targetGobj.transform.parent = itemParentObj.transform;
                targetGobj.name = "good"+item.id;

                UIButton uibtn = targetGobj.GetComponentInChildren<UIButton>();
                // Button objects get the list index in their name, not the good id.
                uibtn.gameObject.name = "goodbtn" + i;

                // Three columns per row: item 4 gives column 1, row 1, placed at (-0.70 + 0.70,
                // -0.272 - 0.84) = (0, -1.112045).
                int m = i % 3;
                int n = i / 3;

                targetGobj.transform.localScale = new Vector3(1f, 1f, 1f);

                targetGobj.transform.localPosition = new Vector3(startX + m * normalW, startY + n * normalH, 0f);

                // 设置适配


                setItem(targetGobj, item);



            }
        }




        // 页数


        int numcount = si.m.pagingdata.rowscount;
        // The page count rounds up at 8 rows per page: 17 rows gives 2 + 1 = 3 pages.
        int temp = numcount % 8;
        int div = numcount / 8;
        // Already above: total pages is rows divided by 8, rounded up.
        int total = temp > 0 ? div + 1 : div;
        if (currentPage < total)
        {
            Debug.Log("CtrlGoodShopList ShopInfo 当前第几页   numcount:" + numcount + "  temp:" + temp + "  div:" + div + "   currentPage:" + currentPage
                + "   共：" + total + "    shopGoodFilterType:" + ShangDian.shopGoodFilterType);
            // After showing a page, the next page is requested until currentPage reaches total;
            // its reply sets rflag to 0 and triggers another setAdapter.
            currentPage++;

            if (currentPage < total)
            {
                DParsetItem.getInstance().handler += new DParsetItem.DParserHandler(cmdCallBack);
                // Only filter types -1 and 1 to 7 request further pages; for any other stored type
                // the callback is registered but no request is sent.
                if (ShangDian.shopGoodFilterType == -1)
                {
                    CMDGood.cmdShopInit(2, -1, currentPage, 8);
                }
                else if (ShangDian.shopGoodFilterType >= 1 && ShangDian.shopGoodFilterType <= 7)
                {
                    CMDGood.cmdShopInit(1, ShangDian.shopGoodFilterType, currentPage, 8);
                }
            }
            else
            {
                Debug.Log("    加载完毕 ");
            }
        }

        // Runs after the items exist so icon materials are checked on the newly built objects.
        checkIcon();

    }

    private void checkIcon()
    {
        if (null != itemParentObj)
        {
            // Gets or adds the icon loader on the parent so only one component is ever used.
            LoadMaterialGoodIcon lmhi = itemParentObj.GetComponent<LoadMaterialGoodIcon>();
            if (null == lmhi)
            {
                lmhi = itemParentObj.AddComponent<LoadMaterialGoodIcon>();
            }
            lmhi.checkAndFixMaterial();
        }
    }


    private void setItem(GameObject obj, GoodInShop gis)
    {
        UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
        foreach (UILabel l in labels)
        {
            // Wraps the quality colour in square brackets, the colour markup the labels render
            // before the text.
            string h = "[" + GoodEquip.getStringColorOfEquipByQuality(gis.quality) + "]";
            switch (l.gameObject.name)
            {
                case "Label_ChaKan":
                    // The button label is always set to "buy".
                    l.text = "购买";
                    break;
                case "Label_Lv":
                    if (gis != null)
                    {
                        // Prices of goods with boxtype 0 or 1 and no weekly limit read in silver
                        // coins; goods with a weekly limit or boxtype above 1 read in diamonds.
                        if (gis.boxtype <= 1 && gis.weeklimitnum <= 0)
                        {
                            l.text =  h + gis.value+"银币";
                        }
                        else if (gis.weeklimitnum > 0 || gis.boxtype > 1)
                        {
                            l.text =  h + gis.value + "钻石";
                        }
                    }
                    else
                    {
                        l.text = string.Empty;
                    }
                    break;
                case "Label_Name":
                    if (gis != null)
                    {
                        l.text =  h + gis.name;
                    }
                    else
                    {
                        l.text = string.Empty;
                    }
                    break;
            }


        }


        UISprite[] icons = obj.GetComponentsInChildren<UISprite>();
        foreach (UISprite l in icons)
        {
            // Only the child named "icon" takes the good's sprite name; other sprites keep the
            // prefab's.
            if (l.gameObject.name == "icon")
            {
                if (gis != null)
                {
                    l.spriteName = gis.pic;
                }
                else
                {
                    l.spriteName = "wj_buzhen_yes";
                }
            }


        }
    }
}
