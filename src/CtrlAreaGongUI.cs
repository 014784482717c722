/*
 * Attack-option dialog for an area. Start resets it through setData, which scales it, writes label
 * texts and unchecks every box. clickBtnOk reads the chosen option, sends an attack on the owner
 * of the city at ClickArea.clickedIndex through the map's CSAreaDetail, and hides itself.
 */
using UnityEngine;
using JsonFx.Json;

public class CtrlAreaGongUI : MonoBehaviour
{
    void Start()
    {
        setData ();
    }

    void clickBtnOk()
    {
        int attflag = 0;
        UICheckbox[] checkArray = this.gameObject.GetComponentsInChildren<UICheckbox>();
        foreach(UICheckbox ch in checkArray)
        {
            if(ch != null)
            {
                if(ch.isChecked == true)
                {
                    string sbb;
                    // The option number is the last character of the checkbox name, so "Check2"
                    // gives 2. With several boxes checked the last one found wins, no box leaves
                    // 0, and a non-digit throws.
                    sbb = ch.gameObject.name.Substring(ch.gameObject.name.Length -1,1);
                    attflag = int.Parse(sbb);
                }
            }
        }
        Debug.Log("   attflag:" + attflag);
        //进行攻打处理
        GameObject mapobj = GameObject.FindGameObjectWithTag("areamaptag");
        CSAreaDetail cs = mapobj.GetComponent<CSAreaDetail> (); 
        // Needs AreaKuanInfo's instance to be set and a city at that index, and an object tagged
        // "areamaptag" must exist.
        City ci = AreaKuanInfo.getInstance ().getCityByIndex (ClickArea.clickedIndex);
        cs.areaGongji (ci.playerid, attflag);
        this.gameObject.SetActive(false);
    }

    void clickBtnClose()
    {
        this.gameObject.SetActive(false);
    }

    public void setData()
    {
        adapterLcd ();
        UILabel[] labelarray = this.gameObject.GetComponentsInChildren<UILabel>();
        foreach(UILabel la in labelarray)
        {
            switch(la.gameObject.name)
            {
                case "Label1":
                    la.text = "2钻石 小概率获得2倍攻打威望";
                    break;
                case "Label2":
                    la.text = "5钻石 有概率获得2倍攻打威望";
                    break;
                case "Label3":
                    la.text = "15钻石 大概率获得2倍攻打威望";
                    break;
                case "LabelBtnOK":
                    la.text = "确定";
                    break;
                case "LApplyTitle":
                    la.text = "系统提示";
                    break;
            }
        }
        // Unchecking all boxes stops a previous choice from carrying into the next attack.
        UICheckbox[] checkArray = this.gameObject.GetComponentsInChildren<UICheckbox>();
        foreach(UICheckbox ch in checkArray)
        {
            if(ch != null)
            {
                ch.isChecked = false;
            }
        }
    }

    /// <summary>
    /// 适配平板大概是这种方式  因为我的ui界面是基于800*480的
    /// </summary>
    private void adapterLcd()
    {
            float scalewidth = 0;
            float scaleheight = 0;
            int w = Screen.width;
            int h = Screen.height;
            // Scaling happens only when either side is larger. For example 1280×720 gives 1.6 and
            // 1.5, so the scale becomes (10.88, 6.15, 1). Smaller screens keep the existing scale,
            // and the log shows zeros.
            if (Screen.width >800 ||Screen.height >480)
            {
                    scalewidth = w / 800f;
                    scaleheight = h / 480f;
                    this.gameObject.transform.localScale = new Vector3(scalewidth * 6.8f, scaleheight * 4.1f, 1f);
            }
            Debug.Log( " UICommonTip  screen scale:  " +scalewidth +"     "+scaleheight +"     Screen.width:" +Screen.width +"   parent:" + this.gameObject.name );
    }
}
