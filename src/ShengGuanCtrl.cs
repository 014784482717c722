/*
 * Shows office, salary and prestige data and handles the salary and donation buttons. Each button
 * subscribes cmdCallBack and sends a command; the callback records the reply code and text in the
 * static rflag and reason. Update acts on them on a later frame. After a salary or donation reply,
 * Update calls initShengGuan, which requests fresh office data through DParserUser; that F_INIT
 * reply then makes Update call setData. setLabel fills each label from ShengGuanInfo's current and
 * next officer data and the officer state.
 */
using UnityEngine;

/// <summary>
/// 设置HOMEOFFICE 升官UI文内容
/// </summary>
public class ShengGuanCtrl : MonoBehaviour
{
	public GameObject dataContainerObj;
	
	private const int F_INIT = 12300;//官职初始化成功
	private const int F_GET_SALARY = 12302;//领取俸禄成功
	private const int F_DONATE_JUNGONG= 12303;//捐献军功成功
		
	/// <summary>
	/// -1 means idle, an F_ code means that reply arrived, and 1 means the server reported an
	/// error.
	/// </summary>
	static int rflag = -1;//刷新标记	
	
	static string reason = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		setTitleLabel ();
	}
	
	//设置标签文字
	void setTitleLabel ()
	{		
		UILabel[] labels = base.gameObject.GetComponentsInChildren<UILabel> ();
		
		foreach (UILabel label in labels) {
			setTitleLabel (label);
		}
	}
	
	void setTitleLabel (UILabel label)
	{
		switch (label.gameObject.name) {
		case "LabelBtnFl":
			label.text = "领取俸禄";
			break;
			
		case "LabelBtnJx":
			label.text = "捐献军功";
			break;
		
		case "TLabel1":
			label.text = "当前官职:";
			break;
		case "TLabel2":
			label.text = "当前俸禄:";
			break;
		case "TLabel3":
			label.text = "当前威望:";
			break;
		case "TLabel4":
			label.text = "晋升官职:";
			break;
		case "TLabel5":
			label.text = "所需威望:";
			break;
		case "TLabel6":
			label.text = "威望排名:";
			break;
		case "TLabel7":
			label.text = "官职俸禄:";
			break;
		case "TLabel8":
			label.text = "获得英雄:";
			break;
		}
	}
	
	//设置Labl内容
	public void setData ()
	{
		if (null != dataContainerObj) {
			
			UILabel[] dataLabels = dataContainerObj.GetComponentsInChildren<UILabel> ();
			
			foreach (UILabel label in dataLabels) {
				if (null != label) {
					setLabel (label);
				} else {
					Debug.LogWarning ("   label null ,in class ShengGuanCtrl.cs");
				}
			}
		} else {
			Debug.LogWarning ("   dataObj null ,in class ShengGuanCtrl.cs");
		}
	}
	
	
	private void setLabel (UILabel label)
	{
		ShengGuanInfo shengGuan = ShengGuanInfo.getInstance ();
		
		// Leaves the label unchanged until the office data is loaded.
		if (shengGuan == null || shengGuan.m == null) {
			return;
		}
		
		OfficeDto dto = shengGuan.m.officerdto;
		
		OfficeDto dtoNext = shengGuan.m.nextofficerdto;
		
		OfficerState os = shengGuan.m.officerstate;
		
		switch (label.gameObject.name) {
		case "Label1"://当前官职

			label.text = dto.nowname;
			break;
		case "Label2"://当前俸禄
			label.text = dto.nowcopper + string.Empty;
			break;
		case "Label3"://当前威望
			label.text = dto.prestige + string.Empty;
			// A rank above 0 is appended after the prestige value; otherwise only the prestige is
			// shown.
			if (dto.prestigetop > 0) {
				label.text = dto.prestige + "威望排名:" + dto.prestigetop;
			}			

			break;
		case "Label4"://晋升官职
			
			label.text = dtoNext.nextname;
			
			break;
		case "Label5"://所需威望
			label.text = dtoNext.nextfame + string.Empty;
			break;
		case "Label6"://威望排名
			label.text = dtoNext.nextrank + string.Empty;
			break;
		case "Label7"://官职俸禄
			label.text = dtoNext.nextcopper + string.Empty;
			break;
		case "Label8"://获得英雄
			label.text = dtoNext.nextgeneral + string.Empty;
			break;
		case "Label_jx":
				string var1 = string.Format ("捐献{0}军功,提升{1}威望", os.disjungong, os.dispres);
			
				// A positive CD, in milliseconds, adds a second line formatted by CDPannelEntity.
				if (os.contribejg_cd > 0) {
					label.text = var1 + "\n捐献CD:"+ CDPannelEntity.getTimeByMillSecords(os.contribejg_cd);
				} else {
					label.text = var1; 
				}
			
				
			break;
		case "Label_lq":
			// An empty office name or a salary of 0 or less shows the "cannot claim" text.
			if (dto.nowname == string.Empty || dto.nowcopper <= 0) {
				label.text = "不能领取俸禄";
			}else{
				label.text = "当前可以领取俸禄";
			}
			
			break;
		}

	}


	//捐献军功
	void btnShengGuan ()
	{
		// Sends the donate command; its reply code is F_DONATE_JUNGONG.
		DParserSys_UI.getInstance ().handler += cmdCallBack;
		CMDHomeOffice.cmdDonateJungong ();
	}

	//领取俸禄
	void btnJuanXian ()
	{
		// Sends the salary command; its reply code is F_GET_SALARY.
		DParserSys_UI.getInstance ().handler += cmdCallBack;
		
		CMDHomeOffice.cmdGetSalary ();

	}	
	
	//初始化官职信息
	void initShengGuan ()
	{
		DParserUser.getInstance ().handler += cmdCallBack;

		CMDHomeOffice.cmdShengGuangInit ();
	}
	
	//改动按钮，在这里进行处理返回
	void cmdCallBack (int h, int r, object obj)
	{
		UnityEngine.Debug.Log ("  cmdCallBack  h:" + h);
     
		// The handler is removed from DParserSys_UI on every reply, whatever h is. The DParserUser
		// subscription is removed only on F_INIT.
		DParserSys_UI.getInstance ().handler -= cmdCallBack;
		
		if (h == F_GET_SALARY) {
			DParserSys_UI.getInstance ().handler -= cmdCallBack;
			
			rflag = F_GET_SALARY;
			reason = (string)obj;
			
		}

		if (h == F_DONATE_JUNGONG) {
			DParserSys_UI.getInstance ().handler -= cmdCallBack;
			
			rflag = F_DONATE_JUNGONG;
			reason = (string)obj;
			
			
		}

		if (h == F_INIT) {
			DParserUser.getInstance ().handler -= cmdCallBack;

			rflag = F_INIT;
		}
		
		// r == 1 overrides any code set above, so Update shows the error text.
		if (r == 1) { //异常处理
			rflag = 1;
			reason = (string)obj;
		}
      
	}

	
	void Update ()
	{
		if (rflag == F_INIT) { //初始化
			rflag = -1;
		
			setData ();
		}
		
		if (rflag == F_GET_SALARY) {//领取俸禄
			rflag = -1;
			MainCityControl.updatePlayBaseInfo ();
			
			initShengGuan ();
			
			// Here reason is the amount gained. A reason of "500" shows as 获得[ffffff]500银币.
			if (null != reason && reason.Length > 0) {
			
				MainCityControl.showTips ("获得[ffffff]" + reason + "银币");
			}
			
			reason = string.Empty;
		}

		if (rflag == F_DONATE_JUNGONG) {//捐献军功
			rflag = -1;
			
			initShengGuan ();
			
			if (null != reason && reason.Length > 0) {
			
				MainCityControl.showTips ("获得[ffffff]" + reason + "威望");
			}
			
			reason = string.Empty;
		}
		
		// showTips resets rflag and shows reason, but leaves reason set.
		if (rflag == 1) {//异常
			showTips ();
		}
	
	}
	
	void showTips ()
	{
		rflag = -1;
				
		MainCityControl.showTips (reason);
	}

}
