/*
 * Drives the join-legion panel: paging through the legion list, showing one legion's detail, and
 * sending or cancelling a join application. Every request subscribes a callback on the DParserArmy
 * singleton and then sends through CMDLegion. The callback removes itself and records the outcome
 * in the static rflag and reason. Update consumes rflag once per frame and resets it to -1 as it
 * rebuilds rows, fills the detail panel, reloads after an application or shows the failure reason.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CtrlJiaRuJunTuan : MonoBehaviour {
	public CtrlJiaRuJunTuan() {
	}
	
	/// <summary>
	/// Prefix of every list row's name, with the legion id appended. ClickJiaRuListItem parses the
	/// id back from the name, and clearItems uses the prefix to pick which rows to destroy.
	/// </summary>
	public const string TAG_ITEM = "legionitem";
	// 直接去
	private int gopage = -1;
	// 当前点击的 军团id
	private int clickedLegionid = -1;
	// 请求信息结果
	private static int rflag = -1;
	/// <summary>
	/// rflag and reason are static, so all instances of this panel share one pending result: a
	/// callback writes it and the next Update consumes it.
	/// </summary>
	private static String reason = String.Empty;

	/// <summary>
	/// These equal the request codes that CMDLegion sends for the list page, the join application
	/// and the cancellation. cmdCallBack compares the first callback argument against them.
	/// </summary>
	private const int F_INIT_OK = 32100;
	private const int F_SEND_OK = 32109;
	private const int F_CANCEL_OK = 32110;

	public GameObject objListContainer;
	public GameObject objListItem;
	public GameObject objListItemDetailUI;
	public GameObject objJoinVlidateUI;

	/// <summary>
	/// currentPage is static and outlives this component, so Start puts it back to the first page
	/// before the captions read it.
	/// </summary>
	void Start() {
		currentPage = 0;
		gopage = -1;
		setTitleLabel();
	}

	private void cmdInitLegion() {
		// Subscribing before sending puts the callback in place before any reply arrives, and the
		// callback removes itself on its first call.
		DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdCallBack);
		CMDLegion.cmdAddLegionInit(currentPage);
	}
	private void clickBtnLastPage() {
		// This asks for currentPage - 1 but leaves currentPage alone; cmdLastPageCallBack
		// decrements it only when the reply's r is 0.
		if(currentPage > 0) {
			DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdLastPageCallBack);
			CMDLegion.cmdAddLegionInit(currentPage -1);
		}else {
			Debug.LogWarning("当前就是第一页");
			MainCityControl.showTips("当前就是第一页!");
		}
	}
	private void cmdLastPageCallBack(int h, int r, System.Object obj) {
		// Removing with a fresh delegate works because delegate equality compares target and
		// method, so this drops the instance that clickBtnLastPage added.
		DParserArmy.getInstance().handler -= new DParserArmy.DParserHandler(cmdLastPageCallBack);
		Debug.Log("    cmdLastPageCallBack   " +h +"   r:"+r);
		// An r of 0 leaves rflag at 0, which makes Update rebuild the rows and refresh the
		// captions. An r of 1 keeps the reason and puts rflag back to -1.
		rflag = r;
		if(r == 0) {
			currentPage --;
		}
		if(r == 1) {// 失败
			rflag = -1;
			reason = (String)obj;
		}
	}
	
	private void clickBtnNextPage() {
		LegionDtoJoinInInfo info = LegionDtoJoinInInfo.getInstance();
		if(info != null && info.m != null) {
			// Index of the last zero-based page: 25 rows gives 2, which lets the player
			// advance from page 1 to page 2, which holds rows 25 and up.
			int mPage = (info.m.rowscount - 1) / CMDLegion.LINES_PER_PAGE;
			if(currentPage < mPage) {
				DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdNextPageCallBack);
				CMDLegion.cmdAddLegionInit(currentPage + 1);
			}else {
				MainCityControl.showTips("当前就是最后一页!");
			}
		}
	}
	//点击跳转到具体的页数
	private void clickBtnPageGo() {
		LegionDtoJoinInInfo info = LegionDtoJoinInInfo.getInstance();
		if(info != null && info.m != null) {
			// Here mPage is the page count rounded up and the bound is exclusive, so with 25 rows
			// pages 0 to 2 can be chosen, as Next allows.
			int mPage = (info.m.rowscount + CMDLegion.LINES_PER_PAGE - 1) / CMDLegion.LINES_PER_PAGE;
			
			String s = String.Empty;
			// Reads the 1-based page from Input_Var and falls back to its default text when the
			// field is empty. If no such input exists, s stays empty and the parse below throws.
			UIInput[] inputs = gameObject.GetComponentsInChildren<UIInput>();
			foreach(UIInput din in inputs) {
				if(din.gameObject.name == "Input_Var") {
					s = din.text;
					if(s== null || s.Length <= 0) {
						s = din.defaultText;
					}
					Debug.Log("\t\t\tuiinput:"+s);
					break;
				}
			}
			try{
				// Empty or non-numeric text throws into the catch, which resets gopage and shows a
				// tip. Input "0" parses but gives gopage -1, which the bound check rejects.
				gopage = int.Parse(s.Trim()) - 1;
				if(gopage >= 0 && gopage < mPage) {
					// 页数从下标0开始计算
					DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdGoPageCallBack);
					// gopage holds the requested page until cmdGoPageCallBack copies it into
					// currentPage on success.
					CMDLegion.cmdAddLegionInit(gopage);
				}else {
					MainCityControl.showTips("超出范围!");
				}
			}catch(System.Exception e) {
				Debug.LogWarning(" 跳转 ERROR    " + e.Message);
				gopage = -1;
				MainCityControl.showTips("操作错误!");
			}
		}
	}
	
	private void cmdNextPageCallBack(int h, int r, System.Object obj) {
		DParserArmy.getInstance().handler -= new DParserArmy.DParserHandler(cmdNextPageCallBack);
		Debug.Log("    cmdNextPageCallBack   " +h +"   r:"+r);
		rflag = r;
		if(r == 0) {
			currentPage ++;
		}
		if(r == 1) {// 失败
			rflag = -1;
			reason = (String)obj;
		}
	}
	
	private void cmdGoPageCallBack(int h, int r, System.Object obj) {
		DParserArmy.getInstance().handler -= new DParserArmy.DParserHandler(cmdGoPageCallBack);
		Debug.Log("    cmdGoPageCallBack   " +h +"   r:"+r);
		rflag = r;
		if(r == 0) {
			currentPage = gopage;
		}
		if(r == 1) {// 失败
			rflag = -1;
			reason = (String)obj;
		}
	}
	
	private void clickBtnApply() {
		Debug.Log("    clickBtnApply     clickedLegionid:"+clickedLegionid);
		// Nothing happens until a legion has been picked, because clickedLegionid starts at -1 and
		// only setDetail sets it.
		if(clickedLegionid > 0) {
			// With legionkey 1 and this legion matching m.legionid, the click cancels, in line
			// with the cancel caption that setDetail gives the button. With legionkey 0 it swaps
			// the detail panel for the validation dialog. Any other case does nothing.
			if(LegionDtoJoinInInfo.getInstance().m.legionkey == 1 && clickedLegionid == LegionDtoJoinInInfo.getInstance().m.legionid) {
				// 执行取消处理
				DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdCallBack);
				CMDLegion.cmdCancelJoinApply();
			}else if(LegionDtoJoinInInfo.getInstance().m.legionkey == 0 && null != objJoinVlidateUI) { // 执行验证申请
				objListItemDetailUI.SetActive(false);
				objJoinVlidateUI.SetActive(true);
				setValidateUI(objJoinVlidateUI);
			}
		}
	}
	private void clickBtnCloseJoinValidate() {
		if(null != objJoinVlidateUI) {
			objJoinVlidateUI.SetActive(false);
		}
	}
	/// <summary>
	/// Only setValidateUI sets this, so the OK handler sends nothing until the validation dialog
	/// has been shown once.
	/// </summary>
	private UIInput inputVad;
	private void clickBtnJoinValidateOK() {
		Debug.Log("  验证点击了  clickBtnJoinValidateOK      clickedLegionid:"+clickedLegionid);
		// 发送验证
		if(null != inputVad) {
			String s = inputVad.text;
			if(s== null || s.Length <= 0) {
				s = inputVad.defaultText;
			}
			// The request goes out only if a legion is selected and the entry, or its default
			// text, is non-empty.
			if(clickedLegionid > 0 && s != null && s.Length > 0) {
				// 执行验证申请
				DParserArmy.getInstance().handler += new DParserArmy.DParserHandler(cmdCallBack);
				CMDLegion.cmdJoinApply(clickedLegionid, s);
			}
		}
	}

	private void cmdCallBack(int h, int r, System.Object obj) {
		DParserArmy.getInstance().handler -= new DParserArmy.DParserHandler(cmdCallBack);
		Debug.Log("    cmdCallBack   " +h +"   r:"+r);
		// r is recorded first, a matching request code then replaces it, and an r of 1 overrides
		// both so that failures reach the tip branch. For example, h 32109 with r 0 ends as
		// F_SEND_OK.
		rflag = r;
		if(h == F_SEND_OK) {
			rflag = F_SEND_OK;
		}
		if(h == F_INIT_OK) {
			rflag = F_INIT_OK;
		}
		if(h == F_CANCEL_OK) {
			rflag = F_CANCEL_OK;
		}
		if(r == 1) {// 失败
			rflag = 1;
			reason = (String)obj;
		}
	}
	void Update () {
		// Each branch clears rflag before acting, so a recorded result is handled only once.
		if(0 == rflag) { // 加入军团信息 获取成功
			rflag = -1;
			// 填充 list
			setAdapter();
			setData();
		}
		if(rflag == F_INIT_OK) { // 查看军军团信息  JiaRuJunTuanInit获取成功
			rflag = -1;
			LegionDto dto = LegionDtoJoinInInfo.getInstance().getLegionDtoByid(clickedLegionid);
			setDetail(dto);
		}
		if(rflag == F_SEND_OK || rflag == F_CANCEL_OK) { // 申请成功
			rflag = -1;
			cmdInitLegion();
			clickBtnCloseJoinValidate();
		}
		if(rflag == 1) {
			rflag = -1;
			MainCityControl.showTips("" + reason);
		}
	}
	
	public void setData() {
		setTitleLabel();
	}
	private void clearItems() {
		// Destroys the parent of each active UIButton whose parent name starts with TAG_ITEM; rows
		// with no button, or hidden rows, are not removed. Destroy takes effect at the end of the
		// frame.
		if(null != objListContainer && objListContainer.transform.childCount > 0) {
			UIButton[] bs = objListContainer.GetComponentsInChildren<UIButton>();
			foreach(UIButton db in bs) {
				if(null != db && db.gameObject.transform.parent.gameObject.name.StartsWith(TAG_ITEM)) {
					GameObject.Destroy(db.gameObject.transform.parent.gameObject);
				}
			}
		}
	}
	public void setAdapter() {
		clearItems();
		LegionDtoJoinInInfo info = LegionDtoJoinInInfo.getInstance();
		if(info != null && info.m != null && info.m.legiondto != null) {
			List<LegionDto> dtolist = info.m.legiondto;
			int c = dtolist.Count;

			// Rows stack in one column: x stays at -5 and each row sits 46 units below the
			// previous one, so index 2 lands at y -92. A null entry is skipped but still uses its
			// index, which leaves a gap.
			float xs = -5, ys = 0;
			float xe = 0,ye = -46;
			float xm = xe - xs;
			float ym = ye - ys;
			for(int i = 0; i < c; i ++) {
				LegionDto ldto = dtolist[i];
				if(null != ldto) {
					GameObject it = GameObject.Instantiate(objListItem) as GameObject;
					it.SetActive(true);
					it.transform.parent = objListContainer.transform;
					it.name = TAG_ITEM + ldto.legionid;
					int w = 0; // 一行一个item
					int h = i;
					it.transform.localScale = new Vector3(240, 240, 240);
					it.transform.localPosition = new Vector3(xs + w * xm,ys + h * ym, 0);
					setItem(it, ldto);
				}
			}
		}
	}
	
	private void setItem(GameObject obj, LegionDto dto) {
		// 满员 ffffff 非满员  ffff00
		String colorN = "[ffffff]";
		String colorF = "[ffff00]";
		// The prefix is an NGUI inline colour tag. Only the row whose legionid equals m.legionid
		// while legionkey is 1 gets ffff00; every other row gets ffffff.
		String c = colorN;
		if(null != obj && dto != null) {
			if(LegionDtoJoinInInfo.getInstance().m.legionkey == 1) { // 已经加入军团
				if(dto.legionid == LegionDtoJoinInInfo.getInstance().m.legionid) { // 已加入的军团
					c = colorF;
				}else {
					c = colorN;
				}
			}else if(LegionDtoJoinInInfo.getInstance().m.legionkey == 0) { // 未加入军团
				c = colorN;
			}
			UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
			foreach(UILabel l in labels) {
				switch(l.gameObject.name) {
				case "Label_PaiMing":
					l.text = c + dto.top + "";
					break;
				case "Label_MingCheng":
					l.text =  c + dto.legionname;
					break;
				case "Label_DengJi":
					l.text =  c + dto.legionlv + "";
					break;
				case "Label_GuoJia":
					l.text =  c +  City.getNationDesForLegion(dto.nation);
					break;
				case "Label_ChengYuan":
					l.text =  c+ dto.num + "/" + dto.maxnum;
					break;
				case "Label_JunZhang":
					l.text =  c + dto.armyleader;
					break;
				}
			}
		}
	}
	public void setDetail(LegionDto dto) {
		if(null != objListItemDetailUI) {
			// The panel is activated before its labels are collected, because
			// GetComponentsInChildren skips inactive children by default.
			objListItemDetailUI.SetActive(true);
			if(dto != null) {
				clickedLegionid = dto.legionid;
			}else {
				Debug.Log("    NULL == LegionDto");
			}
			UILabel[] labels = objListItemDetailUI.GetComponentsInChildren<UILabel>();
			foreach(UILabel l in labels) {
				switch(l.gameObject.name) {
				case "LabelBtnApply":
					if(dto != null ){
						// The caption changes only for the legion matching m.legionid under
						// legionkey 1, or when legionkey is 0; otherwise it keeps its previous
						// text.
						if(LegionDtoJoinInInfo.getInstance().m.legionkey == 1 && dto.legionid == LegionDtoJoinInInfo.getInstance().m.legionid) {
							l.text =   "取消申请";
						}else if(LegionDtoJoinInInfo.getInstance().m.legionkey == 0) {
							l.text = "申请加入";
						}
					}
					break;
				case "Label_MingCheng":
					l.text = "军团名称:";
					break;
				case "Label_GuanZhi":
					l.text = "盟主:";
					break;
				case "Label_Pos":
					l.text = "军团成员数:";
					break;
				case "Label_GeXingQianMing":
					l.text = "军团签名:";
					break;
				case "VLabel_MingCheng":
					if(dto != null ){
						l.text = dto.legionname;
					}else {
						l.text = String.Empty;
					}
					break;
				case "VLabel_GuanZhi":
					if(dto != null ){
						l.text = dto.armyleader;
					}else {
						l.text = String.Empty;
					}
					break;
				case "VLabel_pos":
					if(dto != null ){
						l.text = "" + dto.num + " / " + dto.maxnum;
					}else {
						l.text = String.Empty;
					}
					break;
				case "VLabel_GeXingQianMing":
					if(dto != null ){
						l.text = dto.message;
					}else {
						l.text = String.Empty;
					}
					break;
				}
			}
		}
	}
	private void setValidateUI(GameObject obj) {
		if(null != obj) {
			obj.SetActive(true);
		}else {
			return ;
		}
		UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
		foreach(UILabel l in labels) {
			switch(l.gameObject.name) {
			case "LApplyTitle":
				l.text = "申请加入军团";
				break;
			case "LValidate":
				l.text = "请输入验证信息";
				break;
			case "LabelInput":
				// supportEncoding lets the [00ff00]...[-] tags colour the player name instead of
				// appearing as literal text.
				l.supportEncoding = true;
				String s = string.Format("我是[00ff00]{0}[-],请通过验证",  PlayerGameData.getInstance().m.player.playername);
				l.text = s;
				break;
			case "LabelBtnOK":
				l.text = "确定";
				break;
			}
		}
		
		UIInput[] inputs = obj.GetComponentsInChildren<UIInput>();
		foreach(UIInput din in inputs) {
			if(din.gameObject.name == "InputVad") {
				inputVad = din;
				break;
			}
		}
	}

	private void setTitleLabel() {
		UILabel[] ls = GetComponentsInChildren<UILabel>();
		foreach(UILabel l in ls) {
			setTitleLabel(l);
		}
	}
	
	//当前页
	public static int currentPage = 0; // 0 -- n
	private void setTitleLabel(UILabel label) {
		switch(label.gameObject.name) {
		case "1Label_PaiMing":
			label.text = "排名:";break;
		case "2Label_MingCheng":
			label.text = "名称:";break;
		case "3Label_DengJi":
			label.text = "等级:";break;
		case "4Label_GuoJia":
			label.text = "国家:";break;
		case "5Label_ChengYuan":
			label.text = "成员:";break;
		case "6Label_JunZhang":
			label.text = "军长:";break;
		case "Label_GO":
			label.text = "GO";break;
		case "Label_Shang":
			label.text = "上一页";break;
		case "Label_Xia":
			label.text = "下一页";break;
		case "Label_TiaoZhuan":
			label.text = "跳转到:";break;
		case "Label_YeShu_Var":
			LegionDtoJoinInInfo info = LegionDtoJoinInInfo.getInstance();
			if(info != null && info.m != null) {
				label.text = (currentPage +1) + "/" + (info.m.rowscount / CMDLegion.LINES_PER_PAGE);
			}else {
				label.text = "0/1";
			}
			break;
		case "LabelInput":
			// Suggests the page after the current one in 1-based numbering, which clickBtnPageGo
			// converts to zero-based.
			label.text = "" + (currentPage + 1 + 1);
			break;
		}
	}
}
