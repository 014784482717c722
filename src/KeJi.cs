/*
 * Shows the technology tab: a three-column grid of technologies cloned from a template, a detail
 * pane for the selected one, an upgrade button and a cooldown that can be cleared. The selection
 * lives in the shared static ClickKejiItem.clickKejiItemid, and the data comes from
 * General_science.getInstance(). Network replies arrive in static callbacks that only set rflag
 * and reason; Update polls rflag and does the UI work. Clearing the cooldown takes two round
 * trips: clickBtnClearCD asks for the cost, Update shows a confirmation, doConfirm sends the
 * clear, and Update then zeroes cd and redraws the detail.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeJi : MonoBehaviour, UICommonListener {

    /// <summary>
    /// NGUI colour prefix placed before the detail values.
    /// </summary>
    private const string color = "[84AEC7]";

    /// <summary>
    /// The reply heads this panel reacts to. Update also uses them as rflag values, alongside 1 for
    /// a failure and -1 for idle.
    /// </summary>
    private const int F_UPDATE_KEJI_OK = 42200;
    private const int F_GETCLEAR_CD_COST = 11300;
    private const int F_CLEAR_CD = 11301;

    private GameObject objPanelGeneralRoot;

    public GameObject objItemKejiList;
    public GameObject objItemContainer;

    /// <summary>
    /// Static, so every KeJi instance shares it; its default of 0 matches no branch in Update.
    /// </summary>
    private static int rflag;
    private static string reason = string.Empty;

    /// <summary>
    /// Set by setRightDetail when it reaches LabelCD; updateCD writes the countdown into it.
    /// </summary>
    private UILabel labelCD;

	// Use this for initialization
	void Start () {
        if (null == objPanelGeneralRoot) {
            objPanelGeneralRoot = GameObject.FindGameObjectWithTag("subPanelGeneral");
        }

        setTitleLabel();
	}

    /// <summary>
    /// Does nothing when MainCityControl.objCommonTips is null; listener is passed through to the
    /// tip, and Update passes this for the cost confirmation.
    /// </summary>
    private void showTips(string msg,UICommonListener listener)
    {
        if (null != MainCityControl.objCommonTips)
        {
            UICommonTip tips = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
            tips.setTipUIVisble(string.Empty, string.Empty + msg, listener);
        }
    }

    /// <summary>
    /// Handles the upgrade reply and unsubscribes on whichever reply comes first. A failure (r 1)
    /// is checked last, so it overrides the 42200 flag.
    /// </summary>
    public static void cmdCallBack(int h, int r, object obj)
    {
        Debug.Log("  cmdCallBack  h:" + h);
        DParserGeneral.getInstance().handler -= new DParserGeneral.DParserHandler(cmdCallBack);
        if (h == F_UPDATE_KEJI_OK)
        {
            rflag = F_UPDATE_KEJI_OK;
        }
        if (r == 1)
        {
            rflag = 1;
            reason = (string)obj;
        }
    }
    /// <summary>
    /// Handles both cooldown replies. For the cost reply, obj is taken as the cost text that Update
    /// puts into the confirmation; the clear reply needs no data. As in cmdCallBack, r 1 is checked
    /// last and wins.
    /// </summary>
    public static void cmdCDCallBack(int h, int r, object obj)
    {
        Debug.Log("  cmdCDCallBack  h:" + h);
        DParserUser.getInstance().handler -= new DParserUser.DParserHandler(cmdCDCallBack);

        if (h == F_GETCLEAR_CD_COST)
        {
            reason = (string)obj;
            rflag = F_GETCLEAR_CD_COST;
        }

        if (h == F_CLEAR_CD){
            rflag = F_CLEAR_CD;
        }

        if (r == 1)
        {
            rflag = 1;
            reason = (string)obj;
        }
    }

    /// <summary>
    /// With no technology selected (id 0 or less), no request goes out; the message is routed
    /// through rflag 1, so Update shows it the same way as a server failure.
    /// </summary>
    private void clickBtnUpdateKeji()
    {
        Debug.Log("---------clickBtnUpdateKeji");
        if (ClickKejiItem.clickKejiItemid > 0)
        {
            DParserGeneral.getInstance().handler += new DParserGeneral.DParserHandler(cmdCallBack);
            CMDGeneral.cmdKeJiUpdate(ClickKejiItem.clickKejiItemid);
        }
        else
        {
            reason = "请选择要升级的科技再升级!";
            rflag = 1;
        }
    }

    /// <summary>
    /// Asks for the cost only while a cooldown runs; otherwise the click does nothing. doConfirm
    /// sends the same argument pair, 3 and 0, to clear it.
    /// </summary>
    private void clickBtnClearCD()
    {
        Debug.Log("---------clickBtnClearCD");
        if (General_science.getInstance().m != null && General_science.getInstance().m.cd > 0)
        {
            //显示冷却等待时间提示是否花钱消除 
            DParserUser.getInstance().handler += new DParserUser.DParserHandler(cmdCDCallBack);
            CDControl.cmdGetCDCost(3, 0);
        }
    }

    /// <summary>
    /// Acts only when flag equals F_GETCLEAR_CD_COST, the value Update writes to UICommonTip.FLAG
    /// before opening the confirmation. The clear reply comes back through cmdCDCallBack.
    /// </summary>
    public void doConfirm(int flag, object obj)
    {
        if (flag == F_GETCLEAR_CD_COST)
        {
            DParserUser.getInstance().handler += new DParserUser.DParserHandler(cmdCDCallBack);
            CDControl.cmdClearCD(3, 0);
        }
    }

    /// <summary>
    /// Declining the confirmation leaves the cooldown and rflag as they are.
    /// </summary>
    public void doCancel() {
    
    }

	// Update is called once per frame
	void Update () {
        // Each branch resets rflag to -1 before acting, so a stored reply is handled once; reason
        // is cleared once it has gone into the confirmation text.
        if (rflag == F_GETCLEAR_CD_COST)
        {
            rflag = -1;
            UICommonTip.FLAG = F_GETCLEAR_CD_COST;
            showTips(string.Format("您确定花费[7070ff]{0}钻石[-]将等待时间清零么?", reason), this);
            reason = string.Empty;
        }
        if (rflag == F_CLEAR_CD)
        {
            rflag = -1;
            MainCityControl.updatePlayBaseInfo();
            // Zeroing cd before setRightDetail makes it cancel the countdown, clear LabelCD and
            // push Button_ClearCD out of view.
            General_science.getInstance().m.cd = 0;
            Technology tech = General_science.getInstance().getTechnologyByID(ClickKejiItem.clickKejiItemid);
            setRightDetail(tech);
        }
        if (rflag == F_UPDATE_KEJI_OK)
        {
            rflag = -1;
            // A successful upgrade rebuilds the whole grid and detail through setData.
            setData();
        }
        if (rflag == 1)
        {
            rflag = -1;
            if (null != MainCityControl.objCommonTips)
            {
                UICommonTip tips = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
                if (null != tips)
                {
                    tips.setTipUIVisble(string.Empty, (" " + reason), null);
                }
            }
        }
	}

    private void setTitleLabel() {
        UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
           setTitleLabel(label);
        }
    }
    private void setTitleLabel(UILabel label)
    {
        // This local colour shadows the class constant, so captions are white while the detail
        // values use the blue-grey constant.
        string color = "[ffffff]";
        switch (label.gameObject.name)
        {
            case "Label_ShengJi":  
                label.text = color + "升级";
                break;
            case "Label_KeJi1":
                label.text = color + "名称:";
                break;
            case "Label_KeJi2":
                label.text = color + "等级:";
                break;
            case "Label_KeJi3":
                label.text = color + "限制:";
                break;
            case "Label_KeJi4":
                label.text = color + "说明:";
                break;
        }
    }

    // 初始化
    public void setData()
    {
        // Rebuilds the grid first, then shows the detail. With no selection yet (id 0 or less),
        // the first technology is selected and its id stored; otherwise the stored id is looked
        // up. With an empty or missing list, only the grid is rebuilt.
        General_science science = General_science.getInstance();
        setListAdapter();

        if (null != science && null != science.m &&
            null != science.m.technology && science.m.technology.Count > 0)
        {
            Technology tech = null;
            if (ClickKejiItem.clickKejiItemid <= 0)
            {
                tech = science.m.technology[0];
                ClickKejiItem.clickKejiItemid = tech.techid;
            }
            else {
                tech = General_science.getInstance().getTechnologyByID(ClickKejiItem.clickKejiItemid);
            }
            setRightDetail(tech);
            updateListBackground();
        }
    }

    /// <summary>
    /// Fills the detail pane by child GameObject name; a null tech only logs a warning.
    /// </summary>
    public void setRightDetail(Technology tech)
    {
        if (tech == null) {
            Debug.LogWarning("  setRightDetail 英雄更新科技-NULL  ");
            return;
        }

        UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
            switch (label.gameObject.name)
            {
                case "Label_Var1":
                    label.text = color + tech.techname;
                    break;
                case "Label_Var2":
                    label.text = color + tech.techlevel + "级";
                    break;
                case "Label_Var3":
                    label.text = color + string.Format("学士阁{0}级", tech.upgradelevel);
                    break;
                case "Label_Var4":
                    label.text = color + tech.intro;
                    break;
                case "LabelCD":
                    {
                        labelCD = label;
                        // CancelInvoke first stops any running countdown, so repeated calls never
                        // stack more than one updateCD loop. A new loop starts at once and repeats
                        // every second.
                        CancelInvoke();
                        if (General_science.getInstance().m.cd > 0)
                        {
                            InvokeRepeating("updateCD", 0, 1f);
                        }
                        else {
                            label.text = string.Empty;
                        }
                    }
                    break;
                case "LabelCost":
                    {
                        label.text = color + string.Format ("升级消耗军功{0},增加{1}分钟冷却时间",tech.jyungong,tech.cdtime);
                    }
                    break;
            }
        }

        UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite sprite in sprites)
        {
            if (sprite.gameObject.name == "icon_keji")
            {   
                int keji_id = tech.techid;
                // Technology 21 uses the scice_7 sprite; every other id uses scice_ followed by
                // its own id. setItem applies the same rule.
                if (keji_id == 21){
                    keji_id = 7;
                }
                sprite.spriteName = "scice_" + keji_id;
            }
        }
        UIButton[] buttons = gameObject.GetComponentsInChildren<UIButton>();
        foreach (UIButton button in buttons)
        {
            if (button.gameObject.name == "Button_ClearCD") {
                Vector3 vec = button.transform.localPosition;
                // The clear button is shown at z 0 only while a cooldown runs, and is pushed to z
                // 999999 otherwise.
                if (General_science.getInstance().m.cd > 0)
                {
                    button.gameObject.transform.localPosition = new Vector3(vec.x, vec.y, 0f);
                }
                else {
                    button.gameObject.transform.localPosition = new Vector3(vec.x, vec.y, 999999f);
                }
            }
        }

        //更新左侧列表背景
        updateListBackground();
    }

    /// <summary>
    /// Shows the remaining cd, then subtracts 1000 on each one-second tick. Example: from 2500 the
    /// label shows 2500, 1500 and 500; on the fourth tick cd is -500, so the label is cleared, the
    /// invoke is cancelled and cd is set to 0.
    /// </summary>
    private void updateCD()
    {
        if (null != labelCD)
        {
            if (General_science.getInstance().m.cd > 0)
            {
                labelCD.text = "冷却时间:" + CDPannelEntity.getTimeByMillSecords(General_science.getInstance().m.cd);
            }
            else
            {
                labelCD.text = string.Empty;
            }
            if (General_science.getInstance().m.cd > 0)
            {
                General_science.getInstance().m.cd -= 1000;
            }
            else
            {
                CancelInvoke();
                General_science.getInstance().m.cd = 0;
            }
        }
    }

    /*********************************科技列表 Start*******************************************/
    private void test() {
        // Replaces the shared General_science with a built instance holding 19 technologies, ids 1
        // to 19, with random level, cost and cooldown; Random.Range with int arguments excludes
        // its upper bound.
        General_science test = new General_science();
        test.m = new General_scienceM();
        test.m.technology = new List<Technology>();
        for (int i = 1; i < 20;i++ )
        {
            Technology tech = new Technology();
            tech.techname = "tname" + i;
            tech.techlevel = Random.Range(1,50);
            tech.techid = i;
            tech.jyungong = Random.Range(10,5000);
            tech.cdtime = Random.Range(10,1000);
            tech.intro = " intro         " + i;
            test.m.technology.Add(tech);
        }
        General_science.setInstance(test);
    }

    /// <summary>
    /// Old clones are found through their child sprite named background and destroyed. Destroy
    /// takes effect at the end of the frame, so the old clones still exist when setData calls
    /// updateListBackground in the same frame.
    /// </summary>
    private void setListAdapter()
    {
        if (null != objItemContainer)
        {
            UISprite[] spris = objItemContainer.GetComponentsInChildren<UISprite>();
            foreach (UISprite spri in spris)
            {
                if (null != spri && spri.gameObject.name == "background" && spri.gameObject.transform.parent.gameObject.name.StartsWith("kejiitem"))
                {
                    Destroy(spri.gameObject.transform.parent.gameObject);
                }
            }
        }
        General_science science = General_science.getInstance();

        List<Technology> list = science.m.technology;

        int size = list.Count;
        float posx = 0f, posy = 0f;
        // Grid pitch is 135 per column and -140 per row. Item i goes to column i % 3 and row i /
        // 3, so i = 4 lands at (135, -140) and i = 6 at (0, -280).
        float itemPosx = 135f, itemPosy = -140f;
        float pos_x = itemPosx - posx;
        float pos_y = itemPosy - posy;

        for (int i = 0; i < size; i++)
        {
            Technology tech = list[i];

            // A null entry is skipped but still uses up its index, leaving an empty cell in the
            // grid.
            if (null != tech)
            {
                int retMod = i % 3;
                int retDiv = i / 3;
                GameObject obj = Instantiate(objItemKejiList) as GameObject;
                obj.transform.parent = objItemContainer.transform;
                obj.SetActive(true);
                obj.transform.localPosition = new Vector3(posx + retMod * pos_x, posy + retDiv * pos_y, 0f);
                obj.transform.localScale = new Vector3(1f, 1f, 1f);

                // updateListBackground parses the id back out of this name, so both must use the
                // same kejiitem prefix.
                obj.name = "kejiitem" + tech.techid;

                setItem(obj, tech);
            }
        }
    }


    // 设置方框背景
    private void updateListBackground()
    {
        // Marks the selection by tint: the selected item's background gets a blue channel of 0,
        // and every other background gets 1, with red, green and alpha kept. Example: with
        // clickKejiItemid 5, only kejiitem5 is tinted.
        if (null != objItemContainer)
        {
            UISprite[] spris = objItemContainer.GetComponentsInChildren<UISprite>();
            foreach (UISprite spri in spris)
            {
                if (null != spri && spri.gameObject.name == "background")
                {
                    string str = spri.gameObject.transform.parent.gameObject.name.Substring("kejiitem".Length);
                    int itemid = int.Parse(str);
                    if (itemid == ClickKejiItem.clickKejiItemid)
                    {
                        spri.color = new Color(spri.color.r, spri.color.g, 0, spri.color.a);
                    }
                    else
                    {
                        spri.color = new Color(spri.color.r, spri.color.g, 1, spri.color.a);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills one grid cell's name label, level label and icon; a null obj or tech leaves the cell
    /// as instantiated.
    /// </summary>
    private void setItem(GameObject obj, Technology tech)
    {
        if (null != obj && null != tech)
        {
            UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
            foreach (UILabel label in labels) {
                switch (label.gameObject.name)
                {
                    case "Label_Name":
                        label.text = tech.techname;
                        break;
                    case "Label_Lv":
                        label.text = tech.techlevel + "级";
                        break;
                }
            }

            UISprite[] sprites = obj.GetComponentsInChildren<UISprite>();
            foreach (UISprite sprite in sprites)
            {
                if (sprite.gameObject.name == "icon_keji") {
                    int keji_id = tech.techid;
                    if (keji_id == 21)
                    {
                        keji_id = 7;
                    }
                    sprite.spriteName = "scice_" + keji_id;
                }
            }

        }
    }

    /*********************************科技列表 End*********************************************/
}
