/*
 * Drives the personal info panel: captions, player data, the signature change and the AvoidWar
 * (MianZhan) request. Requests subscribe cmdCallBack on DParserWorld, which records the reply code
 * in the static rflag and reason; Update acts on them on a later frame. AvoidWar takes two steps.
 * The click asks for init info, and Update shows it as a confirm tip with UICommonTip.FLAG set to
 * F_MIANZHAN_OK. When that flag comes back, doConfirm, called through UICommonListener, sends the
 * actual request. Rename and password only show a tip.
 */
using UnityEngine;
using System;

public class Myinformation : MonoBehaviour,UICommonListener
{
	/// <summary>
	/// Reply codes matched against h in cmdCallBack. F_MIANZHAN_OK is also the flag passed to the
	/// confirm tip.
	/// </summary>
	private const int F_SIGN_OK = 31113;
	private const int F_MIANZHAN_INIT_OK = 31110;
	private const int F_MIANZHAN_OK = 31111;
	private const int F_CLEAR_CD = 11301;
	
	public GameObject My_information;
	public GameObject AvoidWar;
	public GameObject Rename;
	public GameObject Password;
	GameObject obj1;
	GameObject obj2;
	GameObject obj3;
	public GameObject dataObj;
	private int i;
	
	UIInput mInputSign;
	
	/// <summary>
	/// -1 means idle, a reply code means that reply arrived, and 1 means the server reported an
	/// error. It is static, so all instances share it.
	/// </summary>
	static int rflag = -1;
	
	static string reason = string.Empty;

	// Use this for initialization
	void Start ()
	{
		setTitleLabel ();
		
		// Finds the input named "Input_QM". Its hint shows the current signature, with a bare
		// caption if the player data cannot be read.
		if (null == mInputSign) {
			UIInput[] inputs = base.gameObject.GetComponentsInChildren<UIInput> ();
			
			for (int i = 0;i<inputs.Length; i ++) {
				UIInput child = inputs [i];
				if (child.gameObject.name == "Input_QM") {
					mInputSign = child;
					mInputSign.text = string.Empty;
					try{
						mInputSign.defaultText = "个性签名:" + PlayerGameData.getInstance ().m.player.sign;
					}catch(Exception){
						mInputSign.defaultText = "个性签名:";
					}
					break;
				}
			}
		}
	}
	
	//免战
	void AvoidWarOnClick (GameObject button)
	{
		// The handler is subscribed before the request so the reply is caught.
		DParserWorld.getInstance ().handler += cmdCallBack;
		
		CMDWorld.cmdMianZhanInit ();
	}
	
	//改名
	void RenameOnClick (GameObject button)
	{
		MainCityControl.showTips("暂未开放!");			
	}
	
	//签名
	void SignatureOnClick (GameObject button)
	{
		Debug.Log ("更改签名");
			
		if (null != mInputSign) {
			
			string sign = mInputSign.text;
			
			// Empty input is rejected, and an unchanged signature is rejected without sending
			// anything.
			if (null != sign && sign.Length > 0) {
				
				if (sign != PlayerGameData.getInstance ().m.player.sign) {
					DParserWorld.getInstance ().handler += cmdCallBack;
				
					CMDWorld.cmdModifyUserSign (sign);	
				} else {
					MainCityControl.showTips ("签名没有更改!");
				}
				
			} else {
				MainCityControl.showTips ("输入的签名\t字符数不能为0!");
			}			
		}
	}
	
	//修改登录密码
	void PasswordOnClick (GameObject button)
	{
		MainCityControl.showTips("暂未开放!");
	}
	
	#region 请求返回后方法
	/// <summary>
	/// Sends the request only for the AvoidWar confirmation. UICommonTip.FLAG is reset to 0 either
	/// way.
	/// </summary>
	public void doConfirm (int flag, object obj)
	{
		if (flag == F_MIANZHAN_OK){
			DParserWorld.getInstance ().handler += cmdCallBack;
			CMDWorld.cmdMianZhanRequest ();            
		}
		 
		UICommonTip.FLAG = 0; 
	}

	public void doCancel ()
	{
		UICommonTip.FLAG = 0;
	}
	#endregion
	
	#region 网络通讯
	private void cmdCallBack (int h, int r, object obj)
	{
		UnityEngine.Debug.Log ("   cmdCallBack  h:" + h);
			
		// Each known code unsubscribes the handler. A reply with any other h leaves it subscribed.
		if (h == F_SIGN_OK) {
			DParserWorld.getInstance ().handler -= cmdCallBack;
			rflag = F_SIGN_OK;
		}
		
		if (h == F_MIANZHAN_INIT_OK) {
			DParserWorld.getInstance ().handler -= cmdCallBack;
		
			reason = (string)obj;
			rflag = F_MIANZHAN_INIT_OK;		
		}
		
		if (h == F_MIANZHAN_OK) {
			DParserWorld.getInstance ().handler -= cmdCallBack;
			reason = (string)obj;				
			rflag = F_MIANZHAN_OK;
			
		}
			
		// r == 1 overrides any code set above, so an error shows reason instead of a success
		// message.
		if (r == 1) {//异常处理
			rflag = 1;
			reason = (string)obj;
		}
	}
	#endregion
	
	
	void Update ()
	{
		if (rflag == F_SIGN_OK) {//修改签名OK
			rflag = -1;
			
			// The new signature is taken from the input text once the server confirms, and then
			// the input is cleared.
			PlayerGameData.getInstance ().m.player.sign = mInputSign.text;
					
			if (null != mInputSign) {
				mInputSign.text = string.Empty;
				mInputSign.defaultText = "个性签名:" + PlayerGameData.getInstance ().m.player.sign;
			}
			
			MainCityControl.showTips ("签名修改成功!");
		}
		
		if (rflag == F_MIANZHAN_INIT_OK) {//免战状态获取OK
			rflag = -1;
			
			// The confirm tip appears only when the init reply has text; otherwise the flow ends
			// here.
			if (null != reason && reason.Length > 0) {
				UICommonTip.FLAG = F_MIANZHAN_OK;
				
				MainCityControl.showTips (reason, (UICommonListener)this);
			}
			
			reason = string.Empty;
		}
		
		if (rflag == F_MIANZHAN_OK) {//免战OK
			rflag = -1;
			
			MainCityControl.showTips ("已成功增加8小时免战时间(免战会在你攻击玩家时自动失效)");
			
			MainCityControl.updatePlayBaseInfo (); //刷新顶部用户信息,可以让免战立即生效
		}
		
		if (rflag == 1) {//异常提示
			rflag = -1;
			
			if (null != reason && reason.Length > 0) {
				MainCityControl.showTips (reason);
			}
			
			reason = string.Empty;
		}
	}
	/// <summary>
	/// 给个人信息的一些UILABEL赋值设置颜色及其他的一些操作
	/// </summary>
	void setTitleLabel ()
	{
		// Captions are drawn black; setData draws the data labels gray.
		UILabel[] labels = My_information.GetComponentsInChildren<UILabel> ();
		
		foreach (UILabel label in labels) {
			setTitleLabel (label);
			
			label.color = Color.black;
		}
	}
	
	//设置项目名称
	void setTitleLabel (UILabel label)
	{
		switch (label.gameObject.name) {
		case "LabelBtnRename":
			label.text = "改名";
			break;
		case "LabelBtnWar":
			label.text = "免战";
			break;
		case "LabelBtnPwd":
			label.text = "修改登陆密码";
			break;
		case "LabelBtnSign":
			label.text = "修改签名";
			break;
		case "LabelInput":
			break;
		case "TLabel1":
			label.text = "名称:";
			break;
		case "TLabel2":
			label.text = "主公:";
			break;
		case "TLabel3":
			label.text = "臣属:";
			break;
		case "TLabel4":
			label.text = "排名:";
			break;
		case "TLabel5":
			label.text = "钻石:";
			break;
		case "TLabel6":
			label.text = "军功:";
			break;
		case "TLabel7":
			label.text = "威望:";
			break;
		case "TLabel8":
			label.text = "银币:";
			break;
		case "TLabel9":
			label.text = "粮草:";
			break;
		case "TLabel10":
			label.text = "生命:";
			break;
			
		case "TLabel_1":
			label.text = "等级:";
			break;
		case "TLabel_2":
			label.text = "vip等级:";
			break;
		case "TLabel_3":
			label.text = "国籍:";
			break;
		case "TLabel_4":
			label.text = "地区:";
			break;
		case "TLabel_5":
			label.text = "旗号:";
			break;
		case "TLabel_6":
			label.text = "官职:";
			break;
		case "TLabel_7":
			label.text = "军团:";
			break;
		case "TLabel_8":
			label.text = "军团贡献:";
			break;
		case "TLabel_9":
			label.text = "军团排名:";
			break;
		case "TLabel_10":
			label.text = "军团职位:";
			break;
		}
	}
	//从数据库获取信息信息
	public void setData ()
	{
		// Can run again to refresh the labels. If dataObj is unset, it falls back to a scene-wide
		// search for "Data".
		if (null != mInputSign) {
			mInputSign.text = string.Empty;
			mInputSign.defaultText = "个性签名:" + PlayerGameData.getInstance ().m.player.sign;
		}
		if (null == dataObj) {
			dataObj = GameObject.Find ("Data");
		}
		
		if (null != dataObj) {
			UILabel[] labels = dataObj.GetComponentsInChildren<UILabel> ();
			
			foreach (UILabel label in labels) {
				if (null != label) {
					setLabel (label);
					label.color = Color.gray;
				} else {
					Debug.LogWarning ("   label null ,in class Myinformation.cs");
				}
			}
		} else {
			Debug.LogWarning ("   dataObj null ,in class Myinformation.cs");
		}
		
		setTitleLabel ();
	}
	/// <summary>
	/// 设置数据库内容初始化
	/// </summary>
	/// <param name='label'>
	/// Label.
	/// </param>
	void setLabel (UILabel label)
	{
		
		PlayerData player = PlayerGameData.getInstance ().m.player;
	   //设置文本信息
		switch (label.gameObject.name) {
		case "Label1":
			label.text = player.playername;
			break;
		case "Label2":
			
			if (HomeOfficeMyMessage.getInstance () != null) {
				label.text = HomeOfficeMyMessage.getInstance ().getZhuGong ();
			}

			break;
		case "Label3":
			if (HomeOfficeMyMessage.getInstance () != null) {
				label.text = HomeOfficeMyMessage.getInstance ().getShuChen ();
			}			
			break;
		case "Label4":	//玩家排名
			if (HomeOfficeMyMessage.getInstance () != null) {
				label.text = HomeOfficeMyMessage.getInstance ().getPaiMing ();
			}
			break;
		case "Label5":
			label.text = PlayerGameData.getInstance ().getGold () + string.Empty;
			break;
		case "Label6":
			label.text = player.jyungong + string.Empty;
			break;
		case "Label7":
			label.text = player.prestige + string.Empty; 
			break;
		case "Label8":
			label.text = player.copper + string.Empty; 
			break;
		case "Label9":
			label.text = player.food + string.Empty; 
			break;
		case "Label10":
			label.text = player.forces + string.Empty; 
			break;
		case "Label_1":
			label.text = player.playerlevel + string.Empty;
			break;
		case "Label_2":			
			if (HomeOfficeMyMessage.getInstance () != null) {
				label.text = HomeOfficeMyMessage.getInstance ().getVipLevel ();
			}			
			break;
		case "Label_3":
			if (HomeOfficeMyMessage.getInstance () != null) {
				label.text = PlayerGameData.getInstance ().getNation ();
			}
			break;
		case "Label_4":
			if (HomeOfficeMyMessage.getInstance () != null) {
				label.text = HomeOfficeMyMessage.getInstance ().getAreaName ();
			}			
			break;
		case "Label_5":
			// 设置旗号
			label.text = player.flag;
			break;
		case "Label_6":
			if (HomeOfficeMyMessage.getInstance () != null) {
				label.text = HomeOfficeMyMessage.getInstance ().m.guanzhi;
			}
			break;
		case "Label_7":
			if (HomeOfficeMyMessage.getInstance () != null) {
				label.text = HomeOfficeMyMessage.getInstance ().m.legionname;
			}
			break;
		case "Label_8":
			if (HomeOfficeMyMessage.getInstance () != null) {
				label.text = HomeOfficeMyMessage.getInstance ().m.legiongx + string.Empty;
			}
			break;
		case "Label_9":
			if (HomeOfficeMyMessage.getInstance () != null) {
				label.text = HomeOfficeMyMessage.getInstance ().m.legiontop + string.Empty;
			}
			break;
		case "Label_10":
			if (HomeOfficeMyMessage.getInstance () != null) {
				label.text = HomeOfficeMyMessage.getInstance ().m.legionzw + string.Empty;
			}
			break;
			
		}
	} 
}
