/*
 * Drives a legion-info panel built with NGUI: it fills labels and buttons from the shared
 * Army_Data and LegionDtoJoinInInfo singletons, opens a small edit dialog for the name, badge or
 * motto, and sends legion commands through CMDLegion. Each command first subscribes cmdCallBack to
 * the DParserArmy handler, and the callback unsubscribes itself on the first reply it gets. The
 * callback only records the reply code in static fields, and Update acts on it in a later frame by
 * refreshing, closing the dialog or leaving the panel. Role-dependent parts (legionkey 8) decide
 * which buttons stay on screen and what the fifth button does.
 */
using UnityEngine;
public class CtrlLegionInfo : MonoBehaviour
{
	/// <summary>
	/// Reply codes compared against the handler's first argument; each one maps to a follow-up
	/// action in Update.
	/// </summary>
	const int F_INIT_OK = 32121;
	const int F_M_LEGION_NAME_OK=32125;
	const int F_M_LEGION_JUNHUI_OK=32123;
	const int F_M_LEGION_SIGN_OK=32112;
	const int F_DISMISS_LEGION_OK=32126;
	const int F_CANCEL_DISMISS_LEGION_OK=32127;
	const int F_EXIT_LEGION_OK=32113;
	const string color="[ffffff]";
	const int U_NAME=1;
	const int U_JUNHUI=2;
	const int U_SIGN=3;
	public GameObject objModifyUI;
	public GameObject objClose;
	/// <summary>
	/// Remembers which edit dialog is open (U_NAME, U_JUNHUI or U_SIGN); -1 means none, and then
	/// clickBtnModifyUIOK sends nothing.
	/// </summary>
	private int modifyUIFlag=-1;
	void Start()
	{
		// The edit dialog starts hidden. Captions are set once here, and data labels are only
		// filled after an info reply arrives.
		objModifyUI.SetActive(false);
		
		setTitleLabel();
	}
	
	void cmdLegionInfoInit()
	{
		// Subscribe before sending, so the reply cannot arrive with no listener attached.
		DParserArmy.getInstance().handler+=cmdCallBack;
		CMDLegion.cmdLegionInfoInit();		
	}
	void clickBtnModifyName()
	{
		this.modifyUIFlag=U_NAME;
		this.loadModifyUI(U_NAME);
	}
	void clickBtnModifyJunCalteno()
	{
		this.modifyUIFlag=U_JUNHUI;
		this.loadModifyUI(U_JUNHUI);
	}
	void clickBtnSendMail()
	{
		Debug.Log("  发送军团邮件   ");
		LegionCtrl1.mailToName="军团邮件";
		// Opens the mail view in legion-mail mode after setting the recipient name that the mail
		// screen reads from LegionCtrl1.
		ClickMainBtn.mMainCityControl.setMail(1,4);//1 发送 4军团邮件
		ClickBtnHomeoffice baseHomeoffice=objClose.GetComponent<ClickBtnHomeoffice>();
		ClickBtnHomeoffice.m=1;
	}
	void clickBtnDismissLegion()
	{
		Army_Data data=Army_Data.getInstance();
		// The dismiss countdown in milliseconds picks the action: zero or below requests
		// dismissal, and a running countdown cancels it.
		if(data.m.cd<=0)
		{
			DParserArmy.getInstance().handler+=cmdCallBack;
			CMDLegion.cmdDismissLegion();
		}
		else if(data.m.cd>0)
		{
			DParserArmy.getInstance().handler+=cmdCallBack;
			CMDLegion.cmdDismissLegionCancel();
		}
	
	}
	void clickBtnSignOffLegion()
	{
		// The leader edits the motto here; any other member leaves the legion.
		if(LegionDtoJoinInInfo.getInstance().m.legionkey!=8)
		{
			DParserArmy.getInstance().handler+=cmdCallBack;
			CMDLegion.cmdExitLegion();
			return;
		}
		this.modifyUIFlag=U_SIGN;
		this.loadModifyUI(U_SIGN);
	}
	void clickBtnModifyUIOK()
	{
		Debug.Log("   \t\t\tclickBtnModifyUIOK  modifyUIFlag:"+this.modifyUIFlag);
		// Starts empty, so if no child named InputVad exists, every branch below ends in the
		// invalid-input tip.
		string str=string.Empty;
		UIInput[] inputs=this.objModifyUI.GetComponentsInChildren<UIInput>();
		for(int i=0;i<inputs.Length;i++)
		{
			if(inputs[i].gameObject.name=="InputVad")
				str=inputs[i].text;
		}
		Debug.Log("     clickBtnModifyUIOK:"+str);
		if(this.modifyUIFlag==U_NAME)
		{
			// A name must be 1 to 4 characters. For example, "ab" is sent, while an empty or
			// five-character string only shows the tip.
			if(str!=null
			&&str.Length>0
			&&str.Length<=4)
			{
				DParserArmy.getInstance().handler+=cmdCallBack;
				int legionid=LegionDtoJoinInInfo.getInstance().m.legionid;
				CMDLegion.cmdModifyLegionName(legionid,str);
			}else
			{
				MainCityControl.showTips("输入非法");
			}
		}else if(this.modifyUIFlag==U_JUNHUI)
		{
			// The badge must be exactly one character.
			if(str!=null
			&&str.Length>0
			&&str.Length<=1)
			{
				DParserArmy.getInstance().handler+=cmdCallBack;
				CMDLegion.cmdModifyJunCalteno(str);
			}else
			{
				MainCityControl.showTips("输入非法");
			}
		}else if(this.modifyUIFlag==U_SIGN)
		{
			// The motto only has to be non-empty and has no upper length limit here.
			if(str!=null
			&&str.Length>0)
			{
				DParserArmy.getInstance().handler+=cmdCallBack;
				CMDLegion.cmdModifyLegionSign(str);
			}else
			{
				MainCityControl.showTips("输入非法");
			}
		}		
	}
	
	void clickBtnModifyClose()
	{
		this.closeModifyUI();
	}
	/// <summary>
	/// Static, so the value is shared by every instance of this panel. It holds a single pending
	/// reply, and a later callback overwrites one that Update has not handled yet.
	/// </summary>
	static int rfalg=-1;
	static string reason=string.Empty;
	void Update()
	{
		if(rfalg==1)
		{
			rfalg=-1;
			// The error reason comes from the reply object, which cmdCallBack cast to string.
			MainCityControl.showTips(""+reason);
			
		}
		if(rfalg==F_INIT_OK)
		{
			rfalg=-1;
			this.setData();
		}
		// After a successful edit, the info is requested again so the labels show the new value,
		// then the dialog closes and the flag resets.
		if(rfalg==F_M_LEGION_NAME_OK
		|| rfalg==F_M_LEGION_JUNHUI_OK
		|| rfalg==F_M_LEGION_SIGN_OK)
		{
			rfalg=-1;
			this.cmdLegionInfoInit();
			this.closeModifyUI();
			this.modifyUIFlag=-1;
		}
		if(rfalg==F_DISMISS_LEGION_OK
		|| rfalg==F_CANCEL_DISMISS_LEGION_OK)
		{
			rfalg=-1;
			cmdLegionInfoInit();
		}
		// Out of the legion, the joined panel gives way to the legion list.
		if(rfalg==F_EXIT_LEGION_OK)
		{
			rfalg=-1;
			// Destroys the panel two levels up from this object, then opens the legion screen with
			// arguments 1 and 0.
			Destroy(this.transform.parent.parent.gameObject);
			ClickMainBtn.mMainCityControl.setLegion(1,0);
		}
		
		
		
	}
	void cmdCallBack(int h,int r,object obj)
	{
		// One-shot subscription: every command adds the handler again, so removing it here keeps
		// each request at exactly one callback.
		DParserArmy.getInstance().handler-=cmdCallBack;
		Debug.Log("   LegionCtrl1 cmdCallBack   "+h+"   r:"+r);
		if(h==F_INIT_OK)
		{
			rfalg=F_INIT_OK;
		}
		if(h==F_M_LEGION_NAME_OK)
		{			
			rfalg=F_M_LEGION_NAME_OK;
		}
		if(h==F_M_LEGION_JUNHUI_OK)
		{			
			rfalg=F_M_LEGION_JUNHUI_OK;
		}
		if(h==F_M_LEGION_SIGN_OK)
		{			
			rfalg=F_M_LEGION_SIGN_OK;
		}
		if(h==F_DISMISS_LEGION_OK)
		{			 
			rfalg=F_DISMISS_LEGION_OK;
		}
		if(h==F_CANCEL_DISMISS_LEGION_OK)
		{			 
			rfalg=F_CANCEL_DISMISS_LEGION_OK;
		}
		if(h==F_EXIT_LEGION_OK)
		{			 
			rfalg=F_EXIT_LEGION_OK;
		}
		// Checked last, so a failing reply replaces any success code set above. Update then shows
		// the tip instead of refreshing.
		if(r==1)
		{
			rfalg=1;
			reason=(string)obj;
		}		
	}
	/// <summary>
	/// Labels are filled before buttons, and both return early when the singletons are not loaded
	/// yet.
	/// </summary>
	public void setData()
	{		
		this.setLabels();
		// The panel's texts are set by matching child GameObject names, so renaming a label in the
		// scene silently leaves it blank.
		this.setButtons();
	}
	private void setLabels()
	{
		Army_Data data=Army_Data.getInstance();
		if(data==null||data.m==null)
			return;
		Army_DataM army=data.m;
		UILabel[] ls=this.GetComponentsInChildren<UILabel>();
		for(int i=0;i<ls.Length;i++)
		{
			switch(ls[i].gameObject.name)
			{
			case "1VLabel_MingCheng":
				// color is an NGUI colour tag placed before each value.
				ls[i].text=color+army.legionname;
				break;
			case "2VLabel_ChuangJian":
				ls[i].text=color+army.createdate;
				break;
			case "3VLabel_DengJi":
				ls[i].text=color+army.legionlv+"级";
				break;
			case "4VLabel_ChuangShiRen":
				ls[i].text=color+army.creater;
				break;
			case "5VLabel_SuoShuGuoJia":
			ls[i].text=color+City.getNationDesForLegion(army.nation);
				break;
			case "6VLabel_RenShu":				
				ls[i].text=color+army.memnum+" / "+ army.maxnum;
				break;
			case "7VLabel_JunTuanZhang":
				ls[i].text=color+army.jtz;
				break;
			case "8VLabel_DuJun":
				ls[i].text=color+army.dj ;
				break;
			case "9VLabel_YingZhang":
				ls[i].text=color+army.yz ;
				break;
			case "10VLabel_QianFuZhang":
				ls[i].text=color+army.qfz ;
				break;
			case "11VLabel_BaiFuZhang":
				ls[i].text=color+army.bfz ;
				break;
			case "12VLabel_QianMing":
				ls[i].text=color+army.message;
				break;
			case "VLabel_JunCalteno"://军旗
				ls[i].text=color+ army.badge;
				break;
			case "Label_JieSan":
				// The dismiss button reads as "cancel" only for legionkey 8 while a countdown
				// runs, matching the branch in clickBtnDismissLegion.
				if(army.cd>0
				&& LegionDtoJoinInInfo.getInstance().m.legionkey==8){
					ls[i].text="终止解散";
				}else
					ls[i].text="解散军团";
				break;
			case "VLabelDismissTime":
				// Stops any earlier repeat first, so a repeated setData does not stack several
				// timers that each subtract a second.
				this.CancelInvoke();
				this.dismissLabel=ls[i];
				if(data.m.cd>0){
					ls[i].text="解散时间[ffffff]"+CDPannelEntity.getTimeByMillSecords(data.m.cd);
					// Ticks once per second after a one-second delay.
					this.InvokeRepeating("updateDismissCD",1,1);
				}
				else
					ls[i].text="";					
				break;
			default:
				break;
			}		
		}
	}
	/// <summary>
	/// Set by setLabels. updateDismissCD writes into it and only logs a warning while it is null.
	/// </summary>
	UILabel dismissLabel=null;
	void updateDismissCD()
	{
		if(null!=dismissLabel)
		{
			Army_Data data=Army_Data.getInstance();
			if(data==null||data.m==null)
				return;
			if(data.m.cd>0)
			{
				// Counts down the shared data itself, so clickBtnDismissLegion sees the same
				// value. For example, cd 2000 shows 1000, then 0, and on the next tick it stays at
				// 0 and the timer stops.
				data.m.cd-=1000;
				dismissLabel.text="解散时间[ffffff]"+CDPannelEntity.getTimeByMillSecords(data.m.cd);
			}else 
			{
				data.m.cd=0;
				this.CancelInvoke();
			}
		}else
			Debug.LogWarning("   ERROR  Legion1 dismissLabel CD  is NULL ");
	}
	private void setButtons()
	{
		LegionDtoJoinInInfo info=LegionDtoJoinInInfo.getInstance();
		Army_Data data=Army_Data.getInstance();
		if(data==null||data.m==null)
			return;
		if(info==null||info.m==null)
			return ;
		Army_DataM army=data.m;
		int key=info.m.legionkey;
		// Only legionkey 8 gets the editing buttons and the motto action; every other key leaves
		// the legion through that button.
		bool rEditor=key==8;
		UIButton[] ls=this.GetComponentsInChildren<UIButton>();
		for(int i=0;i<ls.Length;i++)
		{
			Vector3 vec=ls[i].gameObject.transform.localPosition;
			switch(ls[i].gameObject.name)
			{
			case "Button_1GaiMing":
				if(rEditor)
					ls[i].gameObject.transform.localPosition=new Vector3(vec.x,vec.y,-0.5891289f);
				else
					ls[i].gameObject.transform.localPosition=new Vector3(vec.x,vec.y,999999f);
				break;
			case "Button_2GaiJunCalteno":
				if(rEditor)					ls[i].gameObject.transform.localPosition=new Vector3(vec.x,vec.y,-0.5891289f);
				else
					ls[i].gameObject.transform.localPosition=new Vector3(vec.x,vec.y,999999f);
				break;
			case "Button_3FaYouJian":
				if(rEditor)					ls[i].gameObject.transform.localPosition=new Vector3(vec.x,vec.y,-0.5891289f);
				else
					ls[i].gameObject.transform.localPosition=new Vector3(vec.x,vec.y,999999f);
				break;
			case "Button_4JieSan":
				if(rEditor)					ls[i].gameObject.transform.localPosition=new Vector3(vec.x,vec.y,-0.5891289f);
				else
					ls[i].gameObject.transform.localPosition=new Vector3(vec.x,vec.y,999999f);
				break;
			case "Button_5GaiQianMing":
				// The fifth button stays visible for everyone, and only its caption changes with
				// the role.
				UILabel[] labels=ls[i].gameObject.GetComponentsInChildren<UILabel>();
				for(int j=0;j<labels.Length;j++)
				{
					if(labels[j].gameObject.name=="Label_GaiQianMing")
					{
						if(rEditor)
							labels[j].text="修改军团签名";
						else
							labels[j].text="退出军团";
						break;
					}
				}				
				break;
			default:
				break;
			}			
		}
		
	}
	void loadModifyUI(int flag)
	{
		// Without an assigned dialog nothing opens. modifyUIFlag has already been set by the
		// caller.
		if(null==this.objModifyUI)
			return;
		objModifyUI.SetActive(true);		
		UILabel[] ls=this.objModifyUI.GetComponentsInChildren<UILabel>();
		for(int i=0;i<ls.Length;i++)
		{
			// The flag selects one set of the dialog's title, hint and rules text, and labels with
			// other names are left as they were.
			if(flag==U_NAME)
			{
				switch(ls[i].gameObject.name)
				{				
				case "LabelBtnOK":
					ls[i].text="确定";
					break;
				case "LabelInput":
					ls[i].text="请在这输入军团名称";
					ls[i].color=new Color(1,0,1,1);
					break;
				case "LApplyTitle":
					ls[i].text="修改军团名称";
					break;
				case "LValidate":
					ls[i].text="说明:花费[00ff00]50钻石[-] (四个字以内)";
					break;
				default:
					break;
				}	
			}else if(flag==U_JUNHUI)
			{
				switch(ls[i].gameObject.name)
				{				
				case "LabelBtnOK":
					ls[i].text="确定";
					break;
				case "LabelInput":
					ls[i].text="请在这输入军旗";
					ls[i].color=new Color(1,0,1,1);
					break;
				case "LApplyTitle":
					ls[i].text="修改军旗";
					break;
				case "LValidate":
					ls[i].text="说明:只能输入一个字";
					break;
				default:
					break;
				}
			}else if(flag==U_SIGN)
			{
				switch(ls[i].gameObject.name)
				{				
				case "LabelBtnOK":
					ls[i].text="确定";
					break;
				case "LabelInput":
					ls[i].text="";
					break;
				case "LApplyTitle":
					ls[i].text="修改军团签名信息";
					break;
				case "LValidate":
					ls[i].text="好的签名可以吸引跟多的玩家加入";
					break;
				default:
					break;
				}
			}
		}
		UIInput[] uis=objModifyUI.GetComponentsInChildren<UIInput>();
		for(int i=0;i<uis.Length;i++)
		{
			if(uis[i].gameObject.name=="InputVad")
			{
				// The input's active text uses the same magenta as the hint label.
				uis[i].activeColor=new Color(1,0,1,1);
			}
		}
		
	}
	void closeModifyUI()
	{
		if(null!=this.objModifyUI)
		{
			this.objModifyUI.SetActive(false);
		}
	}
	void setTitleLabel()
	{
		UILabel[] ls=this.GetComponentsInChildren<UILabel>();
		for(int i=0;i<ls.Length;i++)
		{
			// Every label, data labels included, is first made white, and only the known caption
			// names get text.
			ls[i].color=Color.white;
			setTitleLabel(ls[i]);
		}
	}
	void setTitleLabel(UILabel label)
	{
		switch(label.gameObject.name)
		{
		case "1Label_MingCheng":
			label.text="军团名称:";
			break;
		case "2Label_ChuangJian":
			label.text="创建日期:";
			break;
		case "3Label_DengJi":
			label.text="军团等级:";
			break;
		case "4Label_ChuangShiRen":
			label.text="军团创始人:";
			break;
		case "5Label_SuoShuGuoJia":
			label.text="所属国家:";
			break;
		case "6Label_RenShu":
			label.text="军团人数:";
			break;
		case "7Label_JunTuanZhang":
			label.text="军团长:";
			break;
		case "8Label_DuJun":
			label.text="副团长:";
			break;
		case "9Label_YingZhang":
			label.text="千夫长:";
			break;
		case "10Label_QianFuZhang":
			label.text="百夫长:";
			break;
		case "11Label_BaiFuZhang":
			label.text="伍长:";
			break;
		case "Label_GaiMing":
			label.text="修改名称";
			break;
		case "Label_JunCalteno":
			label.text="修改军旗";
			break;
		case "Label_FaYouJian":
			label.text="群发邮件";
			break;
		// These two captions are later replaced by setLabels and setButtons once data arrives.
		case "Label_JieSan":
			label.text="解散军团";
			break;
		case "Label_GaiQianMing":
			label.text="修改军团签名";
			break;
		default:
			break;
		}
	}
}
