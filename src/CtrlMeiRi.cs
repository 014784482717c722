/*
 * Runs the daily-task panel: a task list, plus the selected task's details, reward, star rating
 * and action buttons. Clicks and confirmed dialogs subscribe the static cmdCallBack to DParserTask
 * and send a CMDTask request. The callback unsubscribes itself and only records a code in the
 * static rflag, which Update consumes on a later frame. Update then re-reads Task_main and redraws
 * through setData, setListAdapter and updateListForced, or sends a fresh init request after a
 * reward or an instant finish.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;
public class CtrlMeiRi : MonoBehaviour,UICommonListener {
	public GameObject objTaskList;
	public GameObject objItem;
	public GameObject objStarGroup;

	public const string TAG_ITEM = "taskitem";

	/// <summary>
	/// Selected task id, shared by all instances; a non-positive value means none, and setData then
	/// falls back to the first task in the list.
	/// </summary>
	public static int clickedTaskid = -1;
	
	/// <summary>
	/// Response codes matched against h in cmdCallBack; F_REFRESH_TASK_OK and F_GOLD_FINISH_TASK_OK
	/// also tag the confirmation dialogs through UICommonTip.FLAG.
	/// </summary>
	private const int F_INIT_TASK_OK        = 44202;
	private const int F_CLICK_TASK_OK        = 44201;
	private const int F_ACCEPT_TASK_OK        = 44101;
	private const int F_CANCEL_TASK_OK        = 44102;
	private const int F_GETREWARD_TASK_OK        = 44103;
	private const int F_GOLD_FINISH_TASK_OK        = 44104;
	private const int F_REFRESH_TASK_OK        = 44302;
	
	/// <summary>
	/// Built once, on first use by setTaskRightUIData, mapping detail label names to the cases of
	/// its switch.
	/// </summary>
	private static Dictionary<string,int> labelMap = null;
	private static Dictionary<string,int> tagList = null;
	
	/// <summary>
	/// -1 when idle, a response code after success, or 1 after a failure whose message is kept in
	/// reason.
	/// </summary>
	static int rflag = -1;
	static string reason = string.Empty;
	
	
	// Use this for initialization
	void Start () {
		setTitleLabel();
	}
	
	void showTips(string msg){
		if(null!=MainCityControl.objCommonTips){
			UICommonTip cmdTips = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
			
			if(null!=cmdTips){
				cmdTips.setTipUIVisble("",msg+"",null);
				
			}
		}
	}
	void showTips(string msg,UICommonListener listener){
		if(null!=MainCityControl.objCommonTips){
			UICommonTip cmdTips = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
			
			if(null!=cmdTips){
				cmdTips.setTipUIVisble("",msg+"",listener);
				
			}
		}
	}
	//对话框 确定
	public void doConfirm(int flag,object obj ){
		// The flag matches the code that clickBtnRefresh or clickBtnFinishedNow stored in
		// UICommonTip.FLAG; any other flag sends nothing.
		if(flag == F_REFRESH_TASK_OK){
			DParserTask.getInstance().handler += new DParserTask.DParserHandler(cmdCallBack);
			CMDTask.cmdDailyTaskRefresh();
		}
		if(flag == F_GOLD_FINISH_TASK_OK){
			DParserTask.getInstance().handler += new DParserTask.DParserHandler(cmdCallBack);
			CMDTask.cmdFinishTaskNow(clickedTaskid);
		}
		
	}
	//对话框 取消
	public void doCancel(){
		
	}
	
	
	
	private void clickBtnRefresh(){
		Debug.Log("-------------clickBtnRefresh---");
		UICommonTip.FLAG = F_REFRESH_TASK_OK;
		showTips("您确定要花[7070ff]10钻石[-]刷新任务?",this);

		
	}
	private void clickBtnTask(){
		// The button state held in Task_main decides which request goes out for clickedTaskid; a
		// value outside the three cases sends nothing and subscribes nothing.
		int button_id =  Task_main.getInstance().m.button;
		Debug.Log("-------------clickBtnTask---button_id:"+button_id);
		switch(button_id){
		case (int)GameTaskStatus.accept:
			DParserTask.getInstance().handler += new DParserTask.DParserHandler(cmdCallBack);
			CMDTask.cmdAccetpMainTask(clickedTaskid);
			break;
		case (int)GameTaskStatus.cancel:
			DParserTask.getInstance().handler += new DParserTask.DParserHandler(cmdCallBack);
			CMDTask.cmdCancelMainTask(clickedTaskid);
			break;
		case (int)GameTaskStatus.getreward:
			DParserTask.getInstance().handler += new DParserTask.DParserHandler(cmdCallBack);
			CMDTask.cmdGetRewardkMainTask(clickedTaskid);
			break;
		}
	}
	
	private void clickBtnFinishedNow(){
		UICommonTip.FLAG = F_GOLD_FINISH_TASK_OK;
		showTips("您确定要花[7070ff]10钻石[-]完成任务?",this);
	}

	
	public static void cmdClickTask(int taskid){
		// A non-positive id never reaches the server: it is reported through the same rflag and
		// reason path as a server failure, so Update shows the prompt.
		if(taskid>0){
			clickedTaskid = taskid;
			DParserTask.getInstance().handler += new DParserTask.DParserHandler(cmdCallBack);
			CMDTask.cmdClickMainTask (taskid);
		}else{
			rflag = 1;
			reason = "请选择任务";
		}
		
	}
	void Update(){
		if(rflag == F_CLICK_TASK_OK){
			rflag = -1;
			setData();
			updateListForced(clickedTaskid);
		}	
		if(rflag == F_INIT_TASK_OK){
			rflag = -1;
			setData();
			setListAdapter();
			updateListForced(clickedTaskid);
		}
		
		if(rflag == F_ACCEPT_TASK_OK || rflag == F_CANCEL_TASK_OK || rflag == F_GETREWARD_TASK_OK){
			// The panel is not redrawn here after a reward; the list is rebuilt by the init branch
			// once the init response arrives.
			if(rflag == F_GETREWARD_TASK_OK){
					showTips("领取奖励成功");
					MainCityControl.updatePlayBaseInfo();
					DParserTask.getInstance().handler += new DParserTask.DParserHandler(cmdCallBack);
					CMDTask.cmdDailyTaskInit();
			}
			if(rflag == F_ACCEPT_TASK_OK || rflag == F_CANCEL_TASK_OK){
				// Accept and cancel do not reload the list: the entity for clickedTaskid takes the
				// new button state as its status before the list is rebuilt from the cached model.
				TaskEntity task = Task_main.getInstance().getTaskEntityByID(clickedTaskid);
				if(task!=null){
					task.status = Task_main.getInstance().m.button;
					setData ();
					setListAdapter();
					updateListForced(clickedTaskid);
				}
			}
			
			rflag = -1;
		}
		
		if(rflag == F_REFRESH_TASK_OK){
			rflag = -1;
			// Refresh and instant finish clear the selection, so the next setData picks the first
			// task of the new list.
			clickedTaskid =-1;
			setData();
			setListAdapter();
			
		}
		if(rflag == F_GOLD_FINISH_TASK_OK){
			rflag = -1;
			clickedTaskid =-1;
			showTips("已成功完成任务");
			MainCityControl.updatePlayBaseInfo();
			DParserTask.getInstance().handler += new DParserTask.DParserHandler(cmdCallBack);
			CMDTask.cmdDailyTaskInit();
		}
		if (rflag == 1) {
			rflag = -1;
			showTips(string.Empty + reason );
		}
		
	}
	
	public static void cmdCallBack(int h, int r, object obj) {
		Debug.Log("  cmdCallBack  h:" + h);
		DParserTask.getInstance().handler -= cmdCallBack;
		// The init response is matched against GameServerCmd.DAILYTASK_INIT rather than
		// F_INIT_TASK_OK, but is still recorded as F_INIT_TASK_OK for Update.
		if(h==(int)GameServerCmd.DAILYTASK_INIT){
			rflag = F_INIT_TASK_OK;
		}
		if(h==F_CLICK_TASK_OK){
			rflag = F_CLICK_TASK_OK;
		}
		if(h==F_ACCEPT_TASK_OK){
			rflag = F_ACCEPT_TASK_OK;
		}
		if(h==F_CANCEL_TASK_OK){
			rflag = F_CANCEL_TASK_OK;
		}
		if(h==F_GETREWARD_TASK_OK){
			rflag = F_GETREWARD_TASK_OK;
		}
		if(h==F_GOLD_FINISH_TASK_OK){
			rflag = F_GOLD_FINISH_TASK_OK;
		}
		if(h==F_REFRESH_TASK_OK){
			rflag = F_REFRESH_TASK_OK;
		}
		
		// Checked last, so a failure overrides any success code set above.
		if (r == 1) {
			rflag = 1;
			reason = (string)obj;
		}
	}
	
	public void setData() {
		if(clickedTaskid <=0 ){
			// A null model or an empty task list throws here; the exception is only logged, and
			// clickedTaskid keeps its old value.
			try{
				clickedTaskid = Task_main.getInstance().m.taskbasedto[0].id;
			}catch(System.Exception e){
				Debug.Log("    CtrlMeiRi.cs    setData ERROR    "+e.Message);
			}
			
		}
		
		Task_main meg =Task_main.getInstance();
		if(meg!=null &&meg.m!=null && meg.m.taskdto!=null){
			setTaskRightUIData (meg.m.taskdto);
		}
	}

	void setTaskRightUIData(Taskdto dto){
		string strValue = "[00c0ff]";
		UILabel[] labels = GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels){
			string labelKey = label.gameObject.name;
			if(labelKey !=null ){
				if(labelMap == null){
					labelMap = new Dictionary<string, int>(){
						{	   "Label_VMingCheng",0}	,
						{	   "Label_VMiaoShu",1}	,
						{	   "Label_VGongLue",2}	,
						{	   "Label_VJiangLi",3}	,
						{	   "Label_VShuaXin",4},
						{	   "Label_VJinRiWanCheng",5},
						{	   "Label_VMaxStar",6}
					};
				}
				int tLableIndex =0;
				if(labelMap.TryGetValue(labelKey,out tLableIndex)){
					switch(tLableIndex){
					case 0:label.text = strValue + dto.name;break;
					case 1:label.text =  strValue + dto.requestintro;break;
					case 2:label.text =  strValue + dto.intro;break;
					case 3:
						// Only positive amounts and a non-empty item name are added. For example,
						// copper 500 with no jungong and no item gives the color tag, a space, 500
						// with its currency word, and a tab.
						System.Text.StringBuilder sb = new System.Text.StringBuilder();
						if(dto.copper >0){
							sb.Append(dto.copper+"银币\t");
						}
						if(dto.jungong >0){
							sb.Append(dto.jungong+"军功\t");
						}
						if(dto.itemname!=null && dto.itemname.Length>0){
							sb.Append("["+GoodEquip.getStringColorOfEquipByQuality(dto.itemquality)+"]"+dto.itemname+"[-]");
						}
						label.text =  strValue+ " "+sb.ToString() ;
						break;
						
					case 4:label.text = strValue+"10钻石";
						break;
						
					// Shows done and maximum counts, for example 3/10.
					case 5:label.text = strValue+Task_main.getInstance().m.donenum+"/"+Task_main.getInstance().m.maxdonenum;break;
					case 6:label.text = strValue+ Task_main.getInstance().m.maxquality+"[-]  [ff0000](星级越高获得戒指品质越高)[-]";break;
					}
				}
			}
			
		}
		int button = Task_main.getInstance().m.button;
		UIButton[] buttons = GetComponentsInChildren<UIButton>();
		foreach(UIButton button1 in buttons){
			if(null!=button1&&button1.gameObject.name =="ButtonTask"){
				string text = "   ";
				// Any state other than 0, 1 or 2 leaves the caption as blank spaces.
				switch(button){
				case 0:text = "接受任务";break;
				case 1:text = "取消任务";break;
				case 2:text = "领取奖励";break;
				}
				
				button1.GetComponentInChildren<UILabel>().text = text;
			}
			if(null != button1&&button1.gameObject.name =="ButtonFinishTask"){
				Vector3 localposition =  button1.gameObject.transform.localPosition;
				// The finish-now button goes back to z 0 only in the cancel state; otherwise it is
				// moved to z 999999, keeping its x and y.
				if(button == (int)GameTaskStatus.cancel){
					button1.gameObject.transform.localPosition = new Vector3(localposition.x,localposition.y,0f);
				}else {
					button1.gameObject.transform.localPosition = new Vector3(localposition.x,localposition.y,999999f);
				}
			}
		}
		difficutyStar(dto.quality);
		
	}
	void difficutyStar(int dif){
		int count = 10;
		UISprite[] sprites = objStarGroup.GetComponentsInChildren<UISprite>();
		
		for(int i=0;i<sprites.Length;i++){
			UISprite sprite =sprites[i];
			
			// The last character of the sprite name is parsed as its star index, so names must end
			// in a digit and a non-digit throws. Only the first ten sprites found can be lit. With
			// dif 3, stars ending in 0, 1 and 2 turn full white, and the rest are dimmed to half
			// gray at half alpha.
			string name = sprite.gameObject.name.Substring(sprite.gameObject.name.Length-1);
			int index = int.Parse(name);
			
			bool bClearStar = false;
			if(i<count){
				if(index<dif){
					bClearStar = true;
				}else{
					bClearStar = false;
				}
			}else{
				bClearStar = false;
			}
			
			if(bClearStar){
				sprite.color = new Color(1f,1f,1f,1f);
			}else{
				sprite.color = new Color(0.5f,0.5f,0.5f,0.5f);
			}
		}
	}
	/// <summary>
	/// Rebuilds the task rows from Task_main's taskbasedto; a null objTaskList does nothing, but a
	/// null model or list throws.
	/// </summary>
	public  void setListAdapter(){
		if(null != objTaskList){
			UIButton[]  tBtns = objTaskList.GetComponentsInChildren<UIButton>();
			
			// Old rows are found through their buttons' parents named with TAG_ITEM; Unity defers
			// Destroy to the end of the frame, so they still exist for the rest of it.
			foreach(UIButton btn in tBtns){
				if(null!=btn && btn.gameObject.transform.parent.gameObject.name.StartsWith(TAG_ITEM)){
					Destroy(btn.gameObject.transform.parent.gameObject);
				}
			}
			
			float menuX = 0f;
			float menuY = 0f;
			float startX = 0f;
			float startY = -40;
			// addX is 0 and addY is -40, so rows form one column: row i sits at y = -40 * i, for
			// example -80 for the third entry.
			float addX = startX-menuX;
			float addY = startY-menuY;
			Task_main meg =Task_main.getInstance();
			List<TaskEntity> tList = meg.m.taskbasedto;
			int countArray = tList.Count;
			for(int i =0;i<countArray;i++){
				TaskEntity dto = tList[i];
				// Null entries are skipped but keep their row index, which leaves a gap.
				if(dto!=null){
					GameObject item0 =  Instantiate(objItem) as GameObject;
					item0.SetActive(true);
					item0.transform.parent = objTaskList.transform;
					// The name carries the task id, which updateListForced reads back by stripping
					// TAG_ITEM.
					item0.name  = TAG_ITEM+(dto.id);
					int cur_lie = 0;
					int cur_hang = i;
					
					item0.transform.localScale = new Vector3(10,6,1f);
					item0.transform.localPosition = new Vector3(menuX+cur_lie*addX,menuY+cur_hang*addY,-73);
					
					UILabel[] labels = item0.GetComponentsInChildren<UILabel>();
					UISprite[] sprites = item0.GetComponentsInChildren<UISprite>();
					foreach(UISprite sprite in sprites){
						if(sprite.gameObject.name == "iconflag"){
							sprite.spriteName = CtrlZhuXian.getStatusName(dto.status);
						}
					}
					foreach(UILabel label in labels){
						if(label.gameObject.name == "Label"){
							label.text= dto.name;
						}
					}
					
				}
				
				
			}
		}
	}
	
	void updateListForced(int clickedTaskID){
		if(null != objTaskList){
			UIButton[]  tBtns = objTaskList.GetComponentsInChildren<UIButton>();
			
			foreach(UIButton btn in tBtns){
				// Every button's parent must be named TAG_ITEM followed by an integer, for example
				// taskitem12 giving 12, or int.Parse throws.
				string name = btn.gameObject.transform.parent.gameObject.name;
				string resultName = name.Substring(TAG_ITEM.Length);
				int curId = int.Parse(resultName);
				UILabel label = btn.GetComponentInChildren<UILabel>();
				// The selected task's label turns blue; all others get the reddish default.
				if(clickedTaskID == curId){
					label.color = new Color(0f,0f,1f,1f);
				}else{
					label.color = new Color(0.784313738f,0.286274523f,0.286274523f,1f);
				}
				
				
			}
		}
	}
	void setTitleLabel(){
		
		UILabel[] labels =GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels){
			setTitleLabel(label);
		}
	}
	
	//这是全服用的，传入的UILabel 是策划设计的展示用文字。传出的UILabel是维护的文字
	void setTitleLabel(UILabel label){
		switch(label.gameObject.name){
		case "Label_LieBiao":label.text= "任务列表:";break;
		case "Label_MingCheng":label.text= "名称:";break;
		case "Label_NanDu":label.text= "难度:";break;
		case "Label_MiaoShu":label.text= "描述:";break;
		case "Label_GongLue":label.text= "攻略:";break;
		case "Label_JiangLi":label.text= "奖励:";break;
		case "Label_ShuaXin":label.text= "刷新任务";break;
		case "Label_ShuoMing":label.text= "本周完成最高星级数:";break;
		case "Label_JinRiWanCheng": label.text= "今日完成任务数量:";break;
		case "LabeBtnFinish": label.text= "立刻完成";break;
			
		}
	}
}
