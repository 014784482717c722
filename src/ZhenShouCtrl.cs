/*
 * Drives the collection panel: it writes fixed captions and live values into labels, sends
 * collect, forced-collect and cooldown requests, and reacts to their replies. Each button handler
 * adds a callback to a parser's handler event. The callback removes itself on its first call,
 * records the reply code in the static rflag and any text in the static reason, and Update acts on
 * rflag on a later frame. Clearing the cooldown takes a cost query, a confirm tip whose confirm
 * calls doConfirm, and then the clear request.
 */
using System;
using UnityEngine;


public class ZhenShouCtrl : MonoBehaviour ,UICommonListener{
    #region 协议CMD
    //征收
    private const int F_ZS_OK = 12401;
    //冷却时间价格
    private const int F_GETCLEAR_CD_COST = 11300;
    //清楚冷却
    private const int F_CLEAR_CD = 11301;
    #endregion
    public GameObject Parent;
    public GameObject dataObj;
    /// <summary>
    /// Shared by every instance. -1 means nothing is pending; any other value is a request code, or
    /// 1 for an error text held in reason.
    /// </summary>
    static int rflag=0;
    private UILabel labelCD;
    /// <summary>
    /// Holds either the cost text from the cost query or the error text from a reply. Update reads
    /// it once.
    /// </summary>
    static string reason = string.Empty;
    // Use this for initialization
    void Start()
    {

        setTitleLabel();
    }
    public void gc()
	{
		AudioSource a=this.gameObject.GetComponent<AudioSource>();
		if(a!=null)
		{
			a.clip=null;
		}
		a=null;
		Parent=null;
		dataObj=null;
		// Drops any reply still pending, so Update ignores it.
		rflag=-1;
	}
    // Update is called once per frame
    void Update()
    {
        // Each branch resets rflag to -1 first, so at most one branch runs per frame and the later
        // checks fall through.
        if (rflag == F_ZS_OK)
        {
            //征收返回
            rflag = -1;
            string res = ZSResult.getInstance().getResult();
            // The toast and coin sound play only for non-empty text, but the panel values and the
            // base player info refresh either way.
            if (null != res && res.Length > 0)
            {
                MainCityControl.setToast(res, Color.yellow);
                AudioPlayer.getInstance().play(gameObject, "zzpk_raw/s_copper");
            }
            setData();
            MainCityControl.updatePlayBaseInfo();
        }
        if (rflag == F_GETCLEAR_CD_COST)
        {
            rflag = -1;
            UICommonTip.FLAG = F_GETCLEAR_CD_COST;
            // reason fills {0}, so a cost text of 20 reads 您确定花费[7070ff]20钻石[-]将等待时间清零么?
            string msg = string.Format("您确定花费[7070ff]{0}钻石[-]将等待时间清零么?", reason);
            // Passes this as the UICommonListener, whose doConfirm sends the clear request.
            MainCityControl.showTips(msg, this);
            msg = null;
            reason = string.Empty;
        }
        if (rflag == F_CLEAR_CD)
        {
            rflag = -1;
            //清除冷却
            try
            {
                // Sets the same end state as updateCD: no time left and the cooldown flagged
                // usable, so setData puts the buttons back at z -66.
                ZhengShouInitInfo.getInstance().m.imposedto.lastimposetime = 0;
                ZhengShouInitInfo.getInstance().m.imposedto.imposecdusable = 1;
            }
            catch (Exception)
            {
            }
            MainCityControl.updatePlayBaseInfo();
            setData();
        }
        if (rflag == 1)
        {
            rflag = -1;
            MainCityControl.showTips(reason);
        }
    }
    private void cmdCallBack(int h, int r, object obj)
    {
        Debug.Log("  11102 cmdCallBack  h:" + h);
        // The callback removes itself before reading the reply, so each request needs a fresh
        // subscription.
        DParserSys_UI.getInstance().handler -= cmdCallBack;
        if (h == F_ZS_OK)
        {
            rflag = F_ZS_OK;
        }
        // The r == 1 check comes last, so an error overrides the success code and Update shows the
        // error text instead.
        if (r == 1)
        {
            rflag = 1;
            reason = (string)obj;
        }
    }
    private void cmdCDCallBack(int h, int r, object obj)
    {
        Debug.Log("  11102 cmdCDCallBack  h:" + h);
        // Follows the same remove-on-first-call rule. The cost reply and the clear reply share
        // this callback and are told apart by h.
        DParserUser.getInstance().handler -= cmdCDCallBack;
        if (h == F_GETCLEAR_CD_COST)
        {
            reason = (string)obj;
            rflag = F_GETCLEAR_CD_COST;
        }
        if (h == F_CLEAR_CD)
        {
            rflag = F_CLEAR_CD;
        }
        if (r == 1)
        {
            rflag = 1;
            reason = (string)obj;
        }
    }
    /*
     * 
     * 征收
     * */
    void btnZhenShou()
    {
         Debug.Log("-------btnZhengShou");
        ZhengShouInitInfo z = ZhengShouInitInfo.getInstance();
        if (null != z && null!=z.m && null!=z.m.imposedto)
        {
            // Sends the request only while imposenum is above zero; otherwise the daily-limit tip
            // shows and nothing is sent.
            if(z.m.imposedto.imposenum > 0)
            {
                DParserSys_UI.getInstance().handler += cmdCallBack;
                CMDHomeOffice.cmdZhenZhouRequest(false);
            }
            else
            {
                MainCityControl.showTips("今日征收次数已用尽");
            }
            
        }
        else
        {
            Debug.Log(" can not zhen shou , data null ");
        }
    }
    /*
     * 
     * 强征
     * */
    void btnQianZhen()
    {
        Debug.Log("-------btnQianZheng");
        // Unlike btnZhenShou, this checks no count before sending, and the request passes true
        // instead of false.
        DParserSys_UI.getInstance().handler += cmdCallBack;
        CMDHomeOffice.cmdZhenZhouRequest(true);
    }
    /*
     * 
     * 清除时间CD
     * */
    void btnZScd()
    {
        Debug.Log("-------btnZScd");
        DParserUser.getInstance().handler += cmdCDCallBack;
        // First step of the clear: asks for the cost. The reply leads Update to show the confirm
        // tip.
        CDControl.cmdGetCDCost(2, 0);
    }

    //--------------
    public void doConfirm(int flag, object obj)
    {
        // Second step, sent when the tip is confirmed. Its reply sets rflag to F_CLEAR_CD.
        DParserUser.getInstance().handler += cmdCDCallBack;
        CDControl.cmdClearCD(2, 0);
    }
    /// <summary>
    /// Cancel sends nothing, so the cooldown keeps running.
    /// </summary>
    public void doCancel()
    {

    }

    public void setData()
    {
        if (null != dataObj)
        {
            // Each label found under dataObj goes through setLabel, which also repositions the
            // buttons, once per label.
            UILabel[] ls = dataObj.GetComponentsInChildren<UILabel>();
            foreach (UILabel l in ls)
            {
                if (null != l)
                {
                    setLabel(l);
                }
            }
        }
    }
    void setTitleLabel()
    {
        UILabel[] ls = Parent.GetComponentsInChildren<UILabel>();
        foreach (UILabel l in ls)
        {
            setTitleLabel(l);
        }
        ls = null;
    }

    void setTitleLabel(UILabel label)
    {
        switch (label.gameObject.name)
        {
            case "TLabel20":
                label.text = "征收可获得银币:";
                break;
            case "TLabel21":
                label.text = "今日征收剩余次数:";
                break;
            case "TLabeltips_":
                label.text = "征收次数每日24 :00恢复";
                break;
            case "LabelBtnzs":
                label.text = "征收";
                break;
            case "LabelBtnqz":
                label.text = "强征";
                break;
            case "TLabel1":
                label.text = "居民总等级:";
                break;
            case "TLabel2":
                label.text = "民众忠诚度:";
                break;
            case "TLabel3":
                label.text = "地区繁荣程度:";
                break;
            case "TLabel4":
                label.text = "主城帐房等级:";
                break;
            case "TLabel5":
                label.text = "主城建筑等级:";
                break;
            case "TLabel6":
                label.text = "铸币厂等级:";
                break;
            case "TLabel7":
                label.text = "军团征收科技:";
                break;
            case "TLabel8":
                label.text = "征收获银币:";
                break;
            case "TLabel9":
                label.text = "征收次数:";
                break;
            case "TLabel10":
                label.text = "强征需要钻石:";
                break;
        }
    }
    void setLabel(UILabel label)
    {
        ZhengShouInitInfo zhengshou = ZhengShouInitInfo.getInstance();
        if (null == zhengshou)
        {
            return;

        }
        Imposedto info = null == zhengshou.m ? null : zhengshou.m.imposedto;
        // Returns without touching the label when ZhengShouInitInfo, its m or imposedto is
        // missing.
        if (null == zhengshou || null == zhengshou.m || null == zhengshou.m.imposedto)
        {
            return;
        }
        switch (label.gameObject.name)
        {
            case "Label1":
                label.text = string.Empty + info.houseslv;
                break;
            case "Label2":
                label.text = string.Empty + info.loyalty;
                break;
            case "Label3":
                label.text = string.Empty + info.areaprosper;
                break;
            case "Label4":
                label.text = string.Empty + info.countinglv;
                break;
            case "Label5":
                label.text = string.Empty + info.officelv;
                break;
            case "Label6":
                label.text = string.Empty + info.moneyfactorylv;
                break;
            case "Label7":
                label.text = string.Empty + info.legionimposetech;
                break;
            case "Label8":
                label.text = string.Empty + info.copper;
                break;
            case "Label9":
                label.text = string.Empty + info.imposenum + "/" + info.imposemaxnum;
                break;
            case "Label10":
                label.text = string.Empty + info.forceimposecost;
                break;
            case "Label11":
                // Keeps this label for updateCD. CancelInvoke first stops any running countdown,
                // so repeated setData calls never stack two updateCD repeats.
                labelCD = label;
                CancelInvoke();
                try
                {
                    // The cooldown is running when time is left and imposecdusable is 0; in that
                    // case the countdown ticks every second after a one-second delay. A null
                    // anywhere in the chain throws, and the label is left empty.
                    if (ZhengShouInitInfo.getInstance().m.imposedto.lastimposetime > 0 && ZhengShouInitInfo.getInstance().m.imposedto.imposecdusable == 0)
                    {
                        label.text = CDPannelEntity.getTimeByMillSecords(ZhengShouInitInfo.getInstance().m.imposedto.lastimposetime) + "征收冷时间:";
                        InvokeRepeating("updateCD", 1, 1.0f);
                    }
                    else
                    {
                        label.text = string.Empty;
                    }
                }
                catch (Exception)
                {
                    label.text = string.Empty;
                }
                break;
        }
        UIButton[] btns = this.gameObject.GetComponentsInChildren<UIButton>();
        foreach (UIButton bt in btns)
        {
            // Matches Button_zs by component name or Button_CD by object name. The break stops at
            // the first match.
            if (bt.name == "Button_zs" || bt.gameObject.name == "Button_CD")
            {
                Vector3 tmp3 = bt.gameObject.transform.localPosition;
                try
                {
                    if (ZhengShouInitInfo.getInstance().m.imposedto.lastimposetime > 0 && ZhengShouInitInfo.getInstance().m.imposedto.imposecdusable == 0)
                    {
                        // While the cooldown runs, or on any error, the button moves to z 999999;
                        // otherwise it goes back to z -66.
                        bt.gameObject.transform.localPosition = new Vector3(tmp3.x, tmp3.y, 999999f);
                    }
                    else
                    {
                        bt.gameObject.transform.localPosition = new Vector3(tmp3.x, tmp3.y, -66);
                    }
                }
                catch (Exception)
                {
                    bt.gameObject.transform.localPosition = new Vector3(tmp3.x, tmp3.y, 999999f);
                }
                break;
            }
        }
    }
    void updateCD()
    {
        if(null!=labelCD)
        {
            try
            {
                if(ZhengShouInitInfo.getInstance().m.imposedto.lastimposetime > 0 )
                {
                    // lastimposetime is treated as milliseconds and drops by 1000 per tick.
                    // Starting from 3000, the label shows 2000, then 1000, then 0, and the fourth
                    // tick finds 0 and ends the countdown.
                    ZhengShouInitInfo.getInstance().m.imposedto.lastimposetime -= 1000;
                    labelCD.text = CDPannelEntity.getTimeByMillSecords(ZhengShouInitInfo.getInstance().m.imposedto.lastimposetime) + "征收冷时间:";
                }
                else
                {
                    // When the countdown ends, this marks collection usable, stops the repeat and
                    // redraws, so the buttons return to z -66.
                    labelCD.text = string.Empty;
                    ZhengShouInitInfo.getInstance().m.imposedto.lastimposetime = 0;
                    ZhengShouInitInfo.getInstance().m.imposedto.imposecdusable = 1;
                    CancelInvoke();
                    setData();
                }
            }
            catch (Exception)
            {
            	
            }
        }
    }
}
