/*
 * Runs a hero cultivation panel that washes attributes, keeps or replaces them, and shifts a hero.
 * Each request subscribes a callback to the DParserGeneral handler and is then sent through
 * CMDGeneral. The callback unsubscribes itself, stores the reply code in the static rfalg and any
 * message in reason, and returns. Update polls rfalg each frame, resets it to -1 and then either
 * refreshes the panel through setData or shows the message. setData reads the current
 * General_peiyang model to fill the model checkboxes, the original and new attribute blocks, the
 * wash button sprite and the right-hand hero detail area.
 */
using UnityEngine;

public class PeiYangCtrl : MonoBehaviour
{
    /// <summary>
    /// Colour tag placed in front of most label texts; titlecolor holds a copy for the title
    /// labels.
    /// </summary>
    private const string color = "[ffffff]";
    //协议
    private const int F_WASH_OK = 41301; //佩养洗涤属性模型成功,如果保持、替换属性成功，需要请求该协议
    private const int F_CLICKED_GENERAL = 41302;    //点击客户端佩养英雄列表返回协议
    private const int F_ATTRI_KEEP_REPLACE = 41303;  //佩养洗涤保持、替换属性成功
    private const int F_SHIFT = 41304;  //转生成功

    public GameObject objGeneralDetal;
    public GameObject objBoxContainer;
    public GameObject objOldAttri;
    public GameObject objNewAttri;

    /// <summary>
    /// Static so that the static cmdClickPeiyangGeneral and the instance handlers share the
    /// selected hero. A value of zero or less means none is selected: clickBtnWash then refuses to
    /// send, and setData replaces it with the model's generalid.
    /// </summary>
    public static int clickedGeneralid = -1;


    string titlecolor = color;
    private void Start()
    {
        setTitleLabel();
    }


    /// <summary>
    /// Single pending reply slot passed from callbacks to Update. -1 means nothing is pending, a
    /// protocol constant means refresh, and 1 means show reason as a tip. A later callback
    /// overwrites a value that Update has not consumed yet.
    /// </summary>
    private static int rfalg = -1;
    private static string reason = string.Empty;

    private void Update()
    {
        // Each branch resets rfalg to -1 before acting, so the refresh runs once per reply.
        if (rfalg == PeiYangCtrl.F_WASH_OK)
        {
            rfalg = -1;
            setData();
        }

        // Click and shift replies also redraw the hero list selection for clickedGeneralid before
        // refreshing. This requires an object tagged subPanelGeneral that carries General20, with
        // a Hero_List holding CtrlGeneralList.
        if (rfalg == PeiYangCtrl.F_CLICKED_GENERAL || rfalg == PeiYangCtrl.F_SHIFT)
        {
            rfalg = -1;
            //清理英雄列表选中效果
            GameObject goSubpanelGeneral = GameObject.FindGameObjectWithTag("subPanelGeneral");
            General20 gen20Con = goSubpanelGeneral.GetComponent<General20>();
            CtrlGeneralList luaControlGeneralList = gen20Con.Hero_List.GetComponent<CtrlGeneralList>();
            luaControlGeneralList.updateGeneralListBackground(clickedGeneralid);
            setData();
        }

        if (rfalg == PeiYangCtrl.F_ATTRI_KEEP_REPLACE)
        {
            rfalg = -1;
            setData();
        }

        //通用 提示
        if (rfalg == 1)
        {
            rfalg = -1;
            // reason was stored by a callback that saw r equal to 1.
            showTips(string.Empty + reason);
        }
    }


    //显示提示信息
    private void showTips(string msg)
    {
        // The message is dropped without notice when the shared tip object is missing or msg is
        // null or empty.
        if (null != MainCityControl.objCommonTips && msg != null && msg.Length > 0)
        {
            UICommonTip utip = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
            utip.setTipUIVisble(string.Empty, string.Empty + msg, null);
        }
    }

    //<<<<<============== 送协议接口 ==========
    //加载数据
    public static void cmdClickPeiyangGeneral(int generalid)
    {
        // The id is stored before the request so later refreshes and the list highlight use it.
        // The callback is added before sending so the reply can reach it.
        clickedGeneralid = generalid;
        DParserGeneral.getInstance().handler += cmdCallBack;
		CMDGeneral.cmdClickPeiyangGeneral(generalid);
    }

    //======开始洗属性成功回调
    static void cmdCallBack(int h, int r, object obj)
    {
        Debug.Log("    cmdCallBack   " + h + "   r:" + r);

        // Removes itself on the first reply it receives, whatever its code, so every request must
        // subscribe again, as each sender here does.
        DParserGeneral.getInstance().handler -= cmdCallBack;

        // Any h other than the three handled codes leaves rfalg unchanged unless r is 1.
        if (h == PeiYangCtrl.F_WASH_OK) //洗属性成功
        {
            rfalg = PeiYangCtrl.F_WASH_OK;
        }

        if (h == PeiYangCtrl.F_CLICKED_GENERAL) //点击客户端英雄列表
        {
            rfalg = PeiYangCtrl.F_CLICKED_GENERAL;
        }

        if (h == PeiYangCtrl.F_SHIFT) //转生
        {
            rfalg = PeiYangCtrl.F_SHIFT;
        }

        // Checked last, so r equal to 1 overrides a code set above. For example, h 41301 with r 1
        // leaves rfalg at 1, and Update shows only the tip and does not refresh.
        if (r == 1) //提示
        {
            rfalg = 1;
            reason = (string)obj;
        }
    }

    //===== 保持原属性  替换新属性成功回调
    void cmdAttKeepCallBack(int h, int r, object obj)
    {
        Debug.Log("    cmdAttKeepCallBack   " + h + "   r:" + r);

        // Marks the local model as keeping the original attributes before h or r is examined, so
        // this local change happens for any reply the handler receives.
        DParserGeneral.getInstance().handler -= cmdAttKeepCallBack;

        //属性保持
        setAttri(true);

        if (h == PeiYangCtrl.F_ATTRI_KEEP_REPLACE) //保持、替换成功
        {
            rfalg = PeiYangCtrl.F_ATTRI_KEEP_REPLACE;
        }

        if (r == 1) //提示
        {
            rfalg = 1;
            reason = (string)obj;
        }
    }

    void cmdAttReplaceCallBack(int h, int r, object obj)
    {
        Debug.Log("    cmdAttReplaceCallBack   " + h + "   r:" + r);

        // Same order as the keep handler, but passes false so the local model takes the new
        // attributes.
        DParserGeneral.getInstance().handler -= cmdAttReplaceCallBack;

        //属性替换
        setAttri(false);

        if (h == PeiYangCtrl.F_ATTRI_KEEP_REPLACE) //保持、替换成功
        {
            rfalg = PeiYangCtrl.F_ATTRI_KEEP_REPLACE;
        }

        if (r == 1) //提示
        {
            rfalg = 1;
            reason = (string)obj;
        }
    }

    //keep== true 保持原属性
    void setAttri(bool isKeep)
    {
        if (isKeep)
        {
            // Both branches forward isKeep unchanged; the model is then written to the log.
            General_peiyang.getInstance().setPgGeneralWashAttri(true);
        }
        else
        {
            General_peiyang.getInstance().setPgGeneralWashAttri(false);
        }
        Debug.Log(General_peiyang.getInstance().tolog());
    }
    //====>>>>>>>>>======================


    //UI 事件
    void clickBtnWash()
    {
        Debug.Log("       clickBtnWash    clickedGeneralid:" + PeiYangCtrl.clickedGeneralid);
        //找出模型
        if (null != objBoxContainer && General_peiyang.getInstance().m.refreshable == 1)
        {
            // Reached only when the box container exists and the model's refreshable is 1; any
            // other value shows the "cannot wash" tip.
            int indexSelectdModel = -1;
            UICheckbox[] check = objBoxContainer.GetComponentsInChildren<UICheckbox>();
            // The first checked box wins, in the order GetComponentsInChildren returns them. With
            // boxes [off, on, on] the index is 1, and that index is sent as the model to wash
            // with.
            for (int i = 0; i < check.Length; i++)
            {
                UICheckbox c = check[i];
                if (null != c && true == c.isChecked)
                {
                    indexSelectdModel = i;
                    break;
                }
            }

            //请求洗属性
            if (indexSelectdModel >= 0   &&  clickedGeneralid > 0)
            {
                // Sent only when a box is checked and the hero id is positive; otherwise only a
                // warning is logged.
                DParserGeneral.getInstance().handler += cmdCallBack; //先监听
                CMDGeneral.cmdWashAttri(PeiYangCtrl.clickedGeneralid, indexSelectdModel);
            }
            else
            {
                Debug.LogWarning("   无法洗属性   indexSelectdModel:" + indexSelectdModel + "   clickedGeneralid:" + PeiYangCtrl.clickedGeneralid);
            }
        }
        else
        {
            showTips("当前不能洗属性");
        }
    }

    /** 转生*/
    void clickBtnShift()
    {
        Debug.Log("       clickBtnShift ");
        General_peiyang inst = General_peiyang.getInstance();
        // Nothing happens when the instance or its model is missing.
        if (null != inst && null != inst.m)
        {
            // Shift needs the level to reach shiftlv. Level 50 with shiftlv 50 sends the request.
            // Level 45 with shiftlv 50 shows a tip with 50 in {0} and 45 in {1}.
            if (inst.m.generaldto.generallevel >= inst.m.generaldto.shiftlv)
            {
                DParserGeneral.getInstance().handler += cmdCallBack; //先监听
                CMDGeneral.cmdGeneralShift(inst.m.generaldto.generalid);
            }
            else
            {
                string s1 = string.Format("英雄等级达到[00ff00]{0}[-]才能转生!\n当前等级[00ff00]{1}[-]",
                inst.m.generaldto.shiftlv, inst.m.generaldto.generallevel);
                showTips(s1 +string.Empty);
            }

           
        }
    }
    void clickBtnKeep()
    {
        Debug.Log("       clickBtnKeep ");
        // Keep and replace each use their own callback, which also updates the local model.
        // Neither checks clickedGeneralid before sending.
        DParserGeneral.getInstance().handler += cmdAttKeepCallBack; //先监听
        CMDGeneral.cmdKeepAttri(PeiYangCtrl.clickedGeneralid);
    }
    void clickBtnReplace()
    {
        Debug.Log("       clickBtnReplace ");
        DParserGeneral.getInstance().handler += cmdAttReplaceCallBack; //先监听
        CMDGeneral.cmdReplaceAttri(PeiYangCtrl.clickedGeneralid);
    }

    //====左上方标签====
    void setTitleLabel()
    {
        // Sets fixed texts on child labels by GameObject name; labels with names not listed keep
        // their current text.
        UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel l in labels)
        {
            setTitleLabel(l);
        }
        labels = null;
    }
    void setTitleLabel(UILabel label)
    {
        // Button captions are set without a colour prefix; the other labels get titlecolor in
        // front.
        switch (label.gameObject.name)
        {
            case "Label_ZhuanSheng":
                label.text = "转生";
                break;

            case "Label_BaoChi":
                label.text = "保持";
                break;

            case "Label_GengHuan":
                label.text = "替换";
                break;

            case "Label_XiShuXing":
                label.text = "洗属性";
                break;
            case "Label_WuJiang":
                label.text = titlecolor + "英雄列表";
                break;

            case "Label_Yuan":
                label.text = titlecolor + "原属性:";
                break;
            case "Label_Xin":
                label.text = titlecolor + "新属性:";
                break;

            case "Label_TongShuai":
                label.text = titlecolor + "统帅:";
                break;

            case "Label_WuLi":
                label.text = titlecolor + "武力:";
                break;

            case "Label_ZhiLi":
                label.text = titlecolor + "智力:";
                break;

            case "LabelPeiYang1":
                label.text = titlecolor + "英雄:";
                break;

            case "LabelPeiYang2":
                label.text = titlecolor + "等级:";
                break;

            case "LabelPeiYang3":
                label.text = titlecolor + "兵种:";
                break;

            case "LabelPeiYang4":
                label.text = titlecolor + "属性:";
                break;

            case "LabelPeiYang5":
                label.text = titlecolor + "生命:";
                break;

            case "LabelPeiYang6":
                label.text = titlecolor + "部队:";
                break;

            case "LabelPeiYang7":
                label.text = titlecolor + "战力:";
                break;

        }
    }



    //---------------
    //设置数据
    public void setData()
    {
        General_peiyang inst = General_peiyang.getInstance();

        // Without a loaded model nothing on the panel changes.
        if (null == inst || null == inst.m)
        {
            return;
        }

        setCenter();

        // Adopts the model's hero when none has been selected yet, so later wash, keep and replace
        // requests have an id.
        if (PeiYangCtrl.clickedGeneralid <= 0)
        {
            PeiYangCtrl.clickedGeneralid = inst.m.generaldto.generalid;
        }
        setRightDetail(inst.m.generaldto);
    }

    void setCenter()
    {
        General_peiyang inst = General_peiyang.getInstance();
        if (null == inst || null == inst.m)
        {
            return;
        }

        //模型
        System.Collections.Generic.List<RefreshModel> modelList = inst.m.refreshmodel;

        //check box  ======================================
        if (null != objBoxContainer)
        {
            UICheckbox[] ckBox = objBoxContainer.GetComponentsInChildren<UICheckbox>();
            // Always walks four slots, so the container must hold at least four checkboxes. Slot i
            // shows model i when the list has that many entries.
            for (int i = 0; i < 4; i++)
            {
                // For example, with two models, slots 0 and 1 show "name cost" (such as "A 10").
                // Slots 2 and 3 get empty text and are moved to z 99999.
                RefreshModel rm = null;
                if (i < modelList.Count)
                {
                    rm = modelList[i];
                }

                UILabel[] labels = ckBox[i].GetComponentsInChildren<UILabel>();
                Vector3 pos = ckBox[i].gameObject.transform.localPosition;

                //--------------
                foreach (UILabel l in labels)
                {
                    // Only the child label named Label is changed; the loop stops after the first
                    // match.
                    if (l.gameObject.name == "Label")
                    {
                        if (null != rm)
                        {
                            l.text = rm.name + " " + rm.cost;
                            // Resetting z to 0 brings back a slot that an earlier refresh with
                            // fewer models had moved away.
                            ckBox[i].gameObject.transform.localPosition = new Vector3(pos.x, pos.y, 0.0f);
                        }
                        else
                        {
                            l.text = string.Empty;
                            ckBox[i].gameObject.transform.localPosition = new Vector3(pos.x, pos.y, 99999.0f);
                        }
                        break;
                    }
                }
            }
        }
        //end of check box ================================

        //原属性
        PyGeneral pg = inst.getPyGeneralWithWashAttri();
        // With no hero wash data both attribute blocks are hidden.
        if (null != pg)
        {
            General3PlusAttr origin = pg.originalattr;
            General3PlusAttr newattr = pg.newattr;

            if (null != origin)
            {
                // Each stat is shown as base plus bonus; for example, baseleader 80 with
                // plusleader 5 gives "[00ff00]80+5".
                string greenColor = "[00ff00]";
                objOldAttri.SetActive(true);
                UILabel[] labels = objOldAttri.GetComponentsInChildren<UILabel>();
                foreach (UILabel l in labels)
                {
                    switch (l.gameObject.name)
                    {
                        case "LLabel_TongShuai":
                            l.text = greenColor + pg.baseleader + "+" + origin.plusleader;
                            break;
                        case "LLabel_WuLi":
                            l.text = greenColor + pg.baseforces + "+" + origin.plusforces;
                            break;
                        case "LLabel_ZhiLi":
                            l.text = greenColor + pg.baseintelligence + "+" + origin.plusintelligence;
                            break;
                    }
                }
            }
            else
            {
                objOldAttri.SetActive(false);
            }


            //新属性
            if (null != newattr && newattr.plusleader > 0)
            {
                // The new block appears only when newattr exists and its plusleader is above zero.
                // A plusleader of 0 hides the block even if the other bonuses are set.
                string greenColor = "[00ff00]";
                objNewAttri.SetActive(true);
                UILabel[] labels = objNewAttri.GetComponentsInChildren<UILabel>();
                foreach (UILabel l in labels)
                {
                    switch (l.gameObject.name)
                    {
                        case "XLabel_TongShuai":
                            l.text = greenColor + pg.baseleader + "+" + newattr.plusleader;
                            break;
                        case "XLabel_WuLi":
                            l.text = greenColor + pg.baseforces + "+" + newattr.plusforces;
                            break;
                        case "XLabel_ZhiLi":
                            l.text = greenColor + pg.baseintelligence + "+" + newattr.plusintelligence;
                            break;
                    }
                }
            }
            else
            {
                objNewAttri.SetActive(false);
            }
        }
        else
        {
            objOldAttri.SetActive(false);
            objNewAttri.SetActive(false);
        }

        //UI状态   ==========================================================
        {
            //purple btn
            UIButton[] btns = this.gameObject.GetComponentsInChildren<UIButton>();
            foreach (UIButton b in btns)
            {

                if (null != b && b.gameObject.name == "Button_XiDian")
                {
                    Vector3 pos = b.gameObject.transform.localPosition;
                    // Sprite btn_f is used only when refreshable is 0 and btn is used for any
                    // other value, while clickBtnWash accepts only 1.
                    if (inst.m.refreshable == 0)
                    {
                        b.gameObject.GetComponentInChildren<UISprite>().spriteName = "btn_f";
                    }
                    else
                    {
                        b.gameObject.GetComponentInChildren<UISprite>().spriteName = "btn";
                    }
                }
            }
        }

    }

    void setRightDetail(Generaldto dto)
    {
        // Does nothing when the detail object is not assigned.
        if (null != objGeneralDetal)
        {
            UILabel[] labels = objGeneralDetal.GetComponentsInChildren<UILabel>();
            foreach (UILabel l in labels)
            {
                switch (l.gameObject.name)
                {
                    case "Label1": //武将和等级
                        l.text = color + dto.generalname + "[-]" + "[00ff00]lv:" + dto.generallevel + "级[-]";
                        break;

                    case "Label2": //转生说明
                        // Uses the same level against shiftlv test as clickBtnShift, so the text
                        // agrees with the button shown below.
                        if (dto.generallevel >= dto.shiftlv)
                        {
                            l.text = "[ffffff]转生使英雄等级变为1 提升英雄部队成长";
                        }
                        else
                        {
                            l.text = color + "需要英雄等级" + string.Format("{0}级", dto.shiftlv);
                        }

                        break;

                    case "Label3":
                        l.text = color + Train.getTroopname(dto.troopname);
                        break;

                    case "Label4":
                        // Leader, forces and intelligence are each wrapped in their own colour tag
                        // and closed with [-].
                        l.text = string.Format("[7090ff]统{0}[-][00ff00]武{1}[-][707070]智{2}[-]", dto.leader, dto.forces, dto.intelligence);
                        break;

                    case "Label5": //生命
                        // Current soldier count over the maximum.
                        l.text = color + dto.solidernum + " / " + dto.maxsolidernum;
                        break;

                    case "Label6": //兵种 武将等级
                        l.text = color + dto.troopstagename + dto.trooplevel + "星";
                        break;
                    case "Label7": //兵种说明
                        l.text = color + dto.skillintro;
                        break;
                }
            }

            UISprite[] sprites = objGeneralDetal.GetComponentsInChildren<UISprite>();
            foreach (UISprite s in sprites)
            {
                if (s.gameObject.name == "icon_general")
                {
                    // The portrait sprite name comes straight from dto.pic.
                    s.spriteName = dto.pic;
                }
            }
            

            //转生按钮
            UIButton[] btns = objGeneralDetal.GetComponentsInChildren<UIButton>();
            foreach (UIButton b in btns)
            {
                if (null != b && b.gameObject.name == "Button_ZhuanSheng")
                {
                    Vector3 pos = b.gameObject.transform.localPosition;
                    // The Shift button sits at z 0 when the hero is eligible and is moved to z
                    // 999999 otherwise, matching the check in clickBtnShift.
                    if (dto.generallevel >= dto.shiftlv)
                    {
                        b.gameObject.transform.localPosition = new Vector3(pos.x, pos.y, 0.0f);
                    }
                    else
                    {
                        b.gameObject.transform.localPosition = new Vector3(pos.x, pos.y, 999999.0f);
                    }
                }
            }
        }
    }
}
