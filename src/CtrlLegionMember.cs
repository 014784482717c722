/*
 * Drives the legion member screen: it lists the members held by LegionMemberInfo in a single
 * column, fills a detail panel for the selected member, and offers paging, kick, PK, leadership
 * transfer, rank upgrade and mail actions depending on who is viewing whom. Every server request
 * follows one pattern: a one-shot callback is added to the DParserArmy handler, a CMDLegion
 * command is sent, and the callback removes itself and writes a result code into the static rflag.
 * Update polls rflag each frame, clears it, and then redraws the list, re-requests the page, loads
 * the fight scene or shows the failure reason. Actions that need confirmation store a code in
 * UICommonTip.FLAG and show the common tip with this object as listener; doConfirm then sends the
 * request. The page index and the selected member id are static, so every instance shares them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * 军团构成 
 * */
public class CtrlLegionMember : MonoBehaviour, UICommonListener
{

    /// <summary>
    /// Name prefix of every list row. The row's player id is appended to it. clearItems finds rows
    /// by this prefix, and updateListItem parses the id back from the suffix.
    /// </summary>
    public const string TAG_ITEM = "member";

    /// <summary>
    /// Must hold a UIPanel when the 1.5 ratio branch in adapterLcd runs, because that branch
    /// changes the panel's clip range and position.
    /// </summary>
    public GameObject parent;//树形列表父节点

    /// <summary>
    /// Template row; setAdapter makes one activated clone of it per member under parent.
    /// </summary>
    public GameObject Item;//列表子节点

    /// <summary>
    /// Container of the detail labels, the action buttons and the page jump input; setRightDetail
    /// and clickBtnPageGo look up its children by GameObject name.
    /// </summary>
    public GameObject objVarGroup;

    /// <summary>
    /// Player id of the selected member; -1 means none. While it is negative, setData selects the
    /// first row.
    /// </summary>
    public static int clickedMemberId = -1;

    public GameObject objClose;

    public static int currentPage = 0;//构建的列表 从0开始算起的 到时候请求的时候 要加1

    /// <summary>
    /// One-based page typed by the user. cmdGoPageCallBack turns it into currentPage, and a parse
    /// failure resets it to -1.
    /// </summary>
    int gopage = -1;//要前往的页码

    /// <summary>
    /// Handle of the scene load started by loadLoading.
    /// </summary>
    private AsyncOperation asynOper;

    /// <summary>
    /// This flag and the four after it are set by setRightDetail for the member it shows, and each
    /// is read by the matching click handler. A handler therefore does nothing for an action the
    /// panel did not offer.
    /// </summary>
    bool isSendMail = false;//是否可以点击发送邮件

    bool isZhuanLianTuan = false;//是否可以转让盟主

    bool isPK = false;//是否可以PK

    bool isUpdateGuanZhi = false;//是否可以升级官职

    bool isKick = false;//是否可以踢人

    private const int F_INIT_OK = 32101;//初始化请求回调成功
    
    /// <summary>
    /// Static hand-off from the server callbacks to Update. -1 is idle, 0 is an accepted page
    /// change, 1 is a failure with its text in reason, and any other value is one of the header
    /// codes. Update resets it to -1 before acting, so each result is handled once.
    /// </summary>
    private static int rflag = -1;//请求回调结构
    private static string reason = string.Empty;//请求回调原因

    private const int F_PK_OK = 31116;//PK成功与否

    private const int F_ZHUANLIAN_OK = 32108;//转让成功与否

    private const int F_UPDATE_ZHIWEI = 32116;//升级成功与否

    /// <summary>
    /// Scale given to each new list row. adapterLcd shrinks it on 1.5 ratio screens; rows built
    /// before adapterLcd runs keep the unit scale.
    /// </summary>
    private Vector3 itemScale = Vector3.one;//子节点缩放量

    /// <summary>
    /// Text built by updateZhiWei and shown in the upgrade confirmation.
    /// </summary>
    string updateZhiWeiInfo = string.Empty;//升级官职原因

    /// <summary>
    /// Set by updateZhiWei; doConfirm sends the upgrade only while it is true.
    /// </summary>
    bool isUpdateAble = false;//是否可以升级

    /// <summary>
    /// Only captions and layout are set here. The member rows are drawn by setData, which Update
    /// calls once a result arrives.
    /// </summary>
    void Start()
    {
        setTitleLabel();

        adapterLcd();
    }


    /// <summary>
    /// 根据不同屏进行界面大小位置适配
    /// </summary>
    private void adapterLcd()
    {
        float width = Screen.width / 800f;

        // Width over height is rounded to two decimals so it can be compared with the fixed
        // ratios. A 960x640 screen gives 1.50 and takes the 1.5 branch; 1280x800 gives 1.60.
        float ratio = ((float)Screen.width) / ((float)Screen.height);

        ratio = float.Parse(ratio.ToString("0.00"));


        // Only the 1.5 branch changes anything; every other ratio keeps the scene's layout.
        if (ratio == 1.6f)
        {
        }
        else if (ratio == 1.5f)
        {
            UIPanel down = parent.GetComponent<UIPanel>();

            // A narrower clip window and a moved panel suit 1.5 screens, and the rows are scaled
            // down to fit.
            down.clipRange = new Vector4(-5, -100, 400, 250);

            down.transform.localPosition = new Vector3(-107.7364f, 48.18035f, 0f);

            itemScale = new Vector3(0.85f, 0.9f, 1.0f);

        }
        else if (ratio == 1.33f)
        {
        }
    }

    /// <summary>
    /// 显示提示信息
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="listener"></param>
    private void showTips(string msg, UICommonListener listener)
    {
        // When the shared tip object or its UICommonTip is absent, the confirmation is simply not
        // shown.
        if (null != MainCityControl.objCommonTips)
        {
            UICommonTip ct = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
            if (null != ct)
            {
                ct.setTipUIVisble(string.Empty, msg + string.Empty, listener);
            }
        }
    }

    /// <summary>
    /// 发送初始化当前页首次请求
    /// </summary>
    private void cmdInitLegionMember()
    {
        // The callback is added before the command is sent so that the reply is caught.
        // cmdCallBack removes itself, so each request adds one subscription.
        DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdCallBack);

        CMDLegion.cmdLegionMemberInit(currentPage);
    }

    /// <summary>
    /// 上一页
    /// </summary>
    private void clickBtnLastPage()
    {
        // currentPage is not changed here. It changes only in cmdLastPageCallBack, after the
        // server accepts the request.
        if (currentPage > 0)
        {
            DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdLastPageCallBack);

            CMDLegion.cmdLegionMemberInit(currentPage - 1);
        }
        else
        {
            Debug.LogWarning("当前就是第一页");

            MainCityControl.showTips("当前就是第一页!");
        }
    }

    /// <summary>
    /// 下一页
    /// </summary>
    private void clickBtnNextPage()
    {
        LegionMemberInfo legionMember = LegionMemberInfo.getInstance();
        // Nothing happens until member data has been loaded.
        if (null != legionMember && null != legionMember.m)
        {
            // Index of the last zero-based page: 25 rows give 2 and 24 rows give 1. Next is
            // allowed while currentPage is below it.
            int totalPage = (legionMember.m.rowscount - 1) / CMDLegion.LINES_PER_PAGE;
            if (currentPage < totalPage)//是否是最后一页
            {
                DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdNextPageCallBack);

                CMDLegion.cmdLegionMemberInit(currentPage + 1);
            }
            else
            {
                MainCityControl.showTips("当前就是最后一页!");
            }
        }
    }

    /// <summary>
    /// 页面跳转
    /// </summary>
    private void clickBtnPageGo()
    {
        LegionMemberInfo legionMember = LegionMemberInfo.getInstance();
        // Nothing happens until member data has been loaded.
        if (null != legionMember && null != legionMember.m)
        {
            // The page count rounded up. The typed page must be above 0 and at most this count;
            // with 25 rows 1 to 3 are accepted.
            int totalPage = (legionMember.m.rowscount + CMDLegion.LINES_PER_PAGE - 1) / CMDLegion.LINES_PER_PAGE;

            // The typed page comes from the LabelInput label under Input_Var when that label
            // exists, otherwise from the input's own text. setRightDetail pre-fills that label.
            string txt = string.Empty;

            UIInput[] comp = objVarGroup.GetComponentsInChildren<UIInput>();
            foreach (UIInput input in comp)
            {
                if (input.gameObject.name == "Input_Var")
                {
                    txt = input.text;

                    UILabel[] uilabels = input.gameObject.GetComponentsInChildren<UILabel>();
                    foreach (UILabel l in uilabels)
                    {
                        if (l.gameObject.name == "LabelInput")
                        {
                            txt = l.text;
                            break;
                        }
                    }

                    Debug.Log(" input.text:" + input.text + "\t\t\tuiinput:" + txt);
                    break;
                }
            }

            try
            {
                // Empty or non-numeric text throws here and ends in the catch block. A typed 3
                // requests zero-based page 2.
                gopage = int.Parse(txt.Trim());

                if (gopage > 0 && gopage <= totalPage)
                {
                    DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdGoPageCallBack);

                    CMDLegion.cmdLegionMemberInit(gopage - 1);
                }
                else
                {
                    MainCityControl.showTips("超出范围!");
                }
            }
            catch (System.Exception e)
            {
                Debug.LogWarning(" 跳转 ERROR    " + e.Message);
                gopage = -1;
                MainCityControl.showTips("操作错误!");
            }
        }
    }

    /// <summary>
    /// 踢出军团
    /// </summary>
    private void clickBtnKick()
    {
        Debug.Log(" clickBtnKick  " + clickedMemberId + "   isKick:" + isKick);

        // isKick is true only for rows that setRightDetail allowed to be kicked. The request
        // itself waits for confirmation in doConfirm under code 32107.
        if (isKick)
        {
            ItemLegionMember member = LegionMemberInfo.getInstance().getItemLegionMemberByID(clickedMemberId);

            string msg = string.Format("您确定要将{0}踢出军团吗吗?", member.playername + " lv:" + member.playerlv);

            // Code 32107 has no named constant; doConfirm, cmdCallBack and Update compare against
            // the same literal.
            UICommonTip.FLAG = 32107; //踢出军团回调

            showTips(msg, this);//显示提示请求信息
        }
    }

    /// <summary>
    /// Runs the request chosen by the code each click handler stored in UICommonTip.FLAG. PK,
    /// transfer and kick need a positive selected id; the upgrade needs isUpdateAble from the last
    /// updateZhiWei. Each branch subscribes cmdCallBack before sending, and Update handles the
    /// answer.
    /// </summary>
    public void doConfirm(int flag, object obj)
    {
        if (flag == F_PK_OK)
        {
            if (clickedMemberId > 0)
            {
                DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdCallBack);

                CMDLegion.cmdLegionMemberPK(clickedMemberId);
            }
        }
        else if (flag == F_ZHUANLIAN_OK)
        {
            if (clickedMemberId > 0)
            {
                DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdCallBack);

                CMDLegion.cmdLegionMemberZhuanLian(clickedMemberId);
            }
        }
        else if (flag == 32107)
        {
            if (clickedMemberId > 0)
            {
                DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdCallBack);

                CMDLegion.cmdLegionMemberKick(clickedMemberId);
            }
        }
        else if (flag == F_UPDATE_ZHIWEI)
        {
            if (isUpdateAble)
            {
                DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdCallBack);
                CMDLegion.cmdLegionMemberUpdateZhiWei();
            }
        }
    }

    /// <summary>
    /// Declining sends nothing and leaves the selection and the flags as they are.
    /// </summary>
    public void doCancel()
    {

    }

    /// <summary>
    /// PK
    /// </summary>
    private void clickBtnPK()
    {
        Debug.Log(" clickBtnPK  " + clickedMemberId + "   isPK:" + isPK + "  isUpdateGuanZhi:" + isUpdateGuanZhi);

        // One button serves two actions: PK against another member, or a rank upgrade when viewing
        // oneself. isPK is checked first.
        if (isPK)
        {
            ItemLegionMember member = LegionMemberInfo.getInstance().getItemLegionMemberByID(clickedMemberId);

            string msg = string.Format("您确定花费[7070ff]5钻石[-],与[7070ff]{0}[-]进行友情切磋,战个痛快么?[每天第一次免费]", member.playername + " lv:" + member.playerlv);

            UICommonTip.FLAG = F_PK_OK; //PK回调

            showTips(msg, this);//显示提示请求信息
        }
        else if (isUpdateGuanZhi)
        {
            // The upgrade text is shown even when the requirements are unmet; doConfirm then sends
            // nothing because isUpdateAble stays false.
            updateZhiWei();

            Debug.Log("    isUpdateAble:" + isUpdateAble + "         updateZhiWeiInfo:" + updateZhiWeiInfo + "");

            UICommonTip.FLAG = F_UPDATE_ZHIWEI; //升级官职回调

            showTips(updateZhiWeiInfo, this);//显示提示请求信息
        }

    }

    private void clickBtnMail()
    {
        Debug.Log(" clickBtnMail  " + clickedMemberId + "   isSendMail:" + isSendMail + "    收件人:" + LegionCtrl1.mailToName);

        // Opens the write-mail screen. The recipient was stored in LegionCtrl1.mailToName when
        // setRightDetail showed this member.
        if (isSendMail)
        {
            ClickMainBtn.mMainCityControl.setMail(1, 4);//打开写邮件界面

            ClickBtnHomeoffice click = objClose.GetComponent<ClickBtnHomeoffice>();
            ClickBtnHomeoffice.m = 1;
        }

    }

    private void clickBtnGuanZhi()
    {
        Debug.Log(" clickBtnGuanZhi  " + clickedMemberId + "   isZhuanLianTuan:" + isZhuanLianTuan);

        // Leadership transfer is offered by setRightDetail only in the leader layout and only for
        // another member.
        if (isZhuanLianTuan)
        {
            ItemLegionMember member = LegionMemberInfo.getInstance().getItemLegionMemberByID(clickedMemberId);

            string msg = string.Format("您确定将盟主转让给{0}吗?", member.playername);

            UICommonTip.FLAG = F_ZHUANLIAN_OK; //转让回调

            showTips(msg, this);//显示提示请求信息
        }
    }



    /// <summary>
    /// 请求前一页面回调
    /// </summary>
    private void cmdLastPageCallBack(int h, int r, object obj)
    {
        // Removing a new delegate with the same method and target unsubscribes the one added in
        // clickBtnLastPage, so this runs once per request.
        DParserArmy.getInstance().handler -= new DParserArmy.DParserHandler(cmdLastPageCallBack);

        Debug.Log("    cmdLastPageCallBack   " + h + "   r:" + r);

        // On success rflag stays 0, and Update clears the selection and redraws for the previous
        // page.
        rflag = r;
        if (r == 0)
        {
            currentPage--;
        }
        if (r == 1)
        {
            rflag = -1;
            reason = (string)obj;
        }
    }

    /// <summary>
    /// 请求下一页面回调
    /// </summary>
    private void cmdNextPageCallBack(int h, int r, object obj)
    {
        // Unsubscribes the delegate added in clickBtnNextPage, so this runs once per request.
        DParserArmy.getInstance().handler -= new DParserArmy.DParserHandler(cmdNextPageCallBack);

        Debug.Log("    cmdNextPageCallBack   " + h + "   r:" + r);

        // On success rflag stays 0, and Update clears the selection and redraws for the next page.
        rflag = r;
        if (r == 0)
        {
            currentPage++;
        }
        if (r == 1)
        {
            rflag = -1;
            reason = (string)obj;
        }
    }

    /// <summary>
    /// 请求跳转的page页面回调
    /// </summary>
    private void cmdGoPageCallBack(int h, int r, object obj)
    {
        // Unsubscribes the delegate added in clickBtnPageGo.
        DParserArmy.getInstance().handler -= new DParserArmy.DParserHandler(cmdGoPageCallBack);

        Debug.Log("    cmdGoPageCallBack   " + h + "   r:" + r);

        rflag = r;
        if (r == 0)
        {
            // gopage is one-based and currentPage zero-based, so a typed 3 becomes 2.
            currentPage = gopage - 1;
        }
        if (r == 1)
        {
            rflag = -1;
            reason = (string)obj;
        }
    }

    /// <summary>
    /// 请求回调处理
    /// 
    /// </summary>
    private void cmdCallBack(int h, int r, object obj)
    {
        // Removes itself first, so the next request adds a fresh subscription. Several different
        // requests share this callback and tell their results apart by the header h.
        DParserArmy.getInstance().handler -= new DParserArmy.DParserHandler(cmdCallBack);

        Debug.Log("    cmdCallBack   " + h + "   r:" + r);

        if (h == F_INIT_OK)
        {
            rflag = F_INIT_OK;
        }
        if (h == F_PK_OK)
        {
            rflag = F_PK_OK;
        }
        if (h == F_ZHUANLIAN_OK)
        {
            rflag = F_ZHUANLIAN_OK;
        }
        if (h == 32107)
        {
            rflag = 32107;
        }
        if(h == F_UPDATE_ZHIWEI)
        {
            rflag = F_UPDATE_ZHIWEI;
        }

        // A failure overrides any header code, so Update shows reason instead of acting on the
        // header.
        if (r == 1)
        {
            rflag = 1;
            reason = (string)obj;
        }
    }

    /// <summary>
    /// 异步加载
    /// </summary>
    /// <returns>The loading.</returns>
    IEnumerator loadLoading()
    {
        // Loads the s_loading scene asynchronously. Update sets CtrlLoading.stateToLoading and the
        // fight source before starting this.
        asynOper = Application.LoadLevelAsync("s_loading");

        yield return asynOper;
    }

    void Update()
    {
        // Each branch resets rflag before acting, so a result is handled once. PK success moves to
        // the loading scene.
        if (rflag == F_PK_OK)
        {
            rflag = -1;
            FightModel.getInstance().fromFlag = 1;//PK来源标记
            CtrlLoading.stateToLoading = 5;//切到
            StartCoroutine(loadLoading());//开始加载战斗场景
        }
        // Upgrade, transfer and kick change the member list, so the current page is requested
        // again. Its F_INIT_OK answer then redraws.
        if (rflag == F_UPDATE_ZHIWEI || rflag == F_ZHUANLIAN_OK || rflag == 32107)
        {
            rflag = -1;
            cmdInitLegionMember();
        }
        // A page change clears the selection, so setData selects the first row of the new page.
        if (rflag == 0)
        {
            rflag = -1;
            clickedMemberId = -1;
            setData();
        }
        // The list fetched again after an action is drawn anew.
        if (rflag == F_INIT_OK)
        {
            rflag = -1;
            setData();
        }
        // Failure text passed in by a callback is shown as a tip.
        if (rflag == 1)
        {
            rflag = -1;
            MainCityControl.showTips(string.Empty + reason);
        }
    }



    /// <summary>
    /// Chooses the member for the detail panel and then rebuilds the list. With no selection the
    /// first row is shown. A selected id that is missing from the current page falls back to the
    /// first row. An id of 0 takes neither branch, so only the list is rebuilt. setRightDetail
    /// stores the shown member's id back into clickedMemberId.
    /// </summary>
    public void setData()
    {
        if (clickedMemberId < 0 && LegionMemberInfo.getInstance().m.legion_memberdto.Count > 0)
        {
            ItemLegionMember member = LegionMemberInfo.getInstance().m.legion_memberdto[0];
            setRightDetail(member);
        }
        else if (clickedMemberId > 0)
        {
            ItemLegionMember member = LegionMemberInfo.getInstance().getItemLegionMemberByID(clickedMemberId);
            if (member == null)
            {
                if (LegionMemberInfo.getInstance().m.legion_memberdto.Count > 0)
                {
                    member = LegionMemberInfo.getInstance().m.legion_memberdto[0];
                }
            }
            if (member != null)
            {
                setRightDetail(member);
            }
        }

        setAdapter();
    }


    /// <summary>
    /// 清除事务列表的child
    /// </summary>
    private void clearItems()
    {
        // Rows are found through their sprites: each sprite whose parent name starts with TAG_ITEM
        // marks that parent for destruction. Object.Destroy is deferred to the end of the frame,
        // so the old rows still exist while setAdapter adds new ones.
        if (null != parent && parent.transform.childCount > 0)
        {
            UISprite[] uiSprites = parent.GetComponentsInChildren<UISprite>();
            foreach (UISprite sp in uiSprites)
            {
                if (null != sp && sp.gameObject.transform.parent.gameObject.name.StartsWith(TAG_ITEM))
                {
                    GameObject.Destroy(sp.gameObject.transform.parent.gameObject);
                }
            }
            uiSprites = null;
        }
    }

    /// <summary>
    /// 设置适配器
    /// </summary>
    private void setAdapter()
    {
        // Old rows are removed before new ones are built, so the list never holds two pages.
        clearItems();

        LegionMemberInfo info = LegionMemberInfo.getInstance();
        if (info == null || info.m == null)
        {
            return;
        }
        List<ItemLegionMember> legion_memberdto = info.m.legion_memberdto;
        // Single-column layout. With one column offset_x is 0, and each row sits 32 units below
        // the previous one, so the row with i = 3 lands at y = -96.
        int rowMaxCount = 1;//列最多
        int items = legion_memberdto.Count;//项数

        double start_x = 0.0f, start_y = 0.0f;//起点位置
        double end_x, end_y;//终点位置
        end_x = 0.0f;
        end_y = -32.0f;

        double offset_x = (end_x - start_x) / rowMaxCount;//X轴偏移量
        double offset_y = (end_y - start_y) / 1;//Y轴偏移量

        for (int i = 0, length = items; i < length; i++)
        {
            //取出每一项
            ItemLegionMember member = legion_memberdto[i];
            if (null != member)
            {
                GameObject go = Instantiate(Item) as GameObject;
                go.SetActive(true);
                go.transform.parent = parent.transform;
                // The row name carries the player id, for example member1024, which updateListItem
                // parses back to highlight the selection.
                go.name = TAG_ITEM + member.playerid;
                //这里开始设置位置 根据传入的参数列数   分类排列
                int colIndex = 0;//列索引
                int rowIndex = i;//行索引
                // itemScale is applied before positioning, so on 1.5 screens the rows use the
                // reduced scale.
                go.transform.localScale = itemScale;
                go.transform.localPosition = new Vector3((float)(start_x + colIndex * offset_x), (float)(start_y + rowIndex * offset_y), 0);
                setItem(go, member);
            }
        }

    }//setAdapter_list_end

    /// <summary>
    /// 设置列表项
    /// </summary>
    /// <param name="obj"></param>
    private void setItem(GameObject obj, ItemLegionMember member)
    {
        // The player's own row is prefixed with the yellow tag and every other row with white. The
        // tag is prepended to each field label of the row.
        string str = colorN;
        if (null != obj && member != null)
        {
            if (PlayerGameData.getInstance().m.player.playerid == member.playerid)
            {
                str = colorF;
            }
            else
            {
                str = colorN;
            }

            UILabel[] uilabels = obj.GetComponentsInChildren<UILabel>();
            foreach (UILabel label in uilabels)
            {
                switch (label.gameObject.name)
                {
                    case "Label1":
                        label.text = str + member.playername + string.Empty;
                        break;
                    case "Label2":
                        label.text = str + member.allcontribute;
                        break;
                    case "Label3":
                        label.text = str + member.officername;
                        break;
                    case "Label4":
                        label.text = str + member.playerlv;
                        break;
                    case "Label5":
                        label.text = str + member.top;
                        break;
                }
            }
        }
    }//setItem_end

    /// <summary>
    /// 更新列表事务UI色彩
    /// </summary>
    public void updateListItem()
    {
        // Highlights the selected row: background sprites of rows whose id suffix equals
        // clickedMemberId turn pale yellow and the rest turn white. A suffix that is not an int
        // throws, and the error is only logged.
        if (null != parent && parent.transform.childCount > 0)
        {
            UISprite[] uiSprites = parent.GetComponentsInChildren<UISprite>();
            foreach (UISprite sp in uiSprites)
            {
                if (null != sp && sp.gameObject.name == "background" && sp.gameObject.transform.parent.gameObject.name.StartsWith(TAG_ITEM))
                {
                    try
                    {
                        string mId = sp.gameObject.transform.parent.gameObject.name.Substring(TAG_ITEM.Length);
                        int memebr_id = int.Parse(mId);
                        if (clickedMemberId == memebr_id)
                        {
                            sp.color = new Color(1.0f, 1.0f, 0.5f, 1.0f);
                        }
                        else
                        {
                            sp.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogWarning(" updateListItem  ERROR   " + e.Message + "     \n " + e.StackTrace);
                    }
                }
            }

            uiSprites = null;
        }
    }

    /// <summary>
    /// 设置右边详情
    /// </summary>
    /// <param name="member"></param>
    public void setRightDetail(ItemLegionMember member)
    {
        if (null == objVarGroup || member == null)
        {
            return;
        }

        // The selection is made here, so the panel and clickedMemberId always agree.
        clickedMemberId = member.playerid;

        // mFlag drives the buttons below. 8 selects the leader layout, and in the self view 2 to 7
        // choose the upgrade caption.
        int mFlag = LegionDtoJoinInInfo.getInstance().m.legionkey;//返回"军团"界面类型
        int me_id = PlayerGameData.getInstance().m.player.playerid;//我的ID

        bool isMengZhuOpenType = mFlag == 8;//是否是盟主
        bool isMe = (me_id == member.playerid);


        UILabel[] uilabels = objVarGroup.GetComponentsInChildren<UILabel>();

        foreach (UILabel label in uilabels)
        {
            // Every detail label is reset to white before its text is set.
            label.color = Color.white;
            switch (label.gameObject.name)
            {
                case "6VLabel_MingCheng":
                    if (member != null)
                    {
                        label.text = member.playername;
                    }
                    else
                    {
                        label.text = string.Empty;
                    }
                    break;
                case "7VLabel_DengJi":
                    if (member != null)
                    {
                        label.text = member.playerlv + string.Empty;
                    }
                    else
                    {
                        label.text = string.Empty;
                    }
                    break;
                case "8VLabel_GuanZhi":
                    if (member != null)
                    {
                        label.text = member.officername;
                    }
                    else
                    {
                        label.text = string.Empty;
                    }
                    break;
                case "9VLabel_WeiZhi":
                    if (member != null)
                    {
                        label.text = member.areaname + member.scope + "号区域";
                    }
                    else
                    {
                        label.text = string.Empty;
                    }
                    break;
                case "10VLabel_ZuiHouDengLu":
                    if (member != null)
                    {
                        label.text = member.lastLoginTime;
                    }
                    else
                    {
                        label.text = string.Empty;
                    }
                    break;
                case "11VLabel_GeXingQianMing":
                    if (member != null)
                    {
                        label.text = member.message;
                    }
                    else
                    {
                        label.text = string.Empty;
                    }
                    break;
                case "Label_Page":
                    label.text = (currentPage + 1) + "/" + (LegionMemberInfo.getInstance().m.rowscount / CMDLegion.LINES_PER_PAGE);
                    break;
                case "LabelInput":
                    // Pre-fills the jump input with the page after the current one in one-based
                    // numbering, so on page index 0 it reads 2. clickBtnPageGo reads this label.
                    label.text = (currentPage + 1 + 1) + string.Empty;
                    break;
            }
        }

        // A button is shown by restoring this z and hidden by moving it to z 999999. The matching
        // flag is set together with the position, so each click handler agrees with what is shown.
        float z = -0.2585362f;
        UIButton[] uibtns = objVarGroup.GetComponentsInChildren<UIButton>();
        foreach (UIButton btn in uibtns)
        {
            Vector3 v = btn.transform.localPosition;
            switch (btn.gameObject.name)
            {
                case "Button_Btn2Mail":
                    // No mail to oneself or in the leader layout. Otherwise the shown member
                    // becomes the mail recipient.
                    if (isMengZhuOpenType || isMe)
                    {
                        isSendMail = false;
                        btn.gameObject.transform.localPosition = new Vector3(v.x, v.y, 999999f);

                        LegionCtrl1.mailToName = string.Empty;
                    }
                    else
                    {
                        isSendMail = true;
                        btn.gameObject.transform.localPosition = new Vector3(v.x, v.y, z);
                        LegionCtrl1.mailToName = member.playername;
                    }
                    break;
                case "Button_Btn3GuanZhi":
                    UILabel uiLabel = null;
                    UILabel[] lbs = btn.GetComponentsInChildren<UILabel>();
                    foreach (UILabel l in lbs)
                    {
                        if (l.gameObject.name == "Label_Btn3GuanZhi")
                        {
                            uiLabel = l;
                            break;
                        }
                    }

                    // The caption is replaced with the transfer text only when the button is
                    // shown.
                    if (isMengZhuOpenType && !isMe)
                    {
                        btn.gameObject.transform.localPosition = new Vector3(v.x, v.y, z);
                        if (null != uiLabel)
                        {
                            uiLabel.text = "转让盟主";
                        }

                        isZhuanLianTuan = true;
                    }
                    else
                    {
                        btn.gameObject.transform.localPosition = new Vector3(v.x, v.y, 999999f);

                        isZhuanLianTuan = false;
                    }

                    break;
                case "Button_BtnPK":
                    UILabel uiLabel2 = null;
                    UILabel[] lbs2 = btn.GetComponentsInChildren<UILabel>();
                    foreach (UILabel l in lbs2)
                    {
                        if (l.gameObject.name == "Label_BtnPK")
                        {
                            uiLabel2 = l;
                            break;
                        }
                    }

                    // The leader layout hides the button, the self view turns it into the upgrade
                    // button, and any other member gets PK.
                    if (isMengZhuOpenType)
                    {
                        isPK = false;
                        btn.gameObject.transform.localPosition = new Vector3(v.x, v.y, 999999f);
                    }
                    else if (isMe)
                    {
                        isPK = false;
                        btn.gameObject.transform.localPosition = new Vector3(v.x, v.y, z);

                        isUpdateGuanZhi = true;

                        if (mFlag == 2)
                        {
                            if (null != uiLabel2)
                            {
                                uiLabel2.text = "升级为伍长";
                            }
                        }
                        else if (mFlag == 3)
                        {
                            if (null != uiLabel2)
                            {
                                uiLabel2.text = "升级为官员";
                            }
                        }
                        else if (mFlag == 4)
                        {
                            if (null != uiLabel2)
                            {
                                uiLabel2.text = "升级为长老";
                            }
                        }
                        else if (mFlag == 5)
                        {
                            if (null != uiLabel2)
                            {
                                uiLabel2.text = "升级为祭司";
                            }
                        }
                        else if (mFlag == 6)
                        {
                            if (null != uiLabel2)
                            {
                                uiLabel2.text = "升级为副盟主";
                            }
                        }
                        else if (mFlag == 7)
                        {
                            if (null != uiLabel2)
                            {
                                uiLabel2.text = "升级为军长";
                            }
                        }
                        else if (mFlag == 8)
                        {
                            // With mFlag 8 in the self view there is no further rank, so the
                            // button is hidden and the upgrade is disabled.
                            isUpdateGuanZhi = false;
                            btn.gameObject.transform.localPosition = new Vector3(v.x, v.y, 999999f);
                        }
                    }
                    else
                    {
                        isPK = true;
                        btn.gameObject.transform.localPosition = new Vector3(v.x, v.y, z);
                        if (null != uiLabel2)
                        {
                            uiLabel2.text = "PK";
                        }
                    }
                    break;
                case "Button_1TiRen":
                    if (isMengZhuOpenType)
                    {
                        // Kick is offered only in the leader layout, and only for members whose
                        // position is 2 or lower.
                        if (member.position <= 2)
                        {
                            isKick = true;
                            btn.gameObject.transform.localPosition = new Vector3(v.x, v.y, z);
                        }
                        else
                        {
                            isKick = false;
                            btn.gameObject.transform.localPosition = new Vector3(v.x, v.y, 999999f);
                        }
                    }
                    else
                    {
                        isKick = false;
                        btn.gameObject.transform.localPosition = new Vector3(v.x, v.y, 999999f);
                    }

                    break;
            }
        }
    }//setRightDetail_end

    /// <summary>
    /// Color tag prefixes for list rows: colorF marks the player's own row and colorN every other
    /// row.
    /// </summary>
    private const string colorN = "[ffffff]";
    private const string colorF = "[ffff00]";

    /// <summary>
    /// 具体升级官职需求
    /// </summary>
    private void updateZhiWei()
    {
        // Cleared first, so the upgrade stays disallowed unless a rule below passes. When the
        // player is not on the current page updateZhiWeiInfo keeps its previous text; for a
        // position outside 2 to 7 it becomes empty.
        isUpdateAble = false;

        int p_id = PlayerGameData.getInstance().m.player.playerid;//我的ID
        ItemLegionMember member = LegionMemberInfo.getInstance().getItemLegionMemberByID(p_id);

        if (member != null)
        {
            string value = string.Empty;

            // Position 2 needs contribution of at least upneedgx. Positions 3 to 7 need a rank top
            // at or under 31, 15, 7, 3 and 1. For example, position 4 with top 12 passes, since 12
            // <= 15.
            if (member.position == 2)
            {
                if (member.contribute >= LegionMemberInfo.getInstance().m.upneedgx)
                {
                    value = "需要军团贡献:1000";
                    isUpdateAble = true;
                }
                else
                {
                    value = "需要军团贡献:1000 军团贡献不足";
                }
            }
            else if (member.position == 3)
            {
                if (member.top <= 31)
                {
                    value = string.Format("需要军团排名:{0}", 31);
                    isUpdateAble = true;
                }
                else
                {
                    value = string.Format("需要军团排名:{0}", 31) + " 排名未达到";
                }
            }
            else if (member.position == 4)
            {
                if (member.top <= 15)
                {
                    value = string.Format("需要军团排名:{0}", 15);
                    isUpdateAble = true;
                }
                else
                {
                    value = string.Format("需要军团排名:{0}", 15) + " 排名未达到";
                }
            }
            else if (member.position == 5)
            {
                if (member.top <= 7)
                {
                    value = string.Format("需要军团排名:{0}", 7);
                    isUpdateAble = true;
                }
                else
                {
                    value = string.Format("需要军团排名:{0}", 7) + " 排名未达到";
                }
            }
            else if (member.position == 6)
            {

                if (member.top <= 3)
                {
                    value = string.Format("需要军团排名:{0}", 3);
                    isUpdateAble = true;
                }
                else
                {
                    value = string.Format("需要军团排名:{0}", 3) + " 排名未达到";
                }
            }
            else if (member.position == 7)
            {
                if (member.top <= 1)
                {
                    value = string.Format("需要军团排名:{0}", 1);
                    isUpdateAble = true;
                }
                else
                {
                    value = string.Format("需要军团排名:{0}", 1) + " 排名未达到";
                }
            }

            updateZhiWeiInfo = value;
        }
    }

    /// <summary>
    /// Writes the fixed captions and button texts by GameObject name and resets every label to
    /// white. Labels with other names only get the color change.
    /// </summary>
    private void setTitleLabel()
    {
        UILabel[] uilabels = GetComponentsInChildren<UILabel>();

        foreach (UILabel label in uilabels)
        {
            label.color = Color.white;

            setTitleLabel(label);
        }
    }


    private void setTitleLabel(UILabel label)
    {
        switch (label.gameObject.name)
        {
            case "1Label_MingCheng":
                label.text = "名称:";
                break;
            case "2Label_GongXian":
                label.text = "贡献:";
                break;
            case "3Label_ZhiYe":
                label.text = "官职:";
                break;
            case "4Label_DengJi":
                label.text = "等级:";
                break;
            case "5Label_PaiMing":
                label.text = "排名:";
                break;
            case "6Label_MingCheng":
                label.text = "名称:";
                break;
            case "7Label_DengJi":
                label.text = "等级:";
                break;
            case "8Label_GuanZhi":
                label.text = "官职:";
                break;
            case "9Label_WeiZhi":
                label.text = "位置:";
                break;
            case "10Label_ZuiHouDengLu":
                label.text = "最后登录时间:";
                break;
            case "11Label_GeXingQianMing":
                label.text = "个性签名:";
                break;

            case "Label_TiRen":
                label.text = "踢出军团";
                break;
            case "Label_Shang":
                label.text = "上一页";
                break;
            case "Label_Xia":
                label.text = "下一页";
                break;
            case "Label_Go":
                label.text = "GO";
                break;
            case "12Label2":
                label.text = "跳转到:";
                break;
            case "Label_Btn2Mail":
                label.text = "发邮件";
                break;
        }
    }
}//CtrlLegionMember_end
