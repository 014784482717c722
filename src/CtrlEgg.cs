/*
 * Drives the golden-egg panel. Button handlers and the confirm dialog first subscribe the static
 * cmdCallBack to DParserTask, then send an egg request through CMDTask. The callback unsubscribes
 * itself and only records the outcome in the static rflag and reason. Update polls rflag each
 * frame, resets it to -1 and does the UI work. After an init it rewrites the labels, with hammer
 * and egg counts from EggInfo. After a hit it refreshes player info, re-requests egg data and
 * shows the reward.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;
public class CtrlEgg : MonoBehaviour,UICommonListener {
	
	/// <summary>
	/// Response codes compared with the h argument of cmdCallBack; F_HIT_EGG_OK is also stored in
	/// UICommonTip.FLAG before the hit-all confirmation opens.
	/// </summary>
	private const int F_INIT_EGG_OK        = 90101;
	private const int F_HIT_EGG_OK        = 90102;
	
	private static Dictionary<string,int> tagMap = null;

	/// <summary>
	/// Pending outcome shared by all instances: -1 means nothing to do, a response code means
	/// success, and 1 means failure with the message kept in reason.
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
		// Confirming the hit-all dialog sends the request with argument 2, whatever flag is passed
		// in.
		DParserTask.getInstance().handler += new DParserTask.DParserHandler(cmdCallBack);
		CMDTask.cmdHitEggs(2);
	}
	//对话框 取消
	public void doCancel(){
		
	}

	private void clickBtnHitOne(){
		Debug.Log("-------clickBtnHitOne");
		DParserTask.getInstance().handler += new DParserTask.DParserHandler(cmdCallBack);
		CMDTask.cmdHitEggs(0);
		
	}
	private void clickBtnHitTen(){
		Debug.Log("-------clickBtnHitTen");
		DParserTask.getInstance().handler += new DParserTask.DParserHandler(cmdCallBack);
		CMDTask.cmdHitEggs(1);
		
	}
	private void clickBtnHitAll(){
		Debug.Log("-------clickBtnHitAll");
		int costCount = EggInfo.getInstance().getHitAllCost();
		// No dialog opens when the cost reported by EggInfo is zero or negative.
		if(costCount> 0){
			UICommonTip.FLAG = F_HIT_EGG_OK;
			string showcontext = string.Format("您确定花费[7070ff]{0}钻石[-]砸开全部金蛋", costCount);
			showTips(showcontext,this);
		}
	}
	void initEgg(){
		DParserTask.getInstance ().handler += new DParserTask.DParserHandler (cmdCallBack);
		CMDTask.cmdEggsInnit ();
	}
	public static void cmdCallBack(int h, int r, object obj) {
		Debug.Log("  cmdCallBack  h:" + h);
		DParserTask.getInstance().handler -= cmdCallBack;
		if(h==F_HIT_EGG_OK){
			rflag = F_HIT_EGG_OK;
		}
		if(h==F_INIT_EGG_OK){
			rflag = F_INIT_EGG_OK;
		}
		// Checked last, so a failure overrides a success code set above in the same call.
		if (r == 1) {
			rflag = 1;
			reason = (string)obj;
		}
	}
	void Update(){
		if(rflag == F_INIT_EGG_OK){
			rflag = -1;
			setData();
		}	
		
		if(rflag == F_HIT_EGG_OK){
			rflag = -1;
			MainCityControl.updatePlayBaseInfo();
			initEgg();
			string rewards = EggRewardInfo.getInstance().getReward();
			// A null reward text, or one of three characters or fewer such as an empty string,
			// falls through to the nothing-won message.
			if(rewards!=null && rewards!=string.Empty && rewards.Length>3){
				showTips("获得奖励:\n"+rewards);
			}else{
				showTips("什么也没砸到,重新再来吧,亲!\n");
			}
		}
		if (rflag == 1) {
			rflag = -1;
			showTips(string.Empty + reason );
		}
		
	}

	public void setData() {
		setTitleLabel ();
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
		case "Label_Za1Ge":label.text= "砸一个蛋";break;
		case "Label_Za10Ge":label.text= "砸十个蛋";break;
		case "Label_ZaQuanBu":label.text= "全部砸开";break;
		case "Label_DanShu":label.text= "你今天剩余金蛋的个数:";break;
		case "Label_ChuiZiShu":label.text= "你当前的锤子数:";break;
		case "Label_ShuoMing":label.text= "金蛋里可能有极品装备!\n 更多锤子可以在征战和征收中获得!\n 使用钻石可以全部砸开,三个金蛋花费一钻石";break;
			
		case "Label_VChuiZiShu":
				EggInfo meg =EggInfo.getInstance();
				if(meg!=null && meg.m!=null){
					label.text = meg.m.hammer +string.Empty;
				}else{
					label.text = string.Empty ;
				}
			break;
		case "Label_VDanShu":
				EggInfo eggInfo =EggInfo.getInstance();
				if(eggInfo!=null && eggInfo.m!=null){
					label.text = eggInfo.m.goldegg +string.Empty;
				}else{
					label.text = string.Empty ;
				}
			break;
		}
		
	}

}
