/*
 * Runs the write-mail form. Start fills in the label texts and may prefill the recipient with a
 * name left by another screen. FaSongOnClick checks the fields and sends through CMDMail, and
 * cmdCallBack records the reply. Update turns the pending notice code i into a message shown for
 * about 100 frames, counted in j.
 */
using UnityEngine;
using System;using System.Text;public class XieXin:MonoBehaviour{ public UILabel ZhuTi; public UILabel NeiRong; public UILabel ShouXinRen; public GameObject TiShiXinXi; public UILabel FaSongChengGong; private int i,j;public static int mailFlag;//0 xin jian 2 legion mail
	const int F_UPDATE_PAGE = 45103;static int rfalg = -1;static string reason = string.Empty;public XieXin(){}
	string legionMailTo;
	void Start () {setTitleLabel();TiShiXinXi.SetActive(false);}
	
	// Update is called once per frame
	void Update () {
		// Values 1 to 5 of i pick the notice. Each case clears i and restarts j at 1, so the
		// notice shows once per event.
		switch (i){
			case 1:FaSongChengGong.text = "发送成功";
				i = 0;
				j = 1;				
				break;
			case 2:FaSongChengGong.text = reason;
				i = 0;
				j = 1;
				break;
			case 3:FaSongChengGong.text = "不能和自己发邮件";
				i = 0;
				j = 1;
				break;
			case 4:FaSongChengGong.text = "未填写收信人姓名";
				i = 0;
				j = 1;	break;
			case 5:FaSongChengGong.text = "信件内容未填写";
				i = 0;
				j = 1;	break;
		}
		if(j>0 && j <= 100)
		{
			TiShiXinXi.SetActive(true);
			// Adds a dot at frames 20, 40, 60, 80 and 100, five in all, before j reaches 101 and
			// the notice hides.
			if(j%20==0)
			{
				FaSongChengGong.text +=".";
			}
			j++;
		}
		else {
			j = 0;
			TiShiXinXi.SetActive(false);
		}
		// The reply flag set by cmdCallBack becomes the success notice on the next frame, by way
		// of i = 1.
		if(rfalg == F_UPDATE_PAGE)
		{
			rfalg = -1;
			i = 1;
		}
	}
	void setTitleLabel() {
		UILabel[] labels = GetComponentsInChildren<UILabel>();
		foreach(UILabel iterator in labels){
			setTitleLabel(iterator);
		}
	}
	void setTitleLabel(UILabel label){
		switch(label.gameObject.name){
			case "Label_FaSong": label.text = "发送"; break;
			case "Label_QvXiao": label.text = "取消"; break;
			case "Label_ShouXinRen":
			    label.text = "请输入收信人名称:";
			    mailFlag = 0;
				if(LegionCtrl1.mailToName != null && LegionCtrl1.mailToName.Length > 0) {
					// mailFlag 2 routes the send to the legion command while the recipient is
					// the one handed over; 0 sends to a single player.
					mailFlag = 2;
					legionMailTo = LegionCtrl1.mailToName;
					label.text = LegionCtrl1.mailToName;
					// Each handed-over name is cleared once used, so the next opening of the form
					// starts without it.
					LegionCtrl1.mailToName = string.Empty;
				}else if(ClickAreaButton.playerNameMailTo != null && ClickAreaButton.playerNameMailTo.Length > 0) {
					mailFlag = 0;
					label.text = ClickAreaButton.playerNameMailTo;
					ClickAreaButton.playerNameMailTo = string.Empty;
				}else if(PaiMing.playernameToMeil != null && PaiMing.playernameToMeil.Length > 0) {
				    label.text = PaiMing.playernameToMeil;
				    PaiMing.playernameToMeil = null;
				    mailFlag = 0;				}
		        break;
			case "Label_ZhuTi":
			    label.text = "请输入主题:";
			    break;
			case "Label_NeiRong":
			    label.text = "请输入信件内容:";
			    break;
			case "Label_ShouIin":
			    label.text = "收信人:";
		        break;
			case "Label_Zhu":
			    label.text = "主题:";
			    break;
		}
	}
	void FaSongOnClick(){
		string title = ZhuTi.text;
		string text = NeiRong.text;
		string toname = ShouXinRen.text;
		if(toname == PlayerGameData.getInstance().m.player.playername){
			i = 3;
			ShouXinRen.text = string.Empty;
		}else if("请输入收信人名称:" == toname || toname == null) {
			i = 4;
		}else if("请输入信件内容:" == text || text == null){
			i = 5;
		}else {
			DParserLetter.getInstance().handler += cmdCallBack;
			// Goes to the legion command only when a legion recipient was handed over and the
			// recipient field still holds that name.
			if(mailFlag == 0 || toname != legionMailTo)
				CMDMail.cmdMailSend(title,text,toname);
			else					CMDMail.cmdMailLegionSend(title,text,toname);				
			ZhuTi.text = string.Empty;
			NeiRong.text = string.Empty;
		}
	}
	void cmdCallBack(int h,int r,object obj){
		DParserLetter.getInstance().handler -= cmdCallBack;
		Debug.Log("    cmdCallBack   "+h+"   r:"+r);
        if(h == F_UPDATE_PAGE || h == 32106){
        	rfalg = F_UPDATE_PAGE;
        }
        if(r == 1){
            // An error reply (r of 1) overrides any success flag and shows reason instead.
            rfalg = -1;
        	reason = (string)obj;
        	i = 2;
        }
	}
	void QvXiaoOnClick(){
		ZhuTi.text = null;
		ShouXinRen.text = null;
		NeiRong.text = null;
	}
}
