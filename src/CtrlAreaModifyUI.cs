/*
 * Dialog for changing the player's city sign. clickBtnOK checks the text and sends it with
 * CMDWorld.cmdModifyUserSign after hooking cmdCallBack into DParserWorld. The callback only
 * records the outcome in static fields. Update then applies a success to the local city data and
 * map, or shows the failure reason. setData must run first, because it finds the input field that
 * the other methods use.
 */
using UnityEngine;
using JsonFx.Json;
using System;

public class CtrlAreaModifyUI : MonoBehaviour
{
    private const int F_MODIFY_OK = 31113;
    void Start()
    {
        setData ();
    }

    UIInput input;

    /// <summary>
    /// Shared by all instances. The value is -1 when idle, 31113 on success, or 1 on failure with
    /// reason holding the message.
    /// </summary>
    static int rflag = -1;

    static string reason = string.Empty;

    void Update()
    {
        // The text is read before the input is cleared, and the local city is updated before the
        // map refresh for the clicked area is requested.
        if(rflag == F_MODIFY_OK)
        {
            rflag = -1;
            try
            {
                string str = input.text;
                AreaKuanInfo.getInstance().updateSign(str);
                GameObject mapobj = GameObject.FindGameObjectWithTag("areamaptag");
                CSAreaDetail cs = mapobj.GetComponent<CSAreaDetail> ();
                cs.setVisble(ClickArea.clickedIndex);
                input.text = null;
            }
            catch(Exception e)
            {}
            // Any exception in the block above is swallowed, so the dialog still closes and the
            // success tip still shows.
            clickBtnClose();
            MainCityControl.showTips("签名修改成功!");
        }
        if(rflag == 1)
        {
            rflag = -1;
            MainCityControl.showTips(reason + string.Empty);
        }
    }

    void cmdCallBack(int h, int r, object obj)
    {

        // Removing the handler first means each send gets one callback. An r of 1 replaces the
        // success flag.
        DParserWorld.getInstance().handler -= cmdCallBack;
        Debug.Log("    cmdCallBack   " +h +"   r:"+r);
        if (h == F_MODIFY_OK)
        {
            rflag = F_MODIFY_OK;
        }
        if (r == 1)
        {
            rflag = 1;
            reason = (string)obj;
        }
    }

    void clickBtnOK()
    {
        // Nothing happens if setData never found the input, and an empty or null text only shows a
        // tip.
        if(null != input)
        {
            string str = input.text;
            if(str != null && str.Length  >0)
            {
                //发送命令
                DParserWorld.getInstance().handler += cmdCallBack;
                CMDWorld.cmdModifyUserSign(str);
            }
            else
            {
                MainCityControl.showTips(" 输入的签名不能为空");
            }
        }

    }

    void clickBtnClose()
    {
        this.gameObject.SetActive(false);
    }

    public void setData()
    {
        // Activating here lets callers show the dialog by calling setData on a hidden panel.
        this.gameObject.SetActive(true);
        adapterLcd ();
        UILabel[] labelarray = this.gameObject.GetComponentsInChildren<UILabel>();
        foreach(UILabel la in labelarray)
        {
            switch(la.gameObject.name)
            {
                case "LabelBtnOK":
                    la.text = "确定";
                    break;
                case "LValidate":
                    la.text = "请输入签名";
                    break;
                case "LApplyTitle":
                    la.text = "修改签名";
                    break;
            }
        }
        UIInput[] strarray = this.gameObject.GetComponentsInChildren<UIInput>();
        foreach(UIInput inp in strarray)
        {
            // Only the field named "InputVad" is kept. If several match, the last one found wins.
            if(inp.gameObject.name == "InputVad")
            {
                input = inp;
                inp.defaultText = "请输入签名";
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
            // Same scaling as the attack dialog: 1280×720 gives a scale of (10.88, 6.15, 1), and
            // smaller screens keep their scale.
            if (Screen.width >800 ||Screen.height >480)
            {
                    scalewidth = w / 800f;
                    scaleheight = h / 480f;
                Debug.Log( " modifyui  screen scale:  " +scalewidth +"     "+scaleheight +"     Screen.width:" +Screen.width +"   parent:" +this.gameObject.transform.localScale.ToString());
                    this.gameObject.transform.localScale = new Vector3(scalewidth * 6.8f, scaleheight * 4.1f, 1f);
            }
        Debug.Log( " modifyui  screen scale111:  " +scalewidth +"     "+scaleheight +"     Screen.width:" +Screen.width +"   parent:" +this.gameObject.transform.localScale.ToString());
    }
}
