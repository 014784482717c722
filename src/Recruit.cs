/*
 * Runs the recruit panel of the hero screen. Requests subscribe the static cmdCallBack to the
 * DParserGeneral handler, then go out through CMDGeneral. The callback unsubscribes itself and
 * stores a reply code in rfalg, and Update acts on that code once per frame. A successful recruit
 * or dismissal triggers a train init request, its success chains a recruit init request, and that
 * reply rebuilds the hero list, this panel and the recruit list. Dismissal is confirmed through
 * the shared UICommonTip dialog, which calls doConfirm through UICommonListener. Selection lives
 * in the static clickedGeneralid of Train and ClickZhaoMuListItem.
 */
using UnityEngine;
using System;



public class Recruit : MonoBehaviour, UICommonListener
{

    /// <summary>
    /// Reply codes compared against h in cmdCallBack.
    /// </summary>
    private const int F_TRAIN_INIT_OK = 41100; 
    private const int F_ZHAOMU_INIT_OK = 41200;
    private const int F_ZHAOMU_OK = 41201;
    private const int F_ZHAOMU_FAIL = 41201 * 100;

    private const int F_CLICKGENERAL_OK = 41207;
    private const int F_CLICKGENERAL_FAIL = 41207 * 100;

    private const int F_FIRE_OK = 42105;

    private void Start()
    {
        setTitleLabel();
    }


    /// <summary>
    /// Single pending reply slot read and reset by Update; -1 means nothing is pending and 1 means
    /// show reason.
    /// </summary>
    private static int rfalg = -1;
    private static string reason = string.Empty;


    //UICommonTip 事件
    /** 公用提示的回调信息  当flag 与 回调的值相同时执行  */
    public void doConfirm(int flag, object obj)
    {
        // Acts only for flag 128, the value clickBtnFireGeneral stores in UICommonTip.FLAG before
        // opening the dialog; other flags are ignored.
        if (flag == 128)
        {
            Debug.Log(" 确定要开除英雄   ");
            DParserGeneral.getInstance().handler += cmdCallBack;
			CMDGeneral.cmdFireGeneral(Train.clickedGeneralid);
        }
    }

    public void doCancel()
    {
    }

    void clickBtnFireGeneral()
    {
        Debug.Log("        clickBtnFireGeneral       Train generalid:"
            + Train.clickedGeneralid);

        // Needs a selected hero with a positive id and the shared tip object; otherwise the click
        // does nothing.
        if (Train.clickedGeneralid > 0 && null != MainCityControl.objCommonTips)
        {
            UICommonTip utip = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
            UICommonTip.FLAG = 128; //设置标记
            // The hero is looked up by id only so its name can go into the confirm text.
            General gg = GeneralTranInfo.getInstance().getGeneralByID(Train.clickedGeneralid);
            string strName = string.Format("你确定要解聘英雄[00ff00] [{0} [-]么",
            gg.generalname);
            utip.setTipUIVisble(string.Empty, string.Empty + strName, this);
        }
    }

    //招募英雄
    void clickBtnZhaoMu()
    {
        Debug.Log("        clickBtnZhaoMu        id:"
            + ClickZhaoMuListItem.clickedGeneralid);

		// Refuses with a tip when no recruit candidate is selected.
		if (ClickZhaoMuListItem.clickedGeneralid <= 0)
		{
			Debug.Log("        招募英雄的ID无效     id:" + ClickZhaoMuListItem.clickedGeneralid);
            showTip("请先选择要招募的英雄");
            return;
        }

        try
        {
            // With 5 heroes and maxnum 5 the "no free slot" tip is shown and nothing is sent. Any
            // exception here is only logged, and the request is still sent.
            if (null != GeneralTranInfo.getInstance()
                && GeneralTranInfo.getInstance().m.general.Count >= GeneralZhaoMuData.getInstance().m.maxnum)
            {
                showTip("英雄招募位不足");
                return;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("   ERROR   " + e.Message);
        }

        DParserGeneral.getInstance().handler += cmdCallBack;
		CMDGeneral.cmdZhaoMuGeneral(ClickZhaoMuListItem.clickedGeneralid);
    }
    //底部列表点击
    public static void CMDClickGeneralInZhaoMu(int generalid)
    {
        // Train.clickedGeneralid is later used by Update to highlight this hero in the list.
        Train.clickedGeneralid = generalid;
        DParserGeneral.getInstance().handler += cmdCallBack;
        CMDGeneral.cmdClickGeneralInList(generalid);
    }

    //情况列表 数据
    static void cmdTrainInit()
    {
        // Called from Update after a recruit or dismissal succeeds.
        DParserGeneral.getInstance().handler += cmdCallBack;
        CMDGeneral.cmdTrainInit();
    }

    static void cmdZhaoMuInit()
    {
        DParserGeneral.getInstance().handler += cmdCallBack;
        CMDGeneral.cmdZhaoMuInit();
    }

    //--------------------------
    static void cmdCallBack(int h, int r, object obj)
    {
        Debug.Log("    cmdCallBack   " + h + "   r:" + r);

        // Removed on the first reply, so a chained request must subscribe again, as cmdZhaoMuInit
        // does below.
        DParserGeneral.getInstance().handler -= cmdCallBack;

        // Train init success immediately sends the recruit init request, which re-adds this
        // callback for that reply. Update has no branch for this rfalg value, so it waits to be
        // overwritten.
        if (h == F_TRAIN_INIT_OK && r == 0) //训练初始化成功 继续请求招募
        {
            rfalg = F_TRAIN_INIT_OK;
            cmdZhaoMuInit();
        }

        if (h == F_ZHAOMU_INIT_OK && r == 0) //招募初始化成功
        {
            rfalg = F_ZHAOMU_INIT_OK;
        }

        if (h == F_ZHAOMU_OK && r == 0) //招募英雄成功
        {
            rfalg = F_ZHAOMU_OK;
        }

        // Reply code 41107 is mapped to F_CLICKGENERAL_OK.
        if (h == 41107 && r == 0) //点击客户端 英雄列表返回
        {
            rfalg = F_CLICKGENERAL_OK;
        }

        if (h == F_FIRE_OK && r == 0) //下野成功
        {
            rfalg = F_FIRE_OK;
        }

        // Checked last, so r equal to 1 replaces any success code set above, and only the tip is
        // shown.
        if (r == 1) //协议返回提示
        {
            rfalg = 1;
            reason = (string)obj;
        }

    }

    //======================
    /** 显示提示 */
    void showTip(string msg)
    {
        // Prefers the tip object on General20 and falls back to MainCityControl. Requires an
        // object tagged subPanelGeneral.
        GameObject goSubpanelGeneral = GameObject.FindGameObjectWithTag("subPanelGeneral");
        General20 gen20Con = goSubpanelGeneral.GetComponent<General20>();
        if (null != gen20Con.objCommonTips)
        {
            UICommonTip utip = gen20Con.objCommonTips.GetComponent<UICommonTip>();
            utip.setTipUIVisble(string.Empty, string.Empty + msg, null);
        }
        else if (null != MainCityControl.objCommonTips)
        {
            UICommonTip utip = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
            utip.setTipUIVisble(string.Empty, string.Empty + msg, null);
        }
    }

    private void Update()
    {
        // The branches are chained with else-if, so at most one pending code is handled per frame.
        if (rfalg == F_ZHAOMU_INIT_OK) //扩召初始化完成
        {
            rfalg = -1;

            //副英雄界面 确定当前激活
            GameObject goSubpanelGeneral = GameObject.FindGameObjectWithTag("subPanelGeneral");
            General20 gen20Con = goSubpanelGeneral.GetComponent<General20>();
            CtrlGeneralList luaControlGeneralList = gen20Con.Hero_List.GetComponent<CtrlGeneralList>();
            // Rebuilds the hero list first, then this panel through setData, then the recruit list
            // if it exists.
            luaControlGeneralList.setListAdapter();

            //副英雄界面初始化完毕，执行  副英雄-> 招募 按钮 界面需要设置数据了...
            setData();

            //招募 列表
            if (null != gen20Con.objItemZhaoMuList)
            {
                CtrlZhaoMuList luaCtrlZhaoMuList = gen20Con.objItemZhaoMuList.GetComponent<CtrlZhaoMuList>();
                luaCtrlZhaoMuList.setAdapter();
            }

        }
        else if (rfalg == F_CLICKGENERAL_OK)
        {
            rfalg = -1;
            // Clearing the recruit selection before updateGeneralInfo makes it move the Recruit
            // button to z 999999.
            ClickZhaoMuListItem.clickedGeneralid = -1;
            updateGeneralInfo(GeneralTranInfo.getInstance().m.generaldto);

            //更新后清理英雄列表选中效果
            GameObject goSubpanelGeneral = GameObject.FindGameObjectWithTag("subPanelGeneral");
            General20 gen20Con = goSubpanelGeneral.GetComponent<General20>();
            CtrlGeneralList luaControlGeneralList = gen20Con.Hero_List.GetComponent<CtrlGeneralList>();
            luaControlGeneralList.updateGeneralListBackground(Train.clickedGeneralid);
        }
        else if (rfalg == F_FIRE_OK || rfalg == F_ZHAOMU_OK)
        {
            rfalg = -1;
            // Restarts the train init and recruit init chain so the lists reflect the change.
            cmdTrainInit(); //下野或招募成功后请求初始化
        }
        //通用 提示
        else if (rfalg == 1)
        {
            rfalg = -1;
            showTip(reason);
        }
    }


    //====左上方标签====
    void setTitleLabel()
    {
        UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel l in labels)
        {
            setTitleLabel(l);
        }
        labels = null;
    }
    void setTitleLabel(UILabel label)
    {
        // Every text here gets a white prefix; labels with other names keep their text.
        string color = "[ffffff]";
        switch (label.gameObject.name)
        {
            case "Label_Att":
                label.text = color + "招募";
                break;

            case "Label_Fire":
                label.text = color + "下野";
                break;

            //----兵种 招募后
            case "LabelAtt1":
                label.text = color + "英雄:";
                break;

            case "LabelAtt2":
                label.text = color + "部队:";
                break;

            case "LabelAtt3":
                label.text = color + "属性:";
                break;

            case "LabelAtt4":
                label.text = color + "兵种:";
                break;

            case "LabelAtt5":
                label.text = color + "兵种说明:";
                break;

            case "LabelAtt6":
                label.text = color + "战力:";
                break;

            case "LabelAtt7":
                label.text = color + "战力说明:";
                break;

            case "Label_wujiang": //武将列表文字
                label.text = color + "英雄列表";
                break;
        }
    }
    //-----


    //设置数据 -----------------
    public void setData()
    {
        // Clears the recruit selection first, so the Recruit button ends up moved away after this
        // refresh.
        ClickZhaoMuListItem.clickedGeneralid = -1;
        // Each level of the model is checked for null so a partly loaded model is skipped.
        if (null != GeneralTranInfo.getInstance() && null != GeneralTranInfo.getInstance().m && null != GeneralTranInfo.getInstance().m.generaldto)
        {
            updateGeneralInfo(GeneralTranInfo.getInstance().m.generaldto);
        }
    }

    //更新部队信息
    public void updateGeneralInfo(Generaldto dto)
    {
        string color = "[ffffff]";
        UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>();
        // Labels are matched by GameObject name; the default branch leaves any other label
        // unchanged.
        foreach (UILabel l in labels)
        {
            switch (l.gameObject.name)
            {
                case "Label_1":
                    l.text = color + dto.generalname + "[-]" + "  " + color + " lv:" + dto.generallevel + "[-]";
                    break;

                case "Label_2":
                    l.text = color + dto.troopstagename + "[-]" + "  生命" + color + dto.solidernum + "[-]";
                    break;

                case "Label_3":
                    l.text = string.Format("[7090ff]统{0}[-][00ff00]武{1}[-][707070]智{2}[-]", dto.leader, dto.forces, dto.intelligence);
                    break;

                case "Label_4":
                    l.text = color + Train.getTroopname(dto.troopname);
                    break;

                case "Label_5":
                    l.text = color + dto.troopintro;
                    break;
                case "Label_6":
                    l.text = color + dto.skillname;
                    break;
                case "Label_7":
                    l.text = color + dto.skillintro;
                    break;
                default:
                    break;
            }
        }
        labels = null;

        //图片
        UISprite[] sprites = this.gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite s in sprites)
        {
            // Only the sprite object named icongeneral gets the hero portrait from dto.pic.
            if (s.gameObject.name == "icongeneral")
            {
                s.spriteName = dto.pic;
            }
        }
        sprites = null;

        //招募按钮显示
        UIButton[] btns = this.gameObject.GetComponentsInChildren<UIButton>();
        foreach (UIButton b in btns)
        {
            if (b.gameObject.name == "Button_ZhaoMu")
            {
                // The button sits at z 0 only while a recruit candidate with a positive id is
                // selected; otherwise it is moved to z 999999.
                if (ClickZhaoMuListItem.clickedGeneralid > 0)
                {
                    Vector3 pos = b.gameObject.transform.localPosition;
                    b.gameObject.transform.localPosition = new Vector3(pos.x, pos.y, 0.0f);
                }
                else
                {
                    Vector3 pos = b.gameObject.transform.localPosition;
                    b.gameObject.transform.localPosition = new Vector3(pos.x, pos.y, 999999.0f);
                }
            }
        }
        btns = null;
        sprites = null;
    }
}
