/*
 * Shows a two-button tip dialog and reports the player's choice to a UICommonListener.
 * setTipUIVisble stores the listener in a static field, activates panelTip, scales it and fills
 * its labels by object name. The button handlers then call doConfirm with the static FLAG, or
 * doCancel, and hide the panel. Because the listener is static, the most recent caller's listener
 * gets the result, and it is not cleared after use.
 */
using UnityEngine;

public class CtrlMoveNation : MonoBehaviour
{
    private const string LAB_BTNOK = "ButtonOK";
    private const string LAB_BTNCONFIRM = "ButtonConfirm";
    private const string LAB_BTNCANCEL = "ButtonClose";

    public GameObject panelTip;
    public GameObject btnConfirm;
    public GameObject btnCancel;
    private static UICommonListener listener = null;



    /// <summary>
    /// Passed to doConfirm unchanged; within this class it is written only when clickBtnClose
    /// resets it.
    /// </summary>
    public static int FLAG = 0;
    private static float lcdw;
    private static float lcdh;
    private static float scalex;
    private static float scaley;

    private void adapterLcd() {
        lcdw = Screen.width;
        lcdh = Screen.height;
        if (Screen.width > 800 || Screen.height > 480)
        {
            scalex = lcdw / (800.0f);
            scaley = lcdh / (480.0f);

            // Scales x and y separately, unlike the uniform scale used in the other dialogs, and
            // skips a panel placed under an object named Anchor. A 1280x720 screen gives 1.6 by
            // 1.5.
            if (null != panelTip && panelTip.transform.parent.gameObject.name != "Anchor")
            {
                panelTip.transform.localScale = new Vector3(scalex, scaley, 1);
            }
        }
        else
        {

        }
        Debug.Log(" CtrlMoveNation  screen scale:  " + scalex + "     " + scaley + "     Screen.width:" + Screen.width + "   parent:" + panelTip.transform.parent.gameObject.name);

    }

    public void setTipUIVisble(string tipTitle, string tipContent,  UICommonListener listener)
    {
        CtrlMoveNation.listener = listener;

        if (null != panelTip)
        {
            panelTip.SetActive(true);
            adapterLcd();

        }

        UILabel[] uls = panelTip.GetComponentsInChildren<UILabel>();

        foreach (UILabel ul in uls)
        {
            if (null != ul)
            {
                switch (ul.gameObject.name)
                {
                    case "LabelClose":
                        ul.text = "听天由命";
                        break;
                    case "LabelConfirm":
                        ul.text = "确定";
                        break;
                    case "LabelContent":
                        ul.text = tipContent;
                        break;
                    case "LabelTitle":
                        // A title that is null or shorter than two characters falls back to the
                        // default title.
                        if (tipTitle != null && tipTitle.Length >= 2)
                        {
                            ul.text = tipTitle;
                        }
                        else
                        {
                            ul.text = "系统提示";
                        }
                        break;
                }
            }
        }

    }


    //---------------------------------  当前用户看到的按钮    --------------------------------------


    /// <summary>
    /// 玩家选择OK :  选择不进
    /// </summary>
    void clickBtnOK()
    {
        if (listener != null) { listener.doConfirm(FLAG,null  ); }
        panelTip.SetActive(false);

    }

    /**
     * 玩家选择CANCLE :   选择进入
     */
    void clickBtnRandom()
    {

        if (listener != null) { listener.doCancel(); }
        panelTip.SetActive(false);
    }


    void clickBtnClose()
    {
        // Closing hides the panel without calling the listener, so the caller gets neither
        // doConfirm nor doCancel, and FLAG goes back to 0.
        FLAG = 0;
        panelTip.SetActive(false);


    }
}
