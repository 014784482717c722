/*
 * Drives the main-task screen: the task list on the left, and on the right the detail panel, the
 * difficulty stars and the single action button. Every server request subscribes the static
 * cmdCallBack to DParserTask's handler just before sending. cmdCallBack removes itself on the
 * first reply, so each request expects one reply. The callback only records the reply's head code,
 * or a failure, in the static rflag and reason. Update then acts on that flag and rebuilds the UI
 * from Task_main's shared instance. The static clickedTaskid carries the selection across
 * requests, and a claimed reward reloads the list before re-clicking the default task.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class CtrlZhuXian : MonoBehaviour {
    /// <summary>
    /// Prefix of each list row's name. Rows are named TAG_ITEM plus the task id, and
    /// updateListForced parses the id back out of that name.
    /// </summary>
    public const string TAG_ITEM = "taskitem";
    public GameObject objTaskList;
    public GameObject objItem;
    public GameObject objStarGroup;

    /// <summary>
    /// A value of 0 or below means nothing is selected, and setData then falls back to the first
    /// listed task. Mission resets this to -1 whenever a tab is opened.
    /// </summary>
    public static int clickedTaskid = -1;

    /// <summary>
    /// Scale for every instantiated list row; adapterLcd swaps in (9,5,1) on 3:2 screens.
    /// </summary>
    private  Vector3 itemScale = new Vector3(8,6,1);

    /// <summary>
    /// Handoff from cmdCallBack to Update. It is -1 when idle, one of the F_ head codes after a
    /// successful reply, or 1 after a failure, with the message held in reason.
    /// </summary>
    private static int rflag = -1;
    private static string reason = string.Empty;
    // Set when a claim reloads the list: the default task is clicked once the list's reply is in.
    private static bool clickAfterInit = false;

    /// <summary>
    /// Head codes of the replies, compared against the h passed to cmdCallBack.
    /// </summary>
    static int F_INIT_TASK_OK = 44202;
    static int F_CLICK_TASK_OK = 44201;
    static int F_ACCEPT_TASK_OK = 44101;
    static int F_CANCEL_TASK_OK = 44102;
    static int F_GETREWARD_TASK_OK = 44103;

    /// <summary>
    /// Icon sprite for each list-row status, indexed by status 0, 1 and 2 through getStatusName.
    /// </summary>
    static readonly string[] SP_ST_NAMES = new string[] { "sgbuch0032", "sgbuch0031", "sgbuch0030" };

	// Use this for initialization
	void Start () {
        // Layout is adjusted before setTitleLabel, which whitens and titles every label present at
        // start.
        adapterLcd();
        setTitleLabel();
	}

    /// <summary>
    /// 分辨率适配，目前主cs为开发机的分辨率，其他分辨率做特殊适配修改，尽量保证显示控件一致。
    /// </summary>
    private void adapterLcd()
    {
        // The aspect ratio is rounded to two decimals through a string so the float compares
        // exactly against 1.6, 1.5 and 1.33; for example, 960x640 gives 1.50 and takes the 3:2
        // branch. Only that branch changes anything. It moves the list, narrows its clip range and
        // sets the row scale that later setListAdapter calls use.
        float screen0_width = Screen.width / 800.0f;
        float screen_width = (float)Screen.width / (float)Screen.height;
        screen_width = float.Parse(screen_width.ToString("0.00"));
        if (screen_width == 1.6f)//16:10 1.6
        {
            
            
        }
        else if (screen_width == 1.5f)//3:2 1.5
        {
            objTaskList.transform.localPosition = new Vector3(-262.1347f, 64.17978f, 0f);
            UIPanel panel = objTaskList.GetComponent<UIPanel>();
            panel.clipRange = new Vector4(15,-164.6608f,160,380);
            panel = null;

            itemScale = new Vector3(9,5,1);
        }
        else if (screen_width == 1.33f)
        {
            
        }
    }
    /// <summary>
    /// 显示全局提示
    /// </summary>
    /// <param name="msg"></param>
    private void showTips(string msg) {
        // Does nothing when the shared tip object or its UICommonTip is missing, so a tip can be
        // dropped without notice.
        if (null != MainCityControl.objCommonTips) {
            UICommonTip ctrl = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
            if (null != ctrl) {
                ctrl.setTipUIVisble(string.Empty,msg + string.Empty, null);
            }
        }
    }
 
    /// <summary>
    /// The action follows the cached m.button, not the selected row's status: 0 accepts, 1 cancels
    /// and 2 claims the reward for clickedTaskid. Any other value sends nothing. Task_main's
    /// payload must already be loaded, because m is read without a check.
    /// </summary>
    void clickBtnTask()
    {
        int buttonID = Task_main.getInstance().m.button;
        Debug.Log("-------------clickBtnTask---button_id:" + buttonID);
        switch (buttonID)
        {
            case 0:
                DParserTask.getInstance().handler+=cmdCallBack;
                CMDTask.cmdAccetpMainTask(clickedTaskid);
                break;
            case 1:
                DParserTask.getInstance().handler += cmdCallBack;
                CMDTask.cmdCancelMainTask(clickedTaskid);
                break;
            case 2:
                DParserTask.getInstance().handler += cmdCallBack;
                CMDTask.cmdGetRewardkMainTask(clickedTaskid);
                break;
        }
    }


    /// <summary>
    /// Static entry point for accepting a task from outside this screen. The reply still goes
    /// through cmdCallBack and Update, and Update re-clicks clickedTaskid, not taskid.
    /// </summary>
    public static void CMDAcceptTask(int taskid)
    {
        DParserTask.getInstance().handler +=cmdCallBack;
        CMDTask.cmdAccetpMainTask(taskid);
    }

    public static void CMDGetRewardTask(int taskid)
    {
        DParserTask.getInstance().handler += cmdCallBack;
        CMDTask.cmdGetRewardkMainTask(taskid);
    }



    // Update is called once per frame
    void Update () {
        // A click reply has already written the button status into the cached entry. Rebuilding
        // the list and forcing the highlight keeps the selected row marked.
        if ( rflag == F_CLICK_TASK_OK) // 点击任务正常
        {
            rflag = -1;
            setData();
            setListAdapter();
            updateListForced(clickedTaskid);
        }

        // After a list reload, clickAfterInit (set only by a reward claim) requests details for
        // the chosen default task so the right panel gets filled.
        if (rflag == F_INIT_TASK_OK)
        {
            rflag = -1;
            setData();
            setListAdapter();
            if (clickAfterInit)
            {
                clickAfterInit = false;
                cmdClickTask(clickedTaskid);
            }
        }

        // Accept and cancel re-request the clicked task, which refreshes its status and panel. A
        // reward claim instead reloads the whole list and queues a click on the default task.
        if (rflag == F_ACCEPT_TASK_OK || rflag == F_CANCEL_TASK_OK || rflag == F_GETREWARD_TASK_OK)
        {
            //刷新右侧
            if (rflag == F_GETREWARD_TASK_OK) {
                showTips("领取奖励成功");
                MainCityControl.updatePlayBaseInfo();          
            }

            if (rflag == F_GETREWARD_TASK_OK)
            {
                // The default id comes from the list cached before the reload, that is, its first
                // non-null entry. With none (-1), no reload is sent and the screen keeps its
                // current data.
                int defalultTaskid = Task_main.getInstance().getDefaultTaskID();
                if (defalultTaskid > 0)
                {
                    clickedTaskid = defalultTaskid;
                    clickAfterInit = true;
                    cmdTaskInit();
                }
            }
            else
            {  
                cmdClickTask(clickedTaskid);
            }



            rflag = -1;
        }
        // On the failure path, any click queued after a reload is dropped as well, so a failed
        // list request does not lead to a later task click.
        if (rflag == 1)
        {

            rflag = -1;
            clickAfterInit = false;
            showTips(string.Empty + reason);
        }
    }

    /// <summary>
    /// Removes itself first, so it runs once per subscription. The head code selects rflag, and a
    /// click reply first copies m.button into the clicked entry's cached status. r == 1 overrides
    /// whatever was set, and obj is then cast to the failure message string.
    /// </summary>
    public static void cmdCallBack(int h, int r, object obj)
    {
        Debug.Log("  cmdCallBack  h:"+h+"   clickedTaskid="+clickedTaskid);
        DParserTask.getInstance().handler -= cmdCallBack;
        if (h == F_INIT_TASK_OK)
        {
            rflag = F_INIT_TASK_OK;
        }
        if (h == F_CLICK_TASK_OK)
        {
            Task_main.getInstance().updateTaskEnity(clickedTaskid, Task_main.getInstance().m.button);
            rflag = F_CLICK_TASK_OK;
        }
        if (h == F_ACCEPT_TASK_OK)
        {
            rflag = F_ACCEPT_TASK_OK;
        }
        if (h == F_CANCEL_TASK_OK)
        {
            rflag = F_CANCEL_TASK_OK;
        }
        if (h == F_GETREWARD_TASK_OK)
        {
            rflag = F_GETREWARD_TASK_OK;
        }

        if (r == 1)
        {
            rflag = 1;
            reason = (string)obj;
        }
    }

    /// <summary>
    /// Reloads the task list; the reply arrives as F_INIT_TASK_OK.
    /// </summary>
    private void cmdTaskInit()
    {
        DParserTask.getInstance().handler += cmdCallBack;
        CMDTask.cmdMainTaskInit();
    }

    /// <summary>
    /// Ids of 0 or below are refused without a request, and Update then shows the prompt text as a
    /// failure tip.
    /// </summary>
    public static void cmdClickTask(int taskid)
    {
        if (taskid > 0)
        {
            clickedTaskid = taskid;
            DParserTask.getInstance().handler += cmdCallBack;
            CMDTask.cmdClickMainTask(taskid);
        }
        else
        {
            rflag = 1;
            reason = "请选择任务";
        }
    }

    /// <summary>
    /// 如果当前没有选择任务，或clickedTaskID==0，则默认选择第一项任务
    /// </summary>
    public void setData()
    {
        // Falls back to the first listed task. An empty or missing list throws inside the try,
        // which is only logged, and the selection is left unchanged.
        if (clickedTaskid <= 0) //0为领取天命为默认
        {
            try
            {
                clickedTaskid = Task_main.getInstance().m.taskbasedto[0].id;
            }
            catch (System.Exception e) {
                Debug.Log("    CtrlZhuXian     setData ERROR    "+e.Message);
            }
           
   
        }

        Task_main main = Task_main.getInstance();
        // The right panel is refreshed only when the reply carried a taskdto; otherwise it keeps
        // its previous text.
        if (main != null && main.m != null && main.m.taskdto != null)
        {
            setTaskRightUIData(main.m.taskdto);
        }
    }

    /// <summary>
    /// Fills labels matched by GameObject name, each prefixed with a white colour tag. The reward
    /// line lists copper and jungong only when they are above zero, and the item is wrapped in a
    /// colour tag chosen from its quality. For example, copper 3267, jungong 0 and no item give a
    /// space, then 3267, the copper word and a tab.
    /// </summary>
    private void setTaskRightUIData(Taskdto dto)
    {
        string strcolor = "[ffffff]"; //默认为纯白，适应所有色块背景
        UILabel[] labels = GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labels.Length; i++)
        {
            UILabel label = labels[i];
            switch (label.gameObject.name)
            { 
                case "Label_VMingCheng":
                    label.text = strcolor + dto.name;
                    break;
                case "Label_VMiaoShu":
                    label.text = strcolor + dto.requestintro;
                    break;
                case "Label_VGongLue":
                    label.text = strcolor + dto.intro;
                    break;
                case "Label_VJiangLi":
                    StringBuilder sb = new StringBuilder();
                    if (dto.copper > 0)
                    {
                        sb.Append(dto.copper + "银币\t");
                    }
                    if (dto.jungong > 0)
                    {
                        sb.Append(dto.jungong + "军功\t");
                    }
                    if (dto.itemname != null && dto.itemname.Length > 0)
                    {

                        sb.Append("[" + GoodEquip.getStringColorOfEquipByQuality(dto.itemquality) + "]" + dto.itemname + "[-]");
                    }
                    label.text = strcolor + " " + sb.ToString();
                    break;
           }

        }

        // The button text follows m.button, the same value clickBtnTask switches on; any other
        // value leaves three spaces.
        int taskstatus = Task_main.getInstance().m.button;
        

        UIButton[] buttons = GetComponentsInChildren<UIButton>();
        foreach (UIButton button in buttons)
        {
            if (null != button)
            {
                if (button.gameObject.name == "ButtonTask")
                {
                    string buttonText = "   ";
                    switch (taskstatus)
                    {
                        case 0:
                            buttonText = "接受任务";
                            break;
                        case 1:
                            buttonText = "取消任务";
                            break;
                        case 2:
                            buttonText = "领取奖励";
                            break;

                    }
                    button.GetComponentInChildren<UILabel>().text = buttonText;
                }
            }
        }
        difficutyStar(dto.quality);
    }

		

    /// <summary>
    /// 参数为几个点亮图亮
    /// </summary>
    /// <param name="dif"></param>
    private void difficutyStar(int dif)
    {
        // A star's rank is the last character of its GameObject name parsed as a digit, so every
        // star name must end in one. A star is lit when its rank is below dif and it is among the
        // first ten sprites found. With dif = 3 and stars ending in 0 to 9, stars 0, 1 and 2 are
        // lit and the rest are greyed at half alpha.
        int total = 10; //最高10
        UISprite[] stars = this.objStarGroup.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < stars.Length; i++)
        {
            UISprite star = stars[i];
            string strindex = star.gameObject.name.Substring(star.gameObject.name.Length-1);
            int index = int.Parse(strindex);
            bool isbright=false;
            if (i < total)
            {
                if (index < dif)
                {
                    isbright = true;
                }
                else
                {
                    isbright = false;
                }
            }
            else
            {
                isbright = false;
            }
            

            if (isbright)
            {
                star.color = new Color(1, 1, 1, 1);
            }
            else
            {
                star.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }
    }
    /// <summary>
    /// Maps statuses 0 to 2 to their icon; any other status, negative ones included, gives an empty
    /// sprite name.
    /// </summary>
    public static string getStatusName(int status) {
        if (status >= 0 && status < SP_ST_NAMES.Length)
        {
            return SP_ST_NAMES[status];
        }
        else {
            return string.Empty;
        }
    }



    /// <summary>
    /// 加载任务列表
    /// </summary>
    public void setListAdapter()
    {
        // Runs adapterLcd first so the rows built here use the current itemScale. Existing rows
        // are found through their buttons and destroyed, then new ones are made from objItem, one
        // for each non-null entry.
        if (null != objTaskList)
        {
            adapterLcd();
            UIButton[] buttons =objTaskList.GetComponentsInChildren<UIButton>();
            foreach (UIButton button in buttons)
            {
                if (null != button && button.gameObject.transform.parent.gameObject.name.StartsWith(TAG_ITEM))
                {
                    Destroy(button.gameObject.transform.parent.gameObject);
                }
            }
            //源item是组件在Hierarchy中的星球位置
            float src_x = 8.6745f;
            float src_y = 0.0f;
            //间隔
            float gap_x = 0.0f;
            float gap_y = -40f;
            // Every row keeps x at src_x because posi_x stays 0, while y steps by -40 per list
            // index; the third entry (i = 2) sits at y = -80. A null entry is skipped but still
            // uses up its index, which leaves a gap.
            float dis_x = gap_x - src_x;
            float dis_y = gap_y - src_y;
            Task_main main = Task_main.getInstance();
            List<TaskEntity> taskbasedto = main.m.taskbasedto;
            int length = taskbasedto.Count;
            for (int i=0; i<length ; i++)
            {
                TaskEntity entity = taskbasedto[i];
                if(entity != null)
               { 
                GameObject item = Instantiate(objItem) as GameObject;
                item.SetActive(true);
                item.transform.parent = objTaskList.transform;
                // The name ties the row to its task id for updateListForced.
                item.name = TAG_ITEM + entity.id;
                int posi_x = 0;
                int posi_y = i;
                //正常值
                item.transform.localScale = itemScale;
                item.transform.localPosition = new Vector3(src_x + posi_x * dis_x, src_y + posi_y * dis_y, -73);

                    Debug.Log("加载列表:"+entity.tolog());

                    UILabel[] labels = item.GetComponentsInChildren<UILabel>();
                    UISprite[] sprites = item.GetComponentsInChildren<UISprite>();

                    foreach(UISprite sprite in sprites)
                    {
                        if (sprite.gameObject.name == "iconflag")
                        {
                            sprite.spriteName = getStatusName(entity.status);
                        }
                    }

                    foreach (UILabel label in labels)
                    {
                        if (label.gameObject.name == "Label")
                        {
                            label.text = entity.name;
                        }
                    }
               }
            }
        }


        // Reapplies the highlight after a rebuild; with no selection, rows keep their prefab
        // colours.
        if (clickedTaskid > 0)
        {
            updateListForced(clickedTaskid);
        }

        
    }

    /// <summary>
    /// 刷新左侧任务列表，使已经选择的按钮保持选中状态。 每次进入页面强制刷新一次。
    /// </summary>
    public void updateListForced(int clickedTaskID)
    {  
        // Returns for any negative id. An id of 0 still runs, and since no row matches it, every
        // row is shown unselected.
        if (clickedTaskID < 0)//数字初始化为-1，直接排除不进入；第一次进入则需要刷新
        {
            return;
        }
        if (null != objTaskList)
        {
            UIButton[] buttons = objTaskList.GetComponentsInChildren<UIButton>();
            foreach (UIButton button in buttons)
            {
                // Every button under objTaskList must sit in a row named TAG_ITEM plus a number,
                // or Substring or int.Parse throws.
                string strID = button.gameObject.transform.parent.name.Substring(TAG_ITEM.Length);
                int id = int.Parse(strID);
                UISprite sprite = button.GetComponentInChildren<UISprite>();
                // The selected row gets an opaque background sprite and yellow text; the others
                // get a transparent sprite and green text.
                if (clickedTaskID == id)
                {
                    sprite.color = new Color(1, 1, 1, 1);
                }
                else
                {
                    sprite.color = new Color(1, 1, 1, 0);
                }

                UILabel label = button.GetComponentInChildren<UILabel>();
                if (clickedTaskID == id)
                {
                    label.color = new Color(1, 1, 0, 1);
                }
                else
                {
                    label.color = new Color(0x39 * 1.0f / 255, 0x9a * 1.0f / 255, 0x3c * 1.0f / 255, 1);
                }

                sprite = null;
                label = null;
            }
            buttons = null;
        }
    }
    /// <summary>
    /// 恢复模板的编辑选项内容
    /// </summary>
    private void setTitleLabel()
    {
        // Whitens every label under this object, not only the titles, then writes the fixed title
        // text into those with known names.
        UILabel[] labels = GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
            label.color = Color.white;
            setTitleLabel(label);
        }
        labels = null;
    }

    private void setTitleLabel(UILabel label)
    {
        switch (label.gameObject.name)
        {
            case "Label_LieBiao":
                label.text = "任务列表:";
                break;
            case "Label_MingCheng":
                label.text = "名称:";
                break;
            case "Label_NanDu":
                label.text = "难度:";
                break;
            case "Label_MiaoShu":
                label.text = "描述:";
                break;
            case "Label_GongLue":
                label.text = "攻略:";
                break;
            case "Label_JiangLi":
                label.text = "奖励:";
                break;
            default:
                break;
        }
    }
}
