/*
 * Builds and drives the settings panel. On Start it scales the panel to the screen, writes the
 * button captions, and sets the sound checkmarks from GameSound. The button handlers show the
 * about text or help, close the panel, or ask whether to log out. Logging out is confirmed back
 * through doConfirm as a UICommonListener, which resets guide data, closes the socket and loads
 * the s_loading scene. Several branches depend on GameSetting.state being -1: in that state the
 * panel is scaled, the logout and help buttons are moved away, and the about text goes to
 * InitCover.
 */
using System;
using JsonFx.Json;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/*
 * 管理各种设置项的逻辑操作
 * */
public class CtrlSetttingUI : MonoBehaviour, UICommonListener
{
    void Start()
    {
        openSettingUI();
    }
    void OnDestroy()
    {
        gc();
    }

    /*清理数据*/
    public void gc()
    {
        Debug.LogWarning("CtrlSetttingUI--OnDestroy");
        UILabel[] labService = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel u in labService)
        {
            if (null != u)
            {
                u.text = null;
                u.font = null;
            }
        }
        labService = null;

        UIButtonMessage[] bms = gameObject.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage b in bms)
        {
            if (null != b)
            {
                b.target = null;
            }
        }
        bms = null;

        UISprite[] sps = gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite s in sps)
        {
            if (null != s)
            {
                s.atlas = null;
                s.spriteName = null;
            }
        }
        sps = null;
    }

    /// <summary>
    /// Static, so these values are shared by every instance and keep the last computed scale
    /// between panels.
    /// </summary>
    private static float lcdw = 0;
    private static float lcdh = 0;
    private static float scalex = 0;
    private static float scaley = 0;
    /// <summary>
    /// Scales the panel from an 800x480 layout, one factor per axis. For example, on a 1280x720
    /// screen, scalex = 1280/800 = 1.6 and scaley = 720/480 = 1.5. If both sides are within
    /// 800x480, nothing changes and the scale fields keep their earlier values.
    /// </summary>
    private void adapterLcd()
    {
        lcdw = Screen.width;
        lcdh = Screen.height;
        if (Screen.width > 800.0f || Screen.height > 480.0f)
        {
            scalex = lcdw / 800.0f;
            scaley = lcdh / 480.0f;
            // The scale is applied only when GameSetting.state is -1; otherwise the factors are
            // computed but not used.
            if (GameSetting.state == -1)
            {
                gameObject.transform.localScale = new Vector3(scalex, scaley, 1.0f);
            }
        }
    }
    /*UICommonListener 接口*/
    public void doConfirm(int flag, System.Object obj)
    {
        if (null != ClickMainBtn.mMainCityControl)
        {
            ClickMainBtn.mMainCityControl.showProgressBar();
        }
        GuideDat.reset();
        GuideDat.gc();
        NIOSocket.getInstance().close();
        CtrlLoading.stateToLoading = -1;
        StartCoroutine(loadLoading());
    }
    /// <summary>
    /// Cancelling the logout prompt needs no action, so the body is empty.
    /// </summary>
    public void doCancel()
    {


    }

    /// <summary>
    /// Holds the pending scene load while loadLoading waits on it.
    /// </summary>
    AsyncOperation asynOper;
    IEnumerator loadLoading()
    {
        asynOper = Application.LoadLevelAsync("s_loading");
        yield return asynOper;
    }
    /// <summary>
    /// These button handlers have no direct caller in this class; UIButtonMessage components can
    /// reach them by method name. Logout is offered only when GameSetting.state is not -1.
    /// </summary>
    private void btnDismissed()
    {
        Debug.Log("  注销 ");
        if (GameSetting.state != -1)
        {
            MainCityControl.showTips("亲,您确定要注销本次登录么?", this);
        }
    }
    private void btnAbout()
    {
        Debug.Log("  btnAbout ");
        string info = ConstUIText.getAbout();
        // When GameSetting.state is -1 the about text is shown through InitCover; otherwise it
        // goes through MainCityControl.
        if (GameSetting.state == -1)
        {
            InitCover.showTipsUI(info, null);
        }
        else
        {
            MainCityControl.showTips("" + info);
        }
        info = null;
    }
    private void btnHelp()
    {
        Debug.Log("  btnHelp ");
        SelmelinUIManager.showHelpUI(1);
    }
    private void btnCloseSettingUI()
    {
        Debug.Log("  btnCloseSettingUI ");

        // gc runs before destruction so the children are cleared first. UnloadUnusedAssets then
        // frees what those references held.
        gc();
        GameObject.DestroyImmediate(gameObject);
        Resources.UnloadUnusedAssets();
    }
    /*set btn text*/
    public void setBtnLabel()
    {
        UILabel[] labs = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel lab in labs)
        {
            switch (lab.gameObject.name)
            {
                case "LabelBtnAbout":
                    lab.text = "关于";
                    break;
                case "LabelBtnDissmissed":
                    lab.text = "注销";
                    break;
                case "LabelBtnHelp":
                    lab.text = "帮助";
                    break;
                case "LabelCBEffict":
                    lab.text = "音效";
                    break;
                case "LabelCBBackground":
                    lab.text = "背景音乐";
                    break;
            }
        }
    }

    /// <summary>
    /// Runs in order: scale the panel, write the captions, set the checkmarks, then reposition
    /// buttons.
    /// </summary>
    public void openSettingUI()
    {
        if (null != gameObject)
        {
            adapterLcd();

            UILabel[] labs = gameObject.GetComponentsInChildren<UILabel>();
            foreach (UILabel lab in labs)
            {
                switch (lab.gameObject.name)
                {
                    case "LabelCBEffict":
                        lab.text = "音效";
                        break;
                    case "LabelCBBackground":
                        lab.text = "背景音乐";
                        break;
                    case "LabelBtnAbout":
                        lab.text = "关于";
                        break;
                    case "LabelBtnDissmissed":
                        lab.text = "注销";
                        break;
                    case "LabelBtnHelp":
                        lab.text = "帮助";
                        break;
                }
            }

            // The checkmarks are set only when a camera named "Camera" exists; the camera itself
            // is not used beyond that check.
            Camera mainSoundCamera = getSoundCamera();
            if (null != mainSoundCamera)
            {
                int back = GameSound.getSoundBackground();
                int effect = GameSound.getSoundEffict();
                Debug.Log("   \topenSettingUI\t\tsback:" + back + "      seffect:" + effect);
                UIButton[] btns = gameObject.GetComponentsInChildren<UIButton>();
                foreach (UIButton btn in btns)
                {
                    Debug.Log("\t\t\tbuttons:\t" + btn.gameObject.name);
                    if (btn.gameObject.name == "CheckboxBackground")
                    {
                        UISprite[] sps = btn.gameObject.GetComponentsInChildren<UISprite>();
                        foreach (UISprite sp in sps)
                        {
                            if (sp.gameObject.name == "Checkmark")
                            {
                                Debug.Log("\t\t\tback:\t" + sp.color.ToString());
                                // A sound value of 0 makes the checkmark fully opaque, and any
                                // other value makes it transparent. Only alpha changes, and the
                                // loop stops at the first child named Checkmark.
                                if (back == 0)
                                {
                                    sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, 1.0f);
                                }
                                else
                                {
                                    sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, (0f));
                                }
                                break;
                            }
                        }
                    }
                    else if (btn.gameObject.name == "CheckboxEffict")
                    {
                        UISprite[] sps = btn.gameObject.GetComponentsInChildren<UISprite>();
                        foreach (UISprite sp in sps)
                        {
                            if (sp.gameObject.name == "Checkmark")
                            {
                                Debug.Log("\t\teffect:\t\t" + sp.color.ToString());
                                if (effect == 0)
                                {
                                    sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, 1.0f);
                                }
                                else
                                {
                                    sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, (0f));
                                }
                                break;
                            }
                        }
                    }
                }
            }
            UIButtonMessage[] ms = gameObject.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage m in ms)
            {
                // When GameSetting.state is -1, the logout and help buttons are moved to a fixed,
                // far-away local position.
                if (null != m && GameSetting.state == -1)
                {
                    string txt = m.gameObject.name;
                    if (txt == "ButtonDismissed" || txt == "ButtonHelp")
                    {
                        m.transform.transform.localPosition = new Vector3(111111, 222222, 0);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns the first enabled camera named "Camera", or null if there is none.
    /// </summary>
    private Camera getSoundCamera()
    {
        Camera[] cs = Camera.allCameras;
        foreach (Camera c in cs)
        {
            if (c.gameObject.name == "Camera")
            {
                return c;
            }
        }
        return null;
    }
}
