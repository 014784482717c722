/*
 * Runs a recruiting panel: a slider picks a fraction of the allowed maximum, labels show the
 * resulting count and its cost, and buttons send a free or a paid recruit request. Each request
 * follows one pattern: subscribe cmdCallBack to DParserGeneral's handler, send through CMDGeneral,
 * and let the callback unsubscribe, map the response code h to the static rfalg, and record a
 * failure when r is 1. Update turns that flag into UI work. After either kind of recruit succeeds,
 * it requests init again, and the init response resets the slider progress and refreshes the
 * labels. A repeating invoke counts down the cooldown shown in one label.
 */
using System;
using UnityEngine;


public class CtrlZhenBing : MonoBehaviour
{
    /// <summary>
    /// Response codes compared with h in cmdCallBack, then stored as rfalg values.
    /// </summary>
    private const int F_INIT_OK = 14101;
    private const int F_FREE_SOILDER_OK = 14100;
    private const int F_ZB_OK = 14102;

    /// <summary>
    /// Static counts shown in the success tips and in Labelzb4; this class only reads them.
    /// </summary>
    public static int soilderAddedNubmer;
    
    /// <summary>
    /// Soldier count chosen with the slider, recomputed in setLabel; clickBtnConfirm sends a
    /// request only when it is above zero.
    /// </summary>
    private int cur_soil_number;
    public static int solderRecirted;
    
    /// <summary>
    /// Slider fraction from 0 to 1, kept in step with sliderForce.sliderValue.
    /// </summary>
    private float progress;
    private UISlider sliderForce;
    private UILabel labelCD;

	// Use this for initialization
	void Start ()
    {
        // Until getSlider finds the slider, the slider buttons do nothing, because each one checks
        // sliderForce for null.
        setTitleLabel();
        getSlider();
	}

    /// <summary>
    /// Static, so every instance shares it: -1 when idle, a response code after success, or 1 with
    /// reason holding the failure text.
    /// </summary>
    private static int rfalg = -1;
    private static String reason = string.Empty;
    

   
   

    /// <summary>
    /// When the player's forces already reach maxforce, a tip is shown and no request is sent.
    /// </summary>
    private void clickBtnFree()
    {
        Debug.Log(" forces:" +
            PlayerGameData.getInstance().m.player.forces + "    maxforce:" +
            PlayerGameData.getInstance().m.limitvalue.maxforce);
        
        if (PlayerGameData.getInstance().m.player.forces >=
            PlayerGameData.getInstance().m.limitvalue.maxforce)
        {
            MainCityControl.showTips("您的生命数量已经最大,不用征兵");
            return;
        }
        else
        {
            DParserGeneral.getInstance().handler += cmdCallBack;
            CMDGeneral.cmdZhengBingFreeSoilder();
        }
    }
    
    private void clickBtnConfirm()
    {
        Debug.Log(" forces:" +
            PlayerGameData.getInstance().m.player.forces + "    maxforce:" +
            PlayerGameData.getInstance().m.limitvalue.maxforce);

        if (PlayerGameData.getInstance().m.player.forces >=
            PlayerGameData.getInstance().m.limitvalue.maxforce)
        {
            MainCityControl.showTips("您的生命数量已经最大,不用征兵");
            return;
        }
        else
        {
            // A count of zero, from progress 0 or forcemax 0, sends nothing and shows nothing.
            if (cur_soil_number>0)
            {
                DParserGeneral.getInstance().handler += cmdCallBack;
                CMDGeneral.cmdZhengBingSend(cur_soil_number,General_ZhengBingInfo.getInstance().m.recruits);            
            }
        }
    }
    private void clickBtnMax()
    {
        if (null != sliderForce)
        {
            sliderForce.sliderValue = 1;
            progress = 1;
            setLabel();
        }


    }

    /// <summary>
    /// Steps up by 0.1 and clamps at 1; from 0.95 the slider is set to 1 rather than 1.05. At 1 or
    /// above it goes to clickBtnMax instead.
    /// </summary>
    private void clickBtnAdd()
    {
        if (null != sliderForce)
        {
            if (progress < 1)
            {
                sliderForce.sliderValue = progress + 0.1f;
                if (sliderForce.sliderValue > 1)
                {
                    sliderForce.sliderValue = 1;
                }

               progress = sliderForce.sliderValue;
                setLabel();
            }
            else
            {
                clickBtnMax();
            }
        }
    }

    private void clickBtnReduce()
    {

        if (null != sliderForce)
        {
            // Steps down by 0.1 and clamps at 0; progress then takes the slider's value.
            sliderForce.sliderValue = progress - 0.1f;
            if (sliderForce.sliderValue <= 0)
            {
                sliderForce.sliderValue = 0;
            }

            progress = sliderForce.sliderValue;
            setLabel();
        }
    }

    private void initZB()
    {
        DParserGeneral.getInstance().handler += cmdCallBack;
        CMDGeneral.cmdZhengBingInit();
    }
    private void cmdCallBack(int h, int r, object obj)
    {
        Debug.Log("    cmdCallBack   " + h + "   r:" + r);

        DParserGeneral.getInstance().handler -= cmdCallBack;

        // Codes that match none of these leave rfalg as it was. An r of 1 overrides whatever was
        // set, and obj must then be a string.
        if (h == F_INIT_OK)
        {
            rfalg = F_INIT_OK;
        }
        if (h == F_FREE_SOILDER_OK)
        {
            rfalg = F_FREE_SOILDER_OK;   
        }
        if (h == F_ZB_OK)
        {
            rfalg = F_ZB_OK;
        }

        if (r == 1)
        {
            rfalg = 1;
            reason = (String)obj;
        }
    }
    void Update()
    {
        if (rfalg == F_INIT_OK)
        {
            rfalg = -1;
            progress = 0.0f;
            setData();
        }

        // A successful recruit leads to a new init request, a refresh of the player's base info
        // and a tip showing the recruited count.
        if (rfalg == F_FREE_SOILDER_OK)
        {
            rfalg=-1;
            initZB();
            MainCityControl.updatePlayBaseInfo();
            MainCityControl.showTips(string.Format("征兵成功,本次已征集{0}生命",soilderAddedNubmer));
        }

        if (rfalg==F_ZB_OK)
        {
            rfalg=-1;
            initZB();
            MainCityControl.updatePlayBaseInfo();
            MainCityControl.showTips(string.Format("征兵成功,本次已征集{0}生命", solderRecirted));
        }

        if (rfalg == 1)
        {
            rfalg=-1;
            MainCityControl.showTips(reason);
        }
    }

    public void setData()
    {
        setLabel();

    }

    void OnSliderChange(float valueProgress)
    {
        Debug.Log(" ------OnSliderChange       valueProgress:"+valueProgress);
            progress = valueProgress;

            setLabel();
    }

    /// <summary>
    /// Keeps the first child slider named SliderForce; if there is none, sliderForce stays null.
    /// </summary>
    private void getSlider()
    {
        UISlider[] list = GetComponentsInChildren<UISlider>();

        foreach (UISlider t in list)
        {
            if (t.gameObject.name == "SliderForce")
            {
                sliderForce = t;
                break;
            }
        }
    }

    private void setLabel()
    {
        General_ZhengBingInfo info = General_ZhengBingInfo.getInstance();

        if (info == null || info.m == null)
        {
            return;
        }

        // A negative maximum is set to 0 in the shared data, so it never reaches the count below.
        if (info.m.forcemax<0)
        {
            info.m.forcemax = 0;
        }


        // Truncated product: progress 0.5 with forcemax 1000 gives 500, and Labelzb2 then shows
        // 500 * recruits, for example 1000 when recruits is 2.
        cur_soil_number = (int) (progress*info.m.forcemax);

        int cd = PlayerCitys.getInstance().m.rightcd;

        UILabel[] list = GetComponentsInChildren<UILabel>();

        foreach (UILabel t in list)
        {
            switch (t.gameObject.name)
            {

                case "Labelzb1":
                    t.text =cur_soil_number+"";
                    break;
                case "Labelzb2":
                    t.text = " "+(int)(cur_soil_number*info.m.recruits);

                    break;
                case "Labelzb3":
                    t.text = info.m.forcemax+"";
                    break;
                case "Labelzb4":
                    t.text = "" + soilderAddedNubmer;
                    break;

                case "Labelzb5":
                    // CancelInvoke stops every pending invoke on this component, so refreshing the
                    // labels never leaves two countdowns running. A positive cooldown then starts
                    // a new updateCD loop that runs once per second.
                    CancelInvoke();
                    labelCD = t;

                    if (cd > 0)
                    {
                        t.text = CDPannelEntity.getTimeByMillSecords(cd);
                        InvokeRepeating("updateCD", 1, 1);
                        
                    }
                    else
                    {
                        t.text = "(义兵每90分钟一次)";
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Each call shows the remaining cooldown and then lowers the shared rightcd by 1000. Once it
    /// is zero or less, it is set to 0 and setLabel redraws, which shows the idle text because cd
    /// is now 0, and then the loop is cancelled.
    /// </summary>
    private void updateCD()
    {
        if (null != labelCD)
        {
            if (PlayerCitys.getInstance().m.rightcd > 0)
            {
                labelCD.text = CDPannelEntity.getTimeByMillSecords(PlayerCitys.getInstance().m.rightcd);

                PlayerCitys.getInstance().m.rightcd -= 1000;
            }
            else
            {
                PlayerCitys.getInstance().m.rightcd = 0;
                this.setLabel();
                CancelInvoke();
            }
        }
        else
        {
            CancelInvoke();
        }
    }
    
    private void setTitleLabel()
    {
        UILabel[] list = GetComponentsInChildren<UILabel>();

        foreach (UILabel t in list)
        {
            setTitleLabel(t);
        }
    }

    /// <summary>
    /// Fixed captions chosen by object name; labels with other names are left unchanged.
    /// </summary>
    private void setTitleLabel(UILabel label)
    {
        switch (label.gameObject.name)
        {
            case "Label_Max":
                label.text = "最大";
                break;
            case "Label_zb1":
                label.text = "征兵数量:";
                break;
            case "Label_zb2":
                label.text = "消耗粮食:" ;
                break;
            case "Label_zb3":
                label.text = "征兵最大数量:" ;
                break;
            case "Label_zb4":
                label.text = "招募数量:" ;
                break;
            case "Label_zb5":
                label.text = "征召义兵冷却时间:"  ;
                break;
            case "Label_QueDing":
                label.text = "确定";
                break;

            case "Label_BtnFree":
                label.text = "征召义兵";
                break;
        }
    }
}
