/*
 * Drives the forging screen's equipment list and its upgrade detail panel. It sends list, upgrade,
 * downgrade and cooldown-clearing requests, and the response handlers only record the outcome in
 * the shared static rflag and reason fields. Update checks rflag every frame and does the UI work:
 * it rebuilds the grid of item buttons, refreshes the clicked item and the detail panel, shows
 * tips or toasts, and requests a list reload. Each handler subscribes to a parser's handler event
 * just before its request and unsubscribes itself on its first call. The list arrives 8 items per
 * page, and setAdapter chains the page requests by advancing currentPage until the total count is
 * covered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 锻造界面 内 装备列表
/// </summary>
public class CtrlReforceList : MonoBehaviour, UICommonListener
{
    /// <summary>
    /// Parent of the cloned item buttons. setAdapter and clearParaentOldItems add and remove its
    /// "good"-named children, and adapterLcd rescales it.
    /// </summary>
    public GameObject itemParentObj;
    /// <summary>
    /// Template that setAdapter clones once for each non-null equipment entry.
    /// </summary>
    public GameObject itemPrefab;

    //n格请求 0---->n
    public static int currentPage = 0;//当前第几页

    /// <summary>
    /// Countdown label that setReforceItem finds and updateCD rewrites every second. Being static,
    /// it is shared by every instance.
    /// </summary>
    private static UILabel labelCD;

    /// <summary>
    /// The first two codes are compared against the header h in cmdCDCallBack. All of these
    /// constants are also stored in rflag as result codes that Update acts on.
    /// </summary>
    private const int F_GETCLEAR_CD_COST = 11300;
    private const int F_CLEAR_CD = 11301;
    private const int F_UPDATE_OK = 39302;
    /// <summary>
    /// Marks the response to the page reload that Update requests after a successful upgrade or
    /// downgrade.
    /// </summary>
    private const int F_UPDATE_OK_UPDATE_LIST = 3930299;
    private const int F_UPDATE_FAILED = 3930200;
    private const int F_DEGRADE_OK = 39103;
    private const int F_DEGRADE_FAIL = 3910300;

    /// <summary>
    /// Result state shared by handlers and Update. A value of 0 means rebuild the list, -1 means
    /// show any pending reason and then idle, and -2 means idle. It starts at -1, so the first
    /// Update just moves it to -2.
    /// </summary>
    private static int rflag = -1;
    /// <summary>
    /// Error text or diamond cost delivered by a handler and shown later by Update, which empties
    /// it once displayed.
    /// </summary>
    private static String reason = string.Empty;

    void Start()
    {
        adapterLcd();
    }

    /// <summary>
    /// Adjusts the layout by aspect ratio. The ratio is rounded to two decimals before the exact
    /// compare, so 1024x768 gives 1.3333, which becomes "1.33" and matches 1.33f.
    /// </summary>
    private void adapterLcd()
    {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        float ppw = Screen.width / 800.0f;
        float ppl = (float)Screen.width / (float)Screen.height;
        ppl = Single.Parse(ppl.ToString("0.00"));
        if (ppl == 1.6f)
        {
        }
        else if (ppl == 1.50f)
        {
        }
        else if (ppl == 1.33f)
        {
            //3x2
            this.itemParentObj.transform.localScale = new Vector3(2.0f * 100, 2.0f * 100, 2.0f * 100);
            this.transform.localPosition = new Vector3(2.0f * 45, 121.7208f, 0);
            UIPanel panel = this.GetComponent<UIPanel>();
            // Narrows the panel's clip area to fit the enlarged items under the 4:3 ratio.
            panel.clipRange = new Vector4(0, -159.4771f, 520.0f, 300.0f);
            panel = null;
        }
    }

    /// <summary>
    /// Starts a fresh list load from page 0 with the given filter. setAdapter then requests the
    /// later pages in turn.
    /// </summary>
    public void reforceGoodFilterCMD(int filtertype)
    {
        // Set to 0 here, whereas Update sets it to F_UPDATE_OK before sending the same request for
        // a reload.
        DParsetItem.flagReinforceEQquip = 0;
        // Subscribes before sending, so the response reaches cmdCallBack, which then unsubscribes
        // itself.
        DParsetItem.getInstance().handler += cmdCallBack;
        currentPage = 0;
        CMDGood.cmdReforceInit(filtertype, 0, 8);
    }


    //点击 强化的操作
    private void clickBtnReforce()
    {
        Debug.Log("    clickBtnReforce   ");
        // Reads the use-gold checkbox from the detail panel under the root panel's Good component.
        // If no checkbox named CheckboxUseGold is found, isChecked stays false.
        Good rootgood = ClickReforceItem.rootPanel.GetComponent<Good>();

        bool isChecked = false;
        UICheckbox[] ss = rootgood.objCommonQiangHua.GetComponentsInChildren<UICheckbox>();
        foreach (UICheckbox chechbox in ss)
        {
            if (null != chechbox)
            {
                if (chechbox.gameObject.name == "CheckboxUseGold")
                {
                    isChecked = chechbox.isChecked;
                    break;
                }
            }
        }
        // Upgrades the equipment that was last clicked in the list.
        reinforceGood(ClickReforceItem.clickedID, isChecked);
    }

    //强化物品
    public void reinforceGood(int id, bool isChecked)
    {
        // Checks cooldown and silver before sending the request. Problems are reported through the
        // common tip, and then no request is sent.
        EquipReinforceInfo elist = EquipReinforceInfo.getInstance();

        GoodEquip reinfoceGE = elist.getGoodEquipByID(id);

        // Allowed when upgradecdusable is 1 or the remaining cd is under 1000, the amount updateCD
        // removes per one-second tick.
        if (elist.m.upgradecdusable == 1 || elist.m.cd < 1000)
        {
            // The comparison is strict, so a cost exactly equal to the player's copper is refused
            // with the "not enough silver" tip.
            if (reinfoceGE.coppercost < PlayerGameData.getInstance().getCopper())
            {
                Debug.Log("  开始强化 isChecked:" + isChecked + "  clickedID:" + ClickReforceItem.clickedID + "     " + reinfoceGE.tolog());
                // The result arrives in cmdReinforceCallBack, which sets rflag for Update.
                DParsetItem.getInstance().handler += cmdReinforceCallBack;
                if (isChecked)
                {
                    // Flag 1 is sent when the checkbox is ticked. Its label, set in
                    // setReforceItem, offers 100% success for a diamond cost.
                    CMDGood.cmdReforceEquip(reinfoceGE.storeid, 1, elist.m.magic);
                }
                else
                {
                    CMDGood.cmdReforceEquip(reinfoceGE.storeid, 0, elist.m.magic);
                }
            }
            else
            {
                if (null != MainCityControl.objCommonTips)
                {
                    UICommonTip cs = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
                    cs.setTipUIVisble(string.Empty, "银币不足!", null);
                }
                else
                {
                    Debug.LogWarning("  MainCityControl .objCommonTip NULL  ,in class CtrlReforceList.cs ");
                }

            }
        }
        else
        {
            if (null != MainCityControl.objCommonTips)
            {
                UICommonTip cs = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
                // Shown only when upgradecdusable is 1 while cd is 1000 or more. Any other
                // upgradecdusable value gets the generic refusal.
                if (elist.m.upgradecdusable == 1)
                {
                    cs.setTipUIVisble(string.Empty, "强化CD已满,不能升级装备!", null);
                }
                else
                {
                    cs.setTipUIVisble(string.Empty, "不能升级装备!", null);
                }
            }
            else
            {
                Debug.LogWarning("  MainCityControl .objCommonTip NULL  ,in class CtrlReforceList.cs ");
            }
        }
    }



    //降级
    private void clickBtnDegrade()
    {
        Debug.Log("    clickBtnDegrade   ");

        EquipReinforceInfo elist = EquipReinforceInfo.getInstance();
        // Looks up the clicked item again from the shared info, so the request uses its current
        // storeid.
        GoodEquip reinfoceGE = elist.getGoodEquipByID(ClickReforceItem.clickedID);

        // Bound items return here with no message and no request.
        if (reinfoceGE.bindstatus == 1)
        {
            //已绑定不能降级了
            return;
        }
        // The result arrives in cmdDegradeCallBack.
        DParsetItem.getInstance().handler += cmdDegradeCallBack;
        CMDGood.cmdDegradeEquip(reinfoceGE.storeid, EquipReinforceInfo.getInstance().m.magic);
    }

    //清除CD
    private void clickBtnClearCD()
    {
        Debug.Log("    clickBtnClearCD   ");
        //清除CD需要消耗钻石 
        //发请求 获取 清除CD的数据 

        if (EquipReinforceInfo.getInstance().m.cd > 0)
        {
            // Only asks for the diamond cost at this point. Update shows the cost prompt, and
            // confirming it calls doConfirm, which sends the actual clear request.
            DParserUser.getInstance().handler += cmdCDCallBack;
            CDControl.cmdGetCDCost(7, 0);
        }

    }

    /// <summary>
    /// Response to a list page request. With r 0, rflag becomes 0 and the next Update calls
    /// setAdapter. With r 1, the text in obj becomes the reason to show. Any other r is copied into
    /// rflag unchanged.
    /// </summary>
    private void cmdCallBack(int h, int r, object obj)
    {
        DParsetItem.getInstance().handler -= cmdCallBack;
        Debug.Log("    cmdCallBack   " + h + "   r:" + r);
        CtrlReforceList.rflag = r;

        if (r == 1)
        {
            CtrlReforceList.rflag = -1;
            CtrlReforceList.reason = (string)obj;
        }
    }

    //确认花费钻石 清除CD
    public void doConfirm(int flag, object obj)
    {
        // Called through UICommonListener when the user confirms the cost prompt that Update shows
        // with this object as the listener. It reuses the (7, 0) arguments of the cost request,
        // and flag and obj are not read.
        DParserUser.getInstance().handler += cmdCDCallBack;
        CDControl.cmdClearCD(7, 0);
    }

    public void doCancel()
    {
    }

    /// <summary>
    /// Serves both the cost request and the clear request and tells them apart by the header h. If
    /// r is 1, rflag is overridden to 1 and obj is kept as reason.
    /// </summary>
    private void cmdCDCallBack(int h, int r, object obj)
    {
        Debug.Log("   cmdCDCallBack  h:" + h);
        DParserUser.getInstance().handler -= cmdCDCallBack;
        //请求 清除CD所需钻石的回调
        if (h == F_GETCLEAR_CD_COST)
        {
            CtrlReforceList.reason = (string)obj;
            CtrlReforceList.rflag = F_GETCLEAR_CD_COST;
        }
        //清除CD成功的回调
        if (h == F_CLEAR_CD)
        {
            CtrlReforceList.rflag = F_CLEAR_CD;
        }

        if (r == 1)
        {
            CtrlReforceList.rflag = 1;
            CtrlReforceList.reason = (string)obj;
        }
    }

    //强化回调 -- 更新列表

    private void cmdReinforceCallBack(int h, int r, object obj)
    {
        // Maps the upgrade result for Update: r 0 means success and r 3 means failure with a
        // refund. For r -1, obj becomes the reason. Any other r leaves rflag as it was.
        DParsetItem.getInstance().handler -= cmdReinforceCallBack;
        Debug.Log("    cmdReinforceCallBack   " + h + "   r:" + r);
        if (r >= 0)
        {
            if (r == 0)
            {
                CtrlReforceList.rflag = F_UPDATE_OK;
            }
            else if (r == 3)
            {
                CtrlReforceList.rflag = F_UPDATE_FAILED;
            }
        }
        else if (r == -1)
        {
            CtrlReforceList.rflag = -1;
            CtrlReforceList.reason = (string)obj;
        }
    }

    //降级回调 -- 更新列表

    private void cmdDegradeCallBack(int h, int r, object obj)
    {
        // r 1 means success. For r -1, rflag ends at F_DEGRADE_FAIL and obj is kept as reason.
        // Other values leave rflag unchanged.
        Debug.Log("    cmdDegradeCallBack   " + h + "   r:" + r);
        DParsetItem.getInstance().handler -= cmdDegradeCallBack;
        if (r == 1)
        {
            CtrlReforceList.rflag = F_DEGRADE_OK;
        }
        if (r == -1)
        {
            CtrlReforceList.rflag = -1;
            CtrlReforceList.rflag = F_DEGRADE_FAIL;
            CtrlReforceList.reason = (string)obj;

        }
    }

    //消息回调 强化接口更新
    private void cmdReInforceUpdateCallBack(int h, int r, object obj)
    {
        // Response to the reload Update requests after a success. It triggers a refresh of only
        // the clicked item and the detail panel. An r of 1 instead turns obj into a reason to
        // show.
        DParsetItem.getInstance().handler -= cmdReInforceUpdateCallBack;
        Debug.Log("    cmdReInforceUpdateCallBack   " + h + "   r:" + r);
        CtrlReforceList.rflag = F_UPDATE_OK_UPDATE_LIST;

        if (r == 1)
        {
            CtrlReforceList.rflag = -1;
            CtrlReforceList.reason = (string)obj;
        }
    }

    /// <summary>
    /// Turns the rflag value left by the handlers into UI work, one frame at a time. A branch that
    /// leaves rflag at -1 falls into the -1 check further down in the same frame, so any pending
    /// reason is also shown then.
    /// </summary>
    void Update()
    {
        // A page of the list has arrived, so the grid is rebuilt and more pages may be requested.
        if (rflag == 0)
        {
            CtrlReforceList.rflag = -1;
            setAdapter();
        }
        if (CtrlReforceList.rflag == F_UPDATE_FAILED
            || CtrlReforceList.rflag == F_DEGRADE_FAIL)
        {
            CtrlReforceList.rflag = -1;

            if (null != MainCityControl.objCommonTips)
            {
                // The message and refund come from ReinforceEquipResultInfo, for both a failed
                // upgrade and a failed downgrade. Errors while building the tip are only logged.
                try
                {
                    UICommonTip cs = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
                    string tip = string.Format("{0},返还[00ff00]{1}银币[-]", ReinforceEquipResultInfo.getInstance().m.message
                        , ReinforceEquipResultInfo.getInstance().m.replaySilver);
                    cs.setTipUIVisble(string.Empty, string.Empty + tip, null);
                }
                catch (Exception e)
                {
                    Debug.LogWarning(e.Message + "\n\n" + e.StackTrace);
                }
            }
            else
            {
                Debug.LogWarning("  MainCityControl .objCommonTip NULL  ,in class CtrlReforceList.cs ");
            }
        }
        else if (CtrlReforceList.rflag == F_UPDATE_OK
            || CtrlReforceList.rflag == F_DEGRADE_OK)
        {
            //降级 的两种表现形式
            if (rflag == F_DEGRADE_OK)
            {

                // Toasts go through the object tagged "labeltoast".
                var go = GameObject.FindGameObjectWithTag("labeltoast");
                ToastLabel a = go.GetComponent<ToastLabel>();
                a.startToastChat(DegradeEquipResultInfo.getInstance().getCopperTip());
            }

            if (rflag == F_UPDATE_OK)
            {
                var go = GameObject.FindGameObjectWithTag("labeltoast");
                ToastLabel a = go.GetComponent<ToastLabel>();
                a.startToastChat("升级成功 物品等级得到提升");
            }
            CtrlReforceList.rflag = -1;
            EquipReinforceInfo elist = EquipReinforceInfo.getInstance();
            // Finds where the clicked item sits in the current list, so the reload can fetch the
            // page that holds it.
            GoodEquip reinfoceGE = elist.getGoodEquipByID(ClickReforceItem.clickedID);

            List<GoodEquip> tempList = EquipReinforceInfo.getInstance().m.equip;

            int posn = -1;
            for (int i = 0; i < tempList.Count; i++)
            {
                GoodEquip g = tempList[i];

                if (null != g)
                {
                    if (g.storeid == reinfoceGE.storeid)
                    {
                        posn = i;
                        break;
                    }
                }
            }

            // With 8 items per page, posn 13 gives page 1. If no match is found, posn stays -1,
            // and -1 / 8 truncates to page 0.
            int pagenow = posn / 8;
            DParsetItem.flagReinforceEQquip = F_UPDATE_OK;
            DParsetItem.getInstance().handler += cmdReInforceUpdateCallBack;
            // The response goes to cmdReInforceUpdateCallBack, which sets F_UPDATE_OK_UPDATE_LIST.
            CMDGood.cmdReforceInit(QiangHua.goodFilterType, pagenow, 8);
        }
        if (CtrlReforceList.rflag == F_UPDATE_OK_UPDATE_LIST)
        {
            // Set to -2 before the refresh, so it runs once per reload response.
            CtrlReforceList.rflag = -2;
            // Redraws only the list entry whose name carries the clicked id, then the detail panel
            // on the right.
            updateClickedItemInList();//更新右侧的 列表 --- 对应Item 的名称 颜色  属性
            Good rootgood = ClickReforceItem.rootPanel.GetComponent<Good>();
            setReforceItem(rootgood.objCommonQiangHua);
        }
        else if (CtrlReforceList.rflag == -1)
        {
            // Shows the pending reason once, then idles at -2 until a handler sets a new value.
            CtrlReforceList.rflag = -2;
            if (reason != null && reason.Length > 0)
            {
                MainCityControl.showTips(reason + string.Empty);
                reason = string.Empty;
            }

        }

        //获取清除CD所需钻石成功
        if (CtrlReforceList.rflag == F_GETCLEAR_CD_COST)
        {
            // Setting 0 here makes the first check on the next frame call setAdapter and rebuild
            // the list.
            CtrlReforceList.rflag = 0;
            UICommonTip.FLAG = F_GETCLEAR_CD_COST;
            // Passes this object as the listener, so confirming the prompt calls doConfirm.
            MainCityControl.showTips(string.Format("您确定花费[7070ff]{0}钻石[-]将等待时间清零么?", reason), this);
            reason = string.Empty;
        }

        //清除CD成功
        if (CtrlReforceList.rflag == F_CLEAR_CD)
        {
            CtrlReforceList.rflag = 0;
            // The cooldown is cleared locally. Redrawing the panel with cd 0 moves the clear
            // button to z 999999 and empties the countdown label. rflag 0 also rebuilds the list
            // on the next frame.
            EquipReinforceInfo.getInstance().m.cd = 0;
            Good rootgood = ClickReforceItem.rootPanel.GetComponent<Good>();
            setReforceItem(rootgood.objCommonQiangHua);
            // Refreshes the player's base info, which the diamond spending affects.
            MainCityControl.updatePlayBaseInfo();
        }
    }

    public void test()
    {

    }

    //清除旧的 Item
    private void clearParaentOldItems()
    {
        // Removes every descendant whose name starts with "good". That covers each item clone and
        // its "goodbtn" button.
        if (null != this.itemParentObj)
        {
            if (this.itemParentObj.transform.childCount > 0)
            {
                Transform[] childList = (Transform[])this.itemParentObj.GetComponentsInChildren<Transform>();

                foreach (Transform c in childList)
                {
                    if (c.gameObject.name.StartsWith("good"))
                    {
                        // Unity defers Destroy to the end of the frame, so the clones setAdapter
                        // creates right after this call keep their places.
                        GameObject.Destroy(c.gameObject);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Rebuilds the grid from the current equipment list, then advances currentPage and requests
    /// the next page if one remains. Each page response comes back through cmdCallBack and Update
    /// to this method again.
    /// </summary>
    public void setAdapter()
    {
        clearParaentOldItems();
        EquipReinforceInfo elist = EquipReinforceInfo.getInstance();

        if (elist == null || elist.m == null)
        {
            Debug.LogWarning("  CtrlReforceList bean NULL ,return in class CtrlReforceList.cs ");
            return;
        }
        List<GoodEquip> goods = elist.m.equip;
        float left = -0.7f;
        float top = -0.2720463f;


        float right = 0f;
        float bottom = -1.112045f;

        // Cell pitch is 0.7 to the right and -0.84 per row, so rows run downward from top.
        float sizeWidth = (right - left);
        float sizeHeight = (bottom - top);

        float scale = 1;

        int fixNum = goods.Count;
        // An empty list only shows a toast. The try block swallows a missing "labeltoast" object.
        if (fixNum <= 0)
        {
            try
            {
                var go = GameObject.FindGameObjectWithTag("labeltoast");
                ToastLabel a = go.GetComponent<ToastLabel>();
                a.startToastChat("无装备,赶紧到商铺买几样吧!");
            }
            catch (Exception es)
            {
            }
        }
        if (null != goods)
        {

            for (int i = 0; i < fixNum; i++)
            {
                GoodEquip item = goods[i];

                if (null != item)
                {
                    GameObject clone = (GameObject)GameObject.Instantiate(this.itemPrefab);
                    clone.SetActive(true);
                    clone.transform.parent = this.itemParentObj.transform;
                    // The name "good"+storeid is what updateClickedItemInList parses. The button
                    // is renamed "goodbtn"+index, which also begins with "good".
                    clone.name = "good" + item.storeid;
                    UIButton posn = clone.GetComponentInChildren<UIButton>();
                    posn.gameObject.name = "goodbtn" + i;

                    // Three columns. For example, i = 4 gives column 1, row 1, so x = -0.7 + 0.7 =
                    // 0 and y = -0.272 - 0.84 = -1.112.
                    int columnIndex = i % 3;
                    int line = i / 3;
                    clone.transform.localScale = new Vector3(1, 1, 1);
                    clone.transform.localPosition = new Vector3(left + columnIndex * sizeWidth, top + line * sizeHeight, 0);

                    setItem(clone, item);
                }
            }

            int totalnum = elist.m.numCount;
            int temp = totalnum % 8;
            int div = totalnum / 8;

            // This is the number of pages, rounded up. A total of 20 gives temp 4 and div 2, so
            // maxpage is 3. Pages 1 and 2 are then requested by successive calls, and after the
            // third page currentPage reaches 3 and no further request is sent.
            int maxpage = temp > 0 ? div + 1 : div;
            if (currentPage < maxpage)
            {
                Debug.Log(" ***当前第几页 强化：numcount:" + totalnum + "  temp:" + temp + "  div:" + div + "   currentPage:"
                    + currentPage + "   共：" + maxpage + "      goodFilterType:" + QiangHua.goodFilterType);
                currentPage++;
                if (currentPage < maxpage)
                {
                    DParsetItem.getInstance().handler += cmdCallBack;
                    CMDGood.cmdReforceInit(QiangHua.goodFilterType, currentPage, 8);
                }
            }

            //修复  材料装备 上 icon未load 问题
        }

        // Runs after each rebuild, including when the list is empty.
        checkIcon();
    }



    //如果 没有加载完，重新load
    private void checkIcon()
    {
        // Adds LoadMaterialGoodIcon to the item parent the first time it is needed, then asks it
        // to check and fix the item icons.
        if (null != this.itemParentObj)
        {
            LoadMaterialGoodIcon io = itemParentObj.GetComponent<LoadMaterialGoodIcon>();

            if (null == io)
            {
                io = itemParentObj.AddComponent<LoadMaterialGoodIcon>();
            }
            io.checkAndFixMaterial();
        }
    }



    //更新 clicked 那个 或 GOOD.GOODID 相同的 Item
    private void updateClickedItemInList()
    {
        // Finds the list entry for ClickReforceItem.clickedID and redraws it with the latest data.
        // Only the first match is updated.
        Transform[] childList = (Transform[])this.itemParentObj.GetComponentsInChildren<Transform>();


        foreach (Transform c in childList)
        {
            if (null != c)
            {
                if (c.gameObject.name.StartsWith("good"))
                {
                    // Takes the part after "good". Buttons named "goodbtnN" leave "btnN", which
                    // the check below skips, so only item clones are parsed.
                    string sid = c.gameObject.name.Substring("good".Length);
                    // Any name that does not parse as a number is ignored by the empty catch.
                    try
                    {
                        if (!sid.StartsWith("b"))
                        {
                            int gid = int.Parse(sid);
                            if (gid == ClickReforceItem.clickedID)
                            {
                                Debug.Log("   更新列表中 强化后的ITEM");
                                EquipReinforceInfo elist = EquipReinforceInfo.getInstance();
                                GoodEquip reinfoceGE = elist.getGoodEquipByID(ClickReforceItem.clickedID);

                                setItem(c.gameObject, reinfoceGE);
                                break;
                            }
                        }
                    }
                    catch (Exception es)
                    {
                    }
                }
            }
        }
    }


    /// <summary>
    /// Fills one list entry from child labels and sprites, matched by name. The name and level are
    /// wrapped in the colour tag for the item's quality.
    /// </summary>
    private void setItem(GameObject obj, GoodEquip ge)
    {
        UILabel[] tts = obj.GetComponentsInChildren<UILabel>();
        foreach (UILabel t in tts)
        {
            String color = "[" + GoodEquip.getStringColorOfEquipByQuality(ge.quality) + "]";

            switch (t.gameObject.name)
            {
                case "Label_ChaKan":
                    t.text = "强化";
                    break;
                case "Label_Lv":
                    if (ge != null)
                    {
                        t.text = color + ge.getLevelDes();
                    }
                    else
                    {
                        t.text = string.Empty;
                    }
                    break;
                case "Label_Name":
                    if (ge != null)
                    {
                        t.text = color + ge.equipname;
                    }
                    else
                    {
                        t.text = string.Empty;
                    }
                    break;
            }
        }


        UISprite[] sprList = obj.GetComponentsInChildren<UISprite>();
        foreach (UISprite spr in sprList)
        {
            if (spr.gameObject.name == "icon")
            {
                if (ge != null)
                {
                    spr.spriteName = ge.pic;
                }
                else
                {
                    // A null item falls back to a fixed sprite name.
                    spr.spriteName = "wj_buzhen_yes";
                }
            }
        }
    }


    /// <summary>
    /// 设置 强化装备 显示的值
    /// </summary>
    /// <param name="objCommonQiangHua"></param>
    public void setReforceItem(GameObject objCommonQiangHua)
    {
        // Redraws the detail panel for the clicked item. If clickedID no longer resolves to an
        // item, the panel is left unchanged.
        EquipReinforceInfo elist = EquipReinforceInfo.getInstance();
        GoodEquip reinfoceGE = elist.getGoodEquipByID(ClickReforceItem.clickedID);

        if (reinfoceGE != null)
        {
            UILabel[] ts = objCommonQiangHua.GetComponentsInChildren<UILabel>();
            UISprite[] sprites = objCommonQiangHua.GetComponentsInChildren<UISprite>();
            UIButton[] btns = objCommonQiangHua.GetComponentsInChildren<UIButton>();

            foreach (UISprite sp in sprites)
            {
                if (sp.gameObject.name == "icon_good")
                {
                    sp.spriteName = reinfoceGE.pic;
                    break;
                }
            }

            foreach (UIButton b in btns)
            {
                if (null != b)
                {
                    if (b.gameObject.name == "btnClearCD")
                    {
                        Vector3 ps = b.gameObject.transform.localPosition;
                        // A cooldown above 900 keeps the clear button at z 0. Otherwise it is
                        // pushed to z 999999 rather than deactivated, the same treatment given to
                        // the checkbox below.
                        if (elist.m.cd > 900)
                        {
                            b.gameObject.transform.localPosition = new Vector3(ps.x, ps.y, 0);
                        }
                        else
                        {
                            b.gameObject.transform.localPosition = new Vector3(ps.x, ps.y, 999999);
                        }
                        break;

                    }
                }
            }

            UICheckbox[] ss = objCommonQiangHua.GetComponentsInChildren<UICheckbox>();
            foreach (UICheckbox chechbox in ss)
            {
                if (null != chechbox)
                {
                    if (chechbox.gameObject.name == "CheckboxUseGold")
                    {
                        Vector3 ps = chechbox.gameObject.transform.localPosition;

                        // The paid-success checkbox needs VIP 3 or higher. It is active only while
                        // magic is below 100, so magic 100 hides it.
                        if (PlayerGameData.getInstance().m.player.vip >= 3)
                        {
                            if (100 - elist.m.magic > 0)
                            {
                                chechbox.gameObject.SetActive(true);
                            }
                            else
                            {
                                chechbox.gameObject.SetActive(false);
                            }
                            chechbox.gameObject.transform.localPosition = new Vector3(ps.x, ps.y, 0);
                        }
                        else
                        {
                            // It is unticked before being moved away, so clickBtnReforce reads
                            // false for players below VIP 3.
                            chechbox.isChecked = false;
                            chechbox.gameObject.transform.localPosition = new Vector3(ps.x, ps.y, 999999);
                        }
                        break;
                    }
                }
            }

            string color = "[ffffff]";
            if (reinfoceGE != null)
            {
                color = "[" + GoodEquip.getStringColorOfEquipByQuality(reinfoceGE.quality) + "]";
            }
            string coldefault = "[ffffff]";
            foreach (UILabel t in ts)
            {
                switch (t.gameObject.name)
                {
                    case "Label_1MingCheng":
                        t.text = coldefault + "名称:";
                        break;
                    case "Label_2JiBie":
                        t.text = coldefault + "等级:";
                        break;
                    case "Label_3ZhuShu":
                        t.text = coldefault + "主属:";
                        break;
                    case "Label_4FuShu":
                        t.text = coldefault + "副属:";
                        break;
                    case "Label_5WuJiang":
                        t.text = coldefault + "英雄:";
                        break;
                    case "Label_6ShuoMing":
                        t.text = coldefault + "说明:";
                        break;
                    case "Label_JiangJiJiaGe":
                        t.text = coldefault + "降级获得:";
                        break;
                    case "Label_MaiChu":
                        t.text = coldefault + "升级";
                        break;
                    case "Label_reforceneed"://升级所需
                        t.text = coldefault + "升级所需:";
                        break;

                    case "Label_JiangJi":
                        t.text = coldefault + "降级";
                        break;
                    case "VLabel_1MingCheng":
                        t.text = color + reinfoceGE.equipname;
                        break;
                    case "VLabel_2JiBie":
                        t.text = color + reinfoceGE.equipstagename + reinfoceGE.equiplevel + "星";
                        break;
                    case "VLabel_3ZhuShu":
                        t.text = color + Equipment.getMainAttrDes(reinfoceGE.equiptype) + reinfoceGE.attribute;
                        break;
                    case "VLabel_4FuShu":
                        t.text = color + "生命+" + reinfoceGE.hp;
                        break;
                    case "VLabel_5WuJiang":
                        t.text = color + string.Format("英雄{0}级以上可装备", reinfoceGE.equiplimitlv);
                        break;
                    case "VLabel_JiangJiHuoDe":
                        t.text = color + reinfoceGE.degradecoppercost + "银币";
                        break;
                    case "VLabel_ShengJiJiaGe":
                        t.text = color + reinfoceGE.coppercost + "银币";
                        break;
                    case "VLabel_6ShuoMing":
                        // The displayed success rate is magic itself. magicstate 1 reads as
                        // rising, and any other value as falling.
                        int magic = elist.m.magic;
                        int potion = elist.m.magicstate;//    [00ff00] 绿 [-]
                        t.text = string.Empty + string.Format("魔力值[00ff00]{0}[-] [00ff00]{1}[-]中,当前升级成功率[7070ff]{2}%[-]", magic
                            , potion == 1 ? "上升" : "下降", magic);
                        break;
                    case "VLabel_CheckBox":
                        // The diamond cost is what remains to 100. For example, magic 65 gives 35
                        // diamonds.
                        t.text = string.Format("花费[00ff00]{0}钻石[-]100%成功", 100 - elist.m.magic);
                        break;
                    case "VLabel_ReforceCD":
                        // Stops any earlier updateCD timer on this component before possibly
                        // starting a new one, so repeated refreshes do not stack countdowns.
                        base.CancelInvoke();
                        labelCD = t;
                        if (elist.m.cd >= 999)
                        {
                            t.text = "冷却时间" + CDPannelEntity.getTimeByMillSecords(elist.m.cd);
                            // Ticks once a second, starting one second from now.
                            base.InvokeRepeating("updateCD", 1, 1);
                        }
                        else
                        {
                            t.text = string.Empty;
                        }
                        break;
                }
            }
        }
    }


    /// <summary>
    /// Counts cd down by 1000 per tick after showing it. For cd 2500, the label shows 2500, then
    /// 1500, then 500. On that last tick cd is 500, which is not above 900, so it becomes 0, the
    /// label is emptied and the timer stops.
    /// </summary>
    private void updateCD()
    {
        EquipReinforceInfo elist = EquipReinforceInfo.getInstance();

        if (null != labelCD)
        {
            labelCD.text = "冷却时间" + CDPannelEntity.getTimeByMillSecords(elist.m.cd);

            if (elist.m.cd > 900)
            {
                elist.m.cd -= 1000;
            }
            else
            {
                elist.m.cd = 0;
                labelCD.text = string.Empty;
                base.CancelInvoke();
            }
        }
        else
        {
            // Without the label the countdown does not advance, and the timer keeps firing.
            Debug.LogWarning("labelCD   NULL  can not updateCD;");
        }
    }
}
