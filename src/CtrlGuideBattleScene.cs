/*
 * Drives guideStep 2 of the tutorial, the battle stage, as a state machine over the shared
 * GuideDat.guideCount. Each frame Update calls doGuide2, which builds or reuses the static guide
 * dialog for the current count and then clears flag, so each prompt is set up once. This object is
 * passed as the listener to the dialog. doUIClose and doUIClickTarget move guideCount forward and
 * set flag back to 1, so the next frame shows the next prompt. The counts run 2, 20, 3, 4, 5, 6,
 * 7, 8, 9. Leaving count 9 returns the tutorial to step 1 and loads the s_loading scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  玩家城市征战控制类
/// </summary>
public class CtrlGuideBattleScene : MonoBehaviour, GuideUIListener
{
    //引导控制
    private static CtrlGuideDialog mCtrl = null;


    /// <summary>
    /// Holds the scene load that loadLoading starts.
    /// </summary>
    private AsyncOperation asynOper;

    /// <summary>
    /// Gate for doGuide2. 1 means the prompt for the current guideCount still has to be built; 0
    /// means it is on screen and waiting for a callback. Static, so all instances share it.
    /// </summary>
    static int flag = 1;

    void Start()
    {
        Debug.LogWarning("CtrlGuideBattleScene.Start征战引导    " + GuideDat.tolog());
        // Reset here so the first Update after the component starts builds the prompt for whatever
        // count GuideDat already holds.
        flag = 1;
    }
    void Update()
    {
        if (!GameSetting.ISRUN_GUIDE)
        {
            return;
        }
        if (GuideDat.guideStep == 2)//征战引导
        {
            // Counts of 999 or higher stop doGuide2 from being called at all.
            if (GuideDat.guideCount < 999)
                doGuide2();
        }
    }
    
    /// <summary>
    /// 底层UI关闭后调用
    /// </summary>
    public void doUIClose()
    {
        
        // Only step 2 reacts to a close; in any other step the event is just logged.
        if (GuideDat.guideStep == 2)//征战引导
        {
            doClickClose_2();
        }
        
        Debug.LogWarning("CtrlGuideMainCity.doUIClose主城引导    " + GuideDat.tolog());

    }

    /// <summary>
    /// 选中了具体物品后
    /// </summary>
    public void doUIClickTarget()
    {
        if (GuideDat.guideStep == 2)//征战引导
        {
            doClickTarget_2();
        }

        Debug.LogWarning("CtrlGuideMainCity.doUIClickTarget主城引导    " + GuideDat.tolog());

    }

    //征战--引导
    private void doGuide2()
    {
        // Returning while flag is 0 keeps the dialog from being set up again on every frame.
        if (flag != 1 || GuideDat.guideStep != 2)
        {
            return;
        }
        if (GuideDat.guideCount == 2)//"点击地图左下角的征战图标进入征战界面"
        {
            flag = 0;//判断点击坐标允许与否的标志，只是平滑过渡阶段使用 
            string txt = GuideDat.getValue("guide_0_1");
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

            CSUIZZMapControl.initMapPosition(-106.5168f, -68.33212f);

            
        }
        else if (GuideDat.guideCount == 20)//"点击地图左下角的征战图标进入征战界面"
        {
            flag = 0;//判断点击坐标允许与否的标志，只是平滑过渡阶段使用 
            string txt = GuideDat.getValue("guide_0_2");
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this, false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                mCtrl.setTextOnly();
                mCtrl.setDialogPosition(0f, 100f);
            }
            CSUIZZMapControl.initMapPosition(-106.5168f, -68.33212f);
        }
        else if (GuideDat.guideCount == 3)
        {
            flag = 0;
            //关闭上一提示内容
            if (null != mCtrl)
            {
                // Unlike the other counts, count 3 destroys the text-only dialog left from counts
                // 2 and 20, so the arrow and click area go onto a newly created dialog.
                mCtrl.destroyUI();
                mCtrl = null;
            }
            //再重新初始化下一提示内容
            string txt = GuideDat.getValue("guide_0_3");
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this, false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                // This prompt waits for a click on the highlighted area. doClickTarget_2 then sets
                // count 4 and destroys the dialog.
                mCtrl.setArrowPosition(1, GuideHelper.getArrowBattleItem1());
                mCtrl.setClickArea(0, GuideHelper.getBOXPosBattleItem1(), new Vector3(3f, 4f, 0f));
                mCtrl.setDialogPosition(0f, 100f);
            }
        }
        else if (GuideDat.guideCount == 4)//"选择1区1级标标识的区域进行征战（当前不用判断该地图是否开放）"
        {
            flag = 0;
            string txt = GuideDat.getValue("guide_1_33");
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this, false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                mCtrl.setArrowPosition(2, GuideHelper.getArrowBattleAttackBtn());
                mCtrl.setClickArea(0, GuideHelper.getBOXPosBattleAttackBtn(), new Vector3(3f, 1f, 0f));
                mCtrl.setDialogPosition(0f, -88f);
            }

           
            // Opens the battle detail menu on id 1101, the same armyid that doClickTarget_2 passes
            // to Attack at this count. If the menu is missing, only an error is logged.
            if (null != ClickArmy.detailUIMenu)
            {
                ClickArmy.detailUIMenu.setVisble(1101);//征战地图，显示1区1级地图
            }
            else
            {
                Debug.LogError("征战二级UI NULL");
            }
        }
        else if (GuideDat.guideCount == 5)//"点击此战斗图标开始征战"
        {
            flag = 0;
            string txt = GuideDat.getValue("guide_0_11");
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this,false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                mCtrl.setTextOnly();
                mCtrl.setDialogPosition(0f, 0f);
            }

        }
        else if (GuideDat.guideCount == 6)//"点击此战斗图标开始征战". 改为;对话1
        {
            flag = 0;
            string txt = GuideDat.getValue("guide_1_35");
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
        else if (GuideDat.guideCount == 7)//"点击此战斗图标开始征战". 改为;对话2
        {
            flag = 0;
            string txt = GuideDat.getValue("guide_1_36");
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
        else if (GuideDat.guideCount == 8)//"点击此战斗图标开始征战". 改为;对话3
        {
            flag = 0;
            string txt = GuideDat.getValue("guide_1_37");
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
        else if (GuideDat.guideCount == 9)//最后1次战斗回合时，引导用户点击取消
        {
            flag = 0;
            string txt = GuideDat.getValue("guide_1_38");
            if (null == mCtrl)
            {
                mCtrl = MainCityControl.setGuideDialog(txt, this, false);
            }
            if (null != mCtrl)
            {
                mCtrl.setData(txt, true, 0f, 0f, this);
                mCtrl.setArrowPosition(4, GuideHelper.getArrowGotoMainBtn());
                mCtrl.setClickArea(1, GuideHelper.getBOXPosGotoMainBtn(), new Vector3(2f, 2f, 0f));
                mCtrl.setDialogPosition(0f, 0f);
            }
            // Count 9 is the only prompt that also adds a ClickMainBtn component to this object.
            gameObject.AddComponent<ClickMainBtn>();

        }
    }

    //对话框中的 -征战-引导阶段-关闭处理
    void doClickClose_2()
    {
        // Closing moves the text-only prompts forward: 2 to 20 to 3, and 5 to 6 to 7 to 8 to 9.
        // Counts 3 and 4 need a target click instead and are only logged here.
        if (GuideDat.guideCount == 2)
        {
            GuideDat.guideCount = 20;
            flag = 1;

        }
        else if (GuideDat.guideCount == 20)
        {
            GuideDat.guideCount = 3;
            flag = 1;

        }
        else if (GuideDat.guideCount == 5)
        {
            GuideDat.guideCount = 6;
            flag = 1;

        }
        else if (GuideDat.guideCount == 6)
        {
            GuideDat.guideCount = 7;
            flag = 1;

        }
        else if (GuideDat.guideCount == 7)
        {
            GuideDat.guideCount = 8;
            flag = 1;

        }
        else if (GuideDat.guideCount == 8)
        {
            GuideDat.guideCount = 9;
            flag = 1;
        }
        else if (GuideDat.guideCount == 9)
        {
            // Closing at count 9 does the same as clicking the target at count 9. The local step
            // goes back to 1 with count 0, then cmdChangeGuideStep(1) and cmd11102 are called.
            // CtrlLoading.stateToLoading is set to 1 before the scene load starts, and the player
            // record's guidestep becomes 1.
            GuideDat.guideStep = 1;
            GuideDat.guideCount = 0;
            CMDMainCity.cmdChangeGuideStep(1);
            CMDMainCity.cmd11102();
            CtrlLoading.stateToLoading = 1;
            StartCoroutine(loadLoading());
            PlayerGameData.getInstance().m.player.guidestep = 1;

        }
        else
        {
            DDebug.Log("    无响应逻辑doClickClose_2     " + GuideDat.tolog());
        }


    }

    /// <summary>
    /// Starts an asynchronous load of the s_loading scene and yields on the operation, so the
    /// coroutine ends when loading completes.
    /// </summary>
    IEnumerator loadLoading()
    {
        asynOper = Application.LoadLevelAsync("s_loading");
        yield return asynOper;
    }

    /// <summary>
    /// 对话框中的 -征战-引导阶段-点击目标处理
    /// </summary>
    void doClickTarget_2()
    {
        // At count 3 the dialog is destroyed and flag is set, so count 4 builds a new dialog with
        // its own arrow and click area.
        if (GuideDat.guideCount == 3)
        {
            GuideDat.guideCount = 4;
            flag = 1;

            mCtrl.destroyUI();
            mCtrl = null;

        }
        else if (GuideDat.guideCount == 4)//"选择1区1级标标识的区域进行征战（当前不用判断该地图是否开放）"
        {
            // Starts an attack on army 1101 with type 1, matching the map opened at count 4, then
            // sets count 5.
            CtrlBattleScene11.Attack(new Army() { armyid = 1101, type = 1 });
            GuideDat.guideCount = 5;

        }
        else if (GuideDat.guideCount == 9)//;点完--取消，回到主城
        {
            GuideDat.guideStep = 1;
            GuideDat.guideCount = 0;
            CMDMainCity.cmdChangeGuideStep(1);
            CMDMainCity.cmd11102();
            CtrlLoading.stateToLoading = 1;
            StartCoroutine(loadLoading());
            PlayerGameData.getInstance().m.player.guidestep = 1;
            


        }
        else
        {
            DDebug.Log("    无响应逻辑doClickTarget_2     " + GuideDat.tolog());
        }
      
    }
}
