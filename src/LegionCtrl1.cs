/*
 * Drives a four-tab legion panel. Each tab handler highlights its button, shows its panel and
 * list, subscribes cmdCallBack to the army parser's handler and sends the matching legion request.
 * cmdCallBack only records the result code and, on failure, the message text in static fields.
 * Update polls these fields each frame, then either has the active tab's controller refresh with
 * setData or shows a tip, and resets the code to -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class LegionCtrl1 : MonoBehaviour
{

	public GameObject parent;

	public GameObject JTXinXi;
	public GameObject JTChengYuan;
	public GameObject JTKeJi;
	public GameObject JTShenQing;

	public GameObject JTKeJi_List;
	public GameObject ChengYuan_List;
	public GameObject ShenQing_List;

	/// <summary>
	/// Selected tab index, 0 to 3. It is static, so it outlives this component, and Start reopens
	/// the last tab chosen.
	/// </summary>
	public static int itemid=0;

	public static string mailToName=string.Empty;

	/// <summary>
	/// Result of the latest reply: -1 idle, 0 success, 1 error. cmdCallBack writes it, and Update
	/// consumes and resets it.
	/// </summary>
	static int rfalg=-1; 		//返回值
	static string reason=string.Empty;	//描述

	static private  Dictionary<string ,int >hg;

	// Requests sent and not yet answered; cmdCallBack stays subscribed until this reaches zero.
	int pending=0;
	// Use this for initialization
	void Start ()
	{
		ClickBtnHomeoffice.m=0;
		// The parent scale is reset first; for some screen ratios adapterLcd then sets this
		// object's own scale and position.
		transform.parent.transform.localScale=Vector3.one;
		adapterLcd();
		setUiLabel();
		// load switches on the static itemid, so this opens whichever tab was last recorded there.
		load (0);
	}

	void setUiLabel()
	{
		UILabel[] arrLabel=gameObject.GetComponentsInChildren<UILabel> ();
		foreach (UILabel l in arrLabel) {
			switch(l.gameObject.name)
			{
			case "Label_g1":
				l.text="军团信息";
				break;
			case "Label_g2":
				l.text="军团成员";
				break;
			case "Label_g3":
				l.text="军团科技";
				break;
			case "Label_g4":
				l.text="军团申请";
				break;
			}
		}
	}
	void adapterLcd()
	{
		float baseW = 800.0f;
		float baseH = 480.0f;
		float temp1 = Screen.width / baseW;
		float temp2 = Screen.width / (float)Screen.height;
		// The width-to-height ratio is rounded to two decimals before the float comparisons. For
		// example, 960x640 gives 1.50 and matches 15/10, which sets scale (9,5,1) and y -40.
		// 1024x768 gives 1.33 and takes the last branch. 800x480 gives 1.67 and matches none, so
		// nothing is changed.
		temp2 = float.Parse (temp2.ToString ("0.00"));
		if(temp2==(float)16/(float)10)
		{

		}
		else if(temp2==(float)15/(float)10)
		{
			transform.parent.transform.localScale=Vector3.one;
			transform.localScale=new Vector3(9,5,1);
			transform.localPosition=new Vector3(0,-40,0);
		}
		else if(temp2==(float)1.33)
		{
			transform.localScale=new Vector3(8,5,1);
			transform.localPosition=new Vector3(0,-40.67081f,0);
		}
	}		
	
	void showTips(string msg)
	{
		if (null != MainCityControl.objCommonTips) {
			UICommonTip ctrl = MainCityControl.objCommonTips.GetComponent<UICommonTip> ();
			if (null != ctrl) {
				ctrl.setTipUIVisble (string.Empty, msg + string.Empty, null);
			}
		}
	}

	public void load(int itemID){
		switch (itemid){
		case 0:
			JTXinXiOnClicked();
			break;
		case 1:
			JTChengYuanOnClicked();
			break;
		case 2:
			JTKeJiOnClicked();
			break;
		case 3:
			JTShenQingOnClicked();
			break;
		}
	}
	
	void showUI(int itemid){
		// Calls setData on the shown tab's controller. Each panel must carry the matching
		// controller component.
		switch (itemid){
		case 0:
			if(null!=JTXinXi)
			{
				CtrlLegionInfo c=JTXinXi.GetComponent<CtrlLegionInfo>();
				c.setData();
			}
			break;
		case 1:
			if(null!=JTChengYuan)
			{
				CtrlLegionMember c=JTChengYuan.GetComponent<CtrlLegionMember>();
				c.setData();
			}
			break;
		case 2:
			if(null!=JTKeJi)
			{
				CtrlLegionKeji c=JTKeJi.GetComponent<CtrlLegionKeji>();
				c.setData();
			}
			break;
		case 3:
			if(null!=JTShenQing)
			{
				CtrlLegionAskfor c=JTShenQing.GetComponent<CtrlLegionAskfor>();
				c.setData();
			}
			break;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// The code is reset to -1 before acting, so each stored reply triggers one refresh or one
		// tip. Codes other than 0 and 1 are left in place.
		if (rfalg == 0) {
			rfalg=-1;
			showUI(itemid);
		} else if (rfalg == 1) {
			rfalg=-1;
			showTips(string.Empty + reason);
		}
	}


	/**
	 *  发送命令协议返回 
	 *  
	 * r 标记是否成功  0 成功  1 服务器错误消息
	 * obj 网络返回完整json包
	 * 
	 * */
	void cmdCallBack(int h,int r,object obj)
	{
		// Unsubscribes before handling once the last outstanding request is answered; each tab
		// click keeps a single subscription, so every reply is answered by exactly one callback.
		if (System.Threading.Interlocked.Decrement (ref pending) <= 0) {
			// Clamps at zero, so a reply that arrives when nothing was counted does not leave
			// pending negative for the next click.
			pending = 0;
			DParserArmy.getInstance ().handler -= cmdCallBack;
		}
		Debug.Log ("   LegionCtrl1 cmdCallBack   "+h+"   r:"+r);
		// Only stores the result; all UI work waits for Update.
		rfalg = r;
		if (r == 1) {
			// On failure the payload is cast to string and kept as the tip text.
			reason	=	(string) obj;
		}
	}

	//左侧菜单
	void JTXinXiOnClicked(){
		itemid = 0;
		// The buttons are found by name, Button_1 to Button_4, and each must exist in the scene.
		// The chosen tab gets the focused sprite and the other three get the normal one.
		for(int i=1;i<5;i++){
			if(i==1)
				GameObject.Find("Button_"+i).GetComponentInChildren<UISprite>().spriteName="subui_btn_tag_f";
			else
				GameObject.Find("Button_"+i).GetComponentInChildren<UISprite>().spriteName="subui_btn_tag_n";
		}
		JTXinXi.SetActive(true);
		JTChengYuan.SetActive(false);
		JTKeJi.SetActive(false);
		JTShenQing.SetActive(false);
		JTKeJi_List.SetActive(false);
		ChengYuan_List.SetActive(false);
		ShenQing_List.SetActive(false);
		// The request is counted before subscribing. Removing cmdCallBack before adding it keeps
		// at most one subscription, however often tabs are clicked.
		System.Threading.Interlocked.Increment (ref pending);
		DParserArmy.getInstance ().handler -= cmdCallBack;
		DParserArmy.getInstance ().handler += cmdCallBack;
		CMDLegion.cmdLegionInfoInit ();
		
	}
	
	void JTChengYuanOnClicked(){
		itemid = 1;
		for(int i=1;i<5;i++){
			if(i==2)
				GameObject.Find("Button_"+i).GetComponentInChildren<UISprite>().spriteName="subui_btn_tag_f";
			else
				GameObject.Find("Button_"+i).GetComponentInChildren<UISprite>().spriteName="subui_btn_tag_n";
		}
		JTXinXi.SetActive(false);
		JTChengYuan.SetActive(true);
		JTKeJi.SetActive(false);
		JTShenQing.SetActive(false);
		JTKeJi_List.SetActive(false);
		ChengYuan_List.SetActive(true);
		ShenQing_List.SetActive(false);
		// Resets member paging and selection, so the roster opens with no member picked before the
		// request is sent with argument 0.
		CtrlLegionMember.currentPage=0;
		CtrlLegionMember.clickedMemberId=-1;
		
		System.Threading.Interlocked.Increment (ref pending);
		DParserArmy.getInstance ().handler -= cmdCallBack;
		DParserArmy.getInstance ().handler += cmdCallBack;
		CMDLegion.cmdLegionMemberInit (0);
	}
	
	void JTKeJiOnClicked(){
		itemid = 2;
		for(int i=1;i<5;i++){
			if(i==3)
				GameObject.Find("Button_"+i).GetComponentInChildren<UISprite>().spriteName="subui_btn_tag_f";
			else
				GameObject.Find("Button_"+i).GetComponentInChildren<UISprite>().spriteName="subui_btn_tag_n";
		}
		JTXinXi.SetActive(false);
		JTChengYuan.SetActive(false);
		JTKeJi.SetActive(true);
		JTShenQing.SetActive(false);
		JTKeJi_List.SetActive(true);
		ChengYuan_List.SetActive(false);
		ShenQing_List.SetActive(false);

		System.Threading.Interlocked.Increment (ref pending);
		DParserArmy.getInstance ().handler -= cmdCallBack;
		DParserArmy.getInstance ().handler += cmdCallBack;
		CMDLegion.cmdLegionKeJiInit ();
		
	}
	
	void JTShenQingOnClicked(){
		itemid = 3;
		for(int i=1;i<5;i++){
			if(i==4)
				GameObject.Find("Button_"+i).GetComponentInChildren<UISprite>().spriteName="subui_btn_tag_f";
			else
				GameObject.Find("Button_"+i).GetComponentInChildren<UISprite>().spriteName="subui_btn_tag_n";
		}
		JTXinXi.SetActive(false);
		JTChengYuan.SetActive(false);
		JTKeJi.SetActive(false);
		JTShenQing.SetActive(true);
		JTKeJi_List.SetActive(false);
		ChengYuan_List.SetActive(false);
		ShenQing_List.SetActive(true);

		System.Threading.Interlocked.Increment (ref pending);
		DParserArmy.getInstance ().handler -= cmdCallBack;
		DParserArmy.getInstance ().handler += cmdCallBack;
		// Uses the same count-then-subscribe order as the other tabs. When the reply succeeds,
		// Update refreshes the CtrlLegionAskfor panel because itemid is now 3.
		CMDLegion.cmdLegionApplyforInit ();
		
	}
	
}
