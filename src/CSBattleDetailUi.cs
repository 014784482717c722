/*
 * Drives a pop-up menu that shows one army's details on the campaign map. setVisble activates
 * zzMenu and fills its child labels and the general icon from ArmyInfoOfPower, and Escape hides it
 * again. While the player's token cooldown is running, a repeating one-second invoke counts it
 * down and redraws the cooldown label until it reaches zero. gc strips text, fonts and atlases
 * from the children when the UI is torn down.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSBattleDetailUi : MonoBehaviour {

    private const string LabelTitle = "LabelTitle";
    private const string LabelInfo = "LabelInfo";
    private const string LabelCD = "LabelCD";
    private const string SpriteIcon = "icon";

    public GameObject zzMenu;

    public GameObject panelProgresssbar;
    public GameObject uiCommTipPanel;
    public GameObject panelReportList;

    public static int buildingClickedId;
    public static int buildingIndex = 0;

    private static Dictionary<string, int> ir;
	// Use this for initialization
	void Start () {
        
        
	}

	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape) && gameObject.activeSelf )
        {
            // Escape closes the menu only while GuideDat.guideStep is -1; at any other step the
            // key is ignored.
            if (GuideDat.guideStep == -1)
            {
                setGone();
            }
        }
	}



    public void setGone()
    {
        zzMenu.gameObject.SetActive(false);
        Debug.Log("  zz map detail 子UI 关闭 ");
    }
    public void setVisble(int armyid)
    {
        Debug.Log(" zz map detail 子UI 打开  army ID：" + armyid);
        zzMenu.gameObject.SetActive(true);
        setZZCityInfo(armyid);
    }

    private UILabel labelTokenCD;
    /// <summary>
    /// Runs once a second through InvokeRepeating from setZZCityInfo, and each tick lowers the
    /// shared cooldown with ReduceTokenCD and redraws it. CancelInvoke stops every pending invoke
    /// on this component, so the countdown ends once the cooldown is no longer positive or the
    /// label reference has been cleared.
    /// </summary>
    private void tokenCDCounter()
    {
        if (null != labelTokenCD)
        {
            if (PlayerGameData.getInstance().getTokenCD() > 0)
            {
                PlayerGameData.getInstance().ReduceTokenCD();
                labelTokenCD.text = "军令冷却时间:" + CDPannelEntity.getTimeByMillSecords(PlayerGameData.getInstance().getTokenCD());
            }
            else
            {
                CancelInvoke();
            }
        }else{
            CancelInvoke();
            Debug.LogWarning(" 军令CD 不能计数运行 , labelTokenCD == NULL , in class CSBattleDetailUi ");
        }
    }
    private void setZZCityInfo(int armyid)
    {
        // With no power data, or no army for the id, the method returns before touching any label,
        // so the menu keeps whatever it showed last.
        if (ArmyInfoOfPower.getInstance() == null)
        {
            return ;
        }
        Army army = ArmyInfoOfPower.getInstance().getArmyByArmyID(armyid);
        if (army == null)
        {
            return ;
        }
        GameObject labelgroup = GameObject.Find("labelgroup");
        if (null == labelgroup)
        {
            Debug.LogWarning("  labelgroup NULL  无法加载征战二级菜单 MENU");
        }
        // Labels are matched by their GameObject name, and a child label whose name matches no
        // case keeps its text. The labelgroup lookup above only logs a warning and does not stop
        // this pass.
        UILabel[] labels = zzMenu.GetComponentsInChildren<UILabel>();
        foreach (UILabel lb in labels)
        {
            switch (lb.gameObject.name)
            {
                case LabelInfo:
                    //显示简介
                    lb.text = army.armyname + ":" + army.intro;
                    break;
                case "LabelJyungong":
                    //显示经验
                    lb.text = "" + army.jyungong;
                    break;
                case "LabelLostGoods" :
                    //掉落物品
                    if (army.itemname != null && army.itemname.Length > 0)
                    {
                        lb.text = army.itemname + "";
                       
                    }else{
                        lb.text = "无";
                    }
                    break;
                case "LabelNumber" :
                    //最大数量限制
                    if (army.type == 3 || army.armymaxnum <= 0)
                    {
                        lb.text ="无限制";
                    }
                    else
                    {
                        lb.text = army.armynum + "/" + army.armymaxnum;
                    }
                    break;
                case "LabelType" :
                    lb.text = army.getArmyType()+":";
                    break;
                case "LabelLevel":
                    lb.text = "Lv "+army.armylevel;
                    break;
                case "LabelCD":
                     // Cancelling first means that reopening the menu during a countdown does not
                     // start a second repeating counter on top of the first.
                     CancelInvoke();
                    if (PlayerGameData.getInstance() != null && PlayerGameData.getInstance().getTokenCD() > 0)
                    {
                        lb.gameObject.SetActive(true);
                        labelTokenCD = lb;
                        lb.text = "军令冷却时间:" + CDPannelEntity.getTimeByMillSecords(PlayerGameData.getInstance().getTokenCD());
                        // With a zero delay, the first tick comes without waiting a second.
                        InvokeRepeating("tokenCDCounter", 0f, 1f);
                    }
                    else
                    {
                        lb.gameObject.SetActive(false);
                        labelTokenCD = null;
                    }
                    break;
            }
            
        }

        // The icon is found by name across the whole scene, not under zzMenu, and is skipped
        // silently when it is absent.
        GameObject icon = GameObject.Find("iconGeneral");
        if (icon)
        {
            UISprite sp = icon.GetComponent<UISprite>();
            sp.spriteName = army.pic;
            sp = null;
        }

        labelgroup = null;
        icon = null;
    }



    public void gc()
    {
        panelProgresssbar = null;
        panelReportList = null;
        uiCommTipPanel = null;

        // GetComponentsInChildren without includeInactive returns only active components, so
        // labels and sprites under inactive children are left untouched.
        UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel lb in labels)
        {
            if (null != lb)
            {
                lb.text = null;
                lb.font = null;
            }
        }
        labels = null;

        UISprite[] sps = this.gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite sp in sps)
        {
            if (null != sp)
            {
                sp.atlas = null;
                sp.spriteName = null;

            }
        }
        sps = null;
    }
}
