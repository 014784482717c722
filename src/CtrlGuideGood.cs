/*
 * Runs two tutorial stages on the goods screens, one after the other. Step 13 walks the player
 * through buying an item from the shop, and step 14 through reinforcing an item. Update calls
 * doGuide13 or doGuide14 only while the static flag is 1. Each branch shows the static dialog for
 * the current GuideDat.guideCount and sets flag to 0, and the listener callbacks doUIClose and
 * doUIClickTarget move guideCount forward and set flag back to 1. Step 13 count 2 and step 14
 * count 4 act without waiting and advance on their own. At the end of step 13 a new component is
 * put on the CameraMap camera, which runs step 14 and finally removes itself.
 */
using UnityEngine;
using System;

/// <summary>
///  玩家城市物品控制类
/// </summary>
public class CtrlGuideGood : MonoBehaviour, GuideUIListener
{
    //引导控制
    private static CtrlGuideDialog mCtrl = null;

    /// <summary>
    /// Static like mCtrl, so the component added to CameraMap at the end of step 13 sees the value
    /// set there.
    /// </summary>
    static int flag = 1;

    void Start()
    {
        Debug.LogWarning("CtrlGuideGood.Start  物品引导    " + GuideDat.tolog());
        GuideDat.initGuideData();
        
        // Entering step 13 always restarts it from count 0. For any other step the stored count
        // and flag are left alone, so the component added to CameraMap keeps the step-14 count 0
        // set just before it was added.
        if (GuideDat.guideStep == 13)
        {
            GuideDat.guideCount = 0;
            flag = 1;
        }
                
    }
    void Update()
    {
        if (!GameSetting.ISRUN_GUIDE)
        {
            return;
        }
        // Checked here as well as inside doGuide13 and doGuide14, so nothing runs while a prompt
        // is waiting for a callback.
        if (flag == 1)
        {
            if (GuideDat.guideStep == 13)//13 装备引导
            {
                if (GuideDat.guideCount < 999)
                    doGuide13();
            }
            else if (GuideDat.guideStep == 14)
            {
                if (GuideDat.guideCount < 999)
                    doGuide14();
            }
        }
    }

    /// <summary>
    /// 底层UI关闭后调用
    /// </summary>
    public void doUIClose()
    {
        // Sends the close to the handler for the current step; steps other than 13 and 14 are only
        // logged.
        if (GuideDat.guideStep == 13)
        {
            doClickClose_13();
        }
        else if (GuideDat.guideStep == 14)
        {
            doClickClose_14();
        }
        DDebug.LogWarning("CtrlGuideGood.doUIClose引导    " + GuideDat.tolog());

    }

    /// <summary>
    /// 选中了具体物品后
    /// </summary>
    public void doUIClickTarget()
    {           
        if (GuideDat.guideStep == 13)
        {
            doClickTarget_13();
        }
        else if (GuideDat.guideStep == 14)
        {
            doClickTarget_14();
        }
        DDebug.LogWarning("CtrlGuideGood.doUIClickTarget引导    " + GuideDat.tolog());

    }

    //装备--引导
    private void doGuide13()
    {
        if (flag != 1 || GuideDat.guideStep != 13)
        {
            return;
        }
        if (GuideDat.guideCount == 0)//"点击商店，购买高级装备"
        {
            flag = 0;//判断点击坐标允许与否的标志，只是平滑过渡阶段使用 
            // Unlike most prompts, this text is fixed in the code rather than read through
            // GuideDat.getValue.
            string txt = "点击框中要购买装备";
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this, false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                mCtrl.setArrowPosition(3, GuideHelper.getArrowGoodShopItem1());
                // Highlights a 3 by 3.7 area around the first shop item. Step 14 count 2 uses the
                // same arrow and area again.
                mCtrl.setClickArea(0, GuideHelper.getBOXGoodShopItem1(), new Vector3(3f, 3.7f, 0f));
                mCtrl.setDialogPosition(0f, -117f);
            }
        }
        else if (GuideDat.guideCount == 1)//"点击购买按钮";装备--引导
        {
            flag = 0;//判断点击坐标允许与否的标志，只是平滑过渡阶段使用
            // Selects shop item 1 through ClickGoodInShopItem's static fields before the buy
            // button is highlighted.
            ClickGoodInShopItem.clickedID = 1;
            ClickGoodInShopItem.m = 1;
            string txt = GuideDat.getValue("guide_1_333");
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this, false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                mCtrl.setArrowPosition(1, GuideHelper.getArrowBtnBuyGood());
                mCtrl.setClickArea(0, GuideHelper.getBOXBtnBuyGood(), new Vector3(3f, 1f, 0f));
                mCtrl.setDialogPosition(0f, 0f);
            }
        }
        else if (GuideDat.guideCount == 2)//此时为引导玩家点击[购买],后自动购买。点略引导对话框。 
        {
            flag = 0;//判断点击坐标允许与否的标志，只是平滑过渡阶段使用
            if (null != mCtrl)
            {
                mCtrl.destroyUI();
                mCtrl = null;
            }


            // Buys the selected item on the player's behalf along the chain: the object tagged
            // subPanelGood, its Good component, ShangDian_List, then CtrlGoodShopList.buyGood. Any
            // exception along the chain is caught and ignored, and the guide moves to count 3
            // either way.
            try
            {
                GameObject tmpParentGO = GameObject.FindGameObjectWithTag("subPanelGood");
                Good tmpGood = tmpParentGO.GetComponent<Good>();
                CtrlGoodShopList tmpShopList = tmpGood.ShangDian_List.GetComponent<CtrlGoodShopList>();
                tmpShopList.buyGood();
            }
            catch (Exception)
            {
                
            }

            // Setting count 3 with flag 1 here means the next frame shows the purchase-success
            // prompt without waiting for a click.
            GuideDat.guideCount = 3;
            flag = 1;
        }
        else if (GuideDat.guideCount == 3)//"3.物品购买成功关闭购买界面"
        {
            flag = 0;//判断点击坐标允许与否的标志，只是平滑过渡阶段使用
            
            // A text-only prompt; closing it makes doClickClose_13 move to count 4.
            string txt = GuideDat.getValue("guide_1_444");
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this, false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                mCtrl.setTextOnly();
            }
            
        }
        else if (GuideDat.guideCount == 4)//"3.物品购买成功关闭购买界面"
        {
            flag = 0;//判断点击坐标允许与否的标志，只是平滑过渡阶段使用
            if (null != mCtrl)
            {
                mCtrl.destroyUI();
                mCtrl = null;
            }
            //返回内场
            GameObject tmpParentGO = GameObject.FindGameObjectWithTag("subPanelGood");
            // Removes the guide component from the subPanelGood object, which may be this very
            // component. Unity runs Destroy at the end of the frame, so the rest of this branch
            // still executes.
            if (null != tmpParentGO)
            {
                CtrlGuideGood tmpCtrlGuideGood = tmpParentGO.GetComponent<CtrlGuideGood>();
                if (null != tmpCtrlGuideGood)
                {
                    Destroy(tmpCtrlGuideGood);
                }
                tmpParentGO = null;
            }
            ClickBtnHomeoffice.m = 1;
            // Searches the enabled cameras for one named CameraMap, and only the first match is
            // changed. If none is found, step, count and flag are not updated.
            Camera[] clist = Camera.allCameras;
            foreach (var d in clist)
            {
                if (d.gameObject.name == "CameraMap")
                {
                    //跳到内场背后
                    d.transform.localPosition = new Vector3(-175.3357f, 5f, 0f); ;
                    CtrlGuideGood tmpCtrlGuideGood = d.gameObject.GetComponent<CtrlGuideGood>();
                    if (null != tmpCtrlGuideGood)
                    {
                        Destroy(tmpCtrlGuideGood);
                    }
                    // tmpCtrlGuideGood is set to null just before the check, so a new
                    // CtrlGuideGood is always added to CameraMap. Step 14 is set before
                    // AddComponent, and again after it together with count 0 and flag 1. This lets
                    // the new component start at the first reinforce prompt.
                    GuideDat.guideStep = 14;
                    
                    tmpCtrlGuideGood = null;

                    if (null == tmpCtrlGuideGood)
                    {
                        d.gameObject.AddComponent<CtrlGuideGood>();
                    }
                    GuideDat.guideStep = 14;
                    GuideDat.guideCount = 0;
                    flag = 1;
                    break;
                }
            }
            
            
            
        }
        
       
    }
    
    //装备-引导
    private void doClickClose_13()
    {
        // Only the purchase-success prompt at count 3 moves forward on close; the other counts
        // need a target click.
        if (GuideDat.guideCount == 3)//"3.物品购买成功关闭购买界面"
        {
            GuideDat.guideCount = 4;
            flag = 1;
        }

        else
        {
            DDebug.Log("    无响应逻辑 doClickClose_13     " + GuideDat.tolog());
        }


    }

    //装备-引导
    void doClickTarget_13()
    {
        // Target clicks move count 0 to 1 and destroy the dialog, then 1 to 2, then 2 to 3 and
        // destroy the dialog.
        if (GuideDat.guideCount == 0)
        {
            GuideDat.guideCount = 1;
            flag = 1;

            mCtrl.destroyUI();
            mCtrl = null;
            
        }
        else if (GuideDat.guideCount == 1)
        {
            GuideDat.guideCount = 2;
            flag = 1;

        }
        else if (GuideDat.guideCount == 2)//"关闭购买界面"
        {
            GuideDat.guideCount = 3;
            flag = 1;
            mCtrl.destroyUI();
            mCtrl = null;

        }

        else
        {
            DDebug.Log("    无响应逻辑 doClickTarget_13     " + GuideDat.tolog());
        }

    }

    /////////////////////引导装备-强化/////////////////////////////
    /// <summary>
    /// 强化界面-引导
    /// </summary>
    private void doGuide14()
    {
        if (flag != 1 || GuideDat.guideStep != 14)
        {
            return;
        }
        if (GuideDat.guideCount == 0)//"好了，你已经完成装备返厂的引导工作"
        {
            flag = 0;//判断点击坐标允许与否的标志，只是平滑过渡阶段使用 
            // Destroys any dialog left over from step 13 before showing the step-14 intro text.
            if (null != mCtrl)
            {
                mCtrl.destroyUI();
                mCtrl = null;
            }

            string txt = GuideDat.getValue("guide_5_0");
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this, false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                mCtrl.setTextOnly();
                mCtrl.setDialogPosition(0f, 0f);
            }
            
        }

        else if (GuideDat.guideCount == 1)//"按钮[强化]";装备强化--引导
        {
            flag = 0;//判断点击坐标允许与否的标志，只是平滑过渡阶段使用  

            string txt = "点击[强化]按钮";
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this, false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                mCtrl.setArrowPosition(2, GuideHelper.getArrowMainBtnReinforce());
                mCtrl.setClickArea(0, GuideHelper.getBOXPosMainBtnReinforce(), new Vector3(2.2f, 0.7f, 0f));
                mCtrl.setDialogPosition(0f, 0f);
            }
            //如果强化地图本不显示状态，则将其显示
            GameObject tmpMapPanel = GameObject.Find("Panel_Map");
            CSBuildingMenu tmpCSBuildingMenu = tmpMapPanel.GetComponent<CSBuildingMenu>();
            if (null != tmpCSBuildingMenu && !tmpCSBuildingMenu.isShowing())
            {
                tmpCSBuildingMenu.setVisble(6);
            }
            tmpCSBuildingMenu = null;
            tmpMapPanel = null;
           
        }
        else if (GuideDat.guideCount == 2)//"按钮[强化]";装备强化--引导
        {
            flag = 0;//判断点击坐标允许与否的标志，只是平滑过渡阶段使用  

            string txt = "点击图示框框中要强化的装备";
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this, false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                mCtrl.setArrowPosition(3, GuideHelper.getArrowGoodShopItem1());
                mCtrl.setClickArea(0, GuideHelper.getBOXGoodShopItem1(), new Vector3(3f, 3.7f, 0f));
                mCtrl.setDialogPosition(0f, -111f);
            }
            // Calls setGood(1, 2) on the control held by ClickMainBtn.mMainCityControl, then hides
            // the building menu opened at count 1.
            ClickMainBtn.mMainCityControl.setGood(1, 2);
            //关闭强化入口地图
            GameObject tmpMapPanel = GameObject.Find("Panel_Map");
            CSBuildingMenu tmpCSBuildingMenu = tmpMapPanel.GetComponent<CSBuildingMenu>();
            tmpCSBuildingMenu.setGone();
            tmpCSBuildingMenu = null;
            tmpMapPanel = null;
        }
        else if (GuideDat.guideCount == 3)//"4, 选择第一个，执行强化功能",底图对话框为;按下强化按钮!
        {
            flag = 0;//判断点击坐标允许与否的标志，只是平滑过渡阶段使用  
            

            //找到玩家列表中的物品
            try
            {
                GameObject ggParentGO = GameObject.Find("QiangHua_List");
                CtrlReforceList ctrlReforceList = ggParentGO.GetComponent<CtrlReforceList>();
                
                UIButton[] atBtn = ctrlReforceList.itemParentObj.GetComponentsInChildren<UIButton>();
                
                for (int i = 0; i < atBtn.Length; i++)
                {
                    string tmpDetaridenameParent = atBtn[i].transform.parent.gameObject.name;
                    string subNameTmp = tmpDetaridenameParent.Substring("good".Length);
                    int goodIDTemp = int.Parse(subNameTmp);
                    if (goodIDTemp > 0)
                    {
                        ClickReforceItem.clickedID = goodIDTemp;
                    }
                }
                atBtn = null;
                ctrlReforceList = null;
                ggParentGO = null;

            }
            catch (Exception)
            {
                Debug.LogWarning("  引导时 取强化列表的第一个ITEM时错误 ");
                ClickReforceItem.clickedID = 1;
            }
            // Set to 1 whether or not the lookup above succeeded.
            ClickReforceItem.m = 1;
            
            string txt = "请点击升级按钮";
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this, false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                mCtrl.setArrowPosition(2, GuideHelper.getArrowBtnUpdateGood());
                mCtrl.setClickArea(0, GuideHelper.getBOXBtnUpdateGood(), new Vector3(3f, 1f, 0f));
                mCtrl.setDialogPosition(0f, 150f);
            }

        }
        else if (GuideDat.guideCount == 4)//"4, 选择第一个，执行强化功能"
        {
            flag = 0;

            GameObject tmpQiangHuaList = GameObject.Find("QiangHua_List");
            CtrlReforceList tmpCtrlReforceList = tmpQiangHuaList.GetComponent<CtrlReforceList>();
            // Reinforces the id chosen at count 3, passing false as the second argument. It then
            // moves straight to count 5, so the completion prompt shows on the next frame without
            // a click.
            tmpCtrlReforceList.reinforceGood(ClickReforceItem.clickedID, false);

            GuideDat.guideCount = 5;
            flag = 1;

        }
        else if (GuideDat.guideCount == 5)//"6,强化功能引导完成";好了，你已经完成装备强化。
        {
            flag = 0;//判断点击坐标允许与否的标志，只是平滑过渡阶段使用  

            string txt = GuideDat.getValue("guide_5_2");
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this, false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                mCtrl.setTextOnly();
                mCtrl.setDialogPosition(0f, 0f);
            }
        }
        else if (GuideDat.guideCount == 6)//"点击任意地图准备返回主城"
        {
            flag = 0;
            if (null != mCtrl)
            {
                mCtrl.destroyUI();
                mCtrl = null;
            }
            // Update handles only steps 13 and 14, so setting step 99 stops this guide. The
            // component on CameraMap is then destroyed.
            GuideDat.guideStep = 99;

            Camera[] clist = Camera.allCameras;
            foreach (var d in clist)
            {
                if (d.gameObject.name == "CameraMap")
                {
                    CtrlGuideGood tmpCtrlGuideGood = d.gameObject.GetComponent<CtrlGuideGood>();
                    if (null != tmpCtrlGuideGood)
                    {
                        Destroy(tmpCtrlGuideGood);
                    }
                    tmpCtrlGuideGood = null;
                    break;
                }
            }

        }
        
    }

    //对话框中的 -装备强化-引导阶段-关闭处理
    void doClickClose_14()
    {
        // Count 0 can be left by closing here or by clicking in doClickTarget_14. Both destroy the
        // dialog, so count 1 builds a new one with its arrow. Closing at count 5 leads to the
        // cleanup at count 6.
        if (GuideDat.guideCount == 0)
        {
            GuideDat.guideCount = 1;
            flag = 1;
            mCtrl.destroyUI();
            mCtrl = null;

        }
        else if (GuideDat.guideCount == 5)
        {
            GuideDat.guideCount = 6;
            flag = 1;

            
        }
        else
        {
            DDebug.Log("    无响应逻辑 doClickClose_14     " + GuideDat.tolog());
        }


    }

    /// <summary>
    /// 对话框中的 -装备强化-引导阶段-点击目标处理
    /// </summary>
    void doClickTarget_14()
    {
        DDebug.Log("    *********doClickTarget_14     " + GuideDat.tolog());
        // Target clicks move count 0 to 1 and destroy the dialog, then 1 to 2, keeping the dialog
        // for setData at count 2. They then move 2 to 3 and 3 to 4, destroying the dialog each
        // time.
        if (GuideDat.guideCount == 0)
        {
            GuideDat.guideCount = 1;
            flag = 1;
            mCtrl.destroyUI();
            mCtrl = null;

        }
        else if (GuideDat.guideCount == 1)
        {
            GuideDat.guideCount = 2;
            flag = 1;

        }
        else if (GuideDat.guideCount == 2)//"关闭装备商店购买界面"
        {
            GuideDat.guideCount = 3;
            flag = 1;
            mCtrl.destroyUI();
            mCtrl = null;

        }
        else if (GuideDat.guideCount == 3)//"5.弹出强化操作界面 ，简单引导"
        {
            GuideDat.guideCount = 4;
            flag = 1;
            mCtrl.destroyUI();
            mCtrl = null;

        }
        else
        {
            DDebug.Log("    无响应逻辑 doClickTarget_14     " + GuideDat.tolog());
        }

    }
}
