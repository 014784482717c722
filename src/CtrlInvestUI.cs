/*
 * Drives the investment dialog: it fills its labels from WorldInvestInfo, previews the cost of the
 * chosen copper option and sends the player's choices for the selected area. Start resets the
 * selection and calls setLabels. setLabels scales the dialog, unchecks every checkbox and fills
 * labels by object name, caching Label5 for later updates. The clickCB handlers only refresh
 * Label5's preview. dealInvest reads the checked boxes directly when OK is clicked and forwards
 * them, with the area from CSWorldCityMenu.buildingClickedId, to
 * CtrlWorldCityDetail.cmdWorldInvest on the menu panel.
 */
using UnityEngine;

public class CtrlInvestUI : MonoBehaviour {
    public GameObject objCBContainer1;
    public GameObject objCBContainer2;
    /// <summary>
    /// Set by the clickCB handlers and reset in initCheckBox; dealInvest only logs it and does not
    /// send it.
    /// </summary>
    private int clickedCBIndex;
    /// <summary>
    /// Cached by setLabels. It stays null until a child named Label5 is found, and
    /// setCheckBoxCopper does nothing before then.
    /// </summary>
    UILabel label5;

    void Start() {
        clickedCBIndex = 0;
        setLabels();

    }
    void clickBtnOk() {
        dealInvest();

    }
    void clickBtnClose() {
        gameObject.SetActive(false);
    }

    void clickCB1() {
        setCheckBoxCopper(1);
    }
    void clickCB2() {
        setCheckBoxCopper(2);
    }
    void clickCB3() {
        setCheckBoxCopper(3);
    }

   
    private void dealInvest() {
         int flag = 0;

        string s = string.Empty;
        // Takes the first checked box in child order; any other checked box in the group is
        // ignored.
        UICheckbox[] uicbs1 = objCBContainer1.GetComponentsInChildren<UICheckbox>();
        foreach (UICheckbox uicb in uicbs1)
        {
            if (null != uicb && uicb.isChecked)
            {
                s = uicb.gameObject.name; break;
            }
        }

        if (s != null && s.Length > 0)
        {
            // The option number is the last character of the box's object name, so a name ending
            // in 2 gives 2. The name must end in a digit or int.Parse throws; with no box checked
            // the value is 0.
            string select = s.Substring(s.Length - 1);
            flag = int.Parse(select);
        }
        else {
            flag = 0;
        }

        int copperShu = 0;
        s = string.Empty;
        UICheckbox[] uicbs2 = objCBContainer2.GetComponentsInChildren<UICheckbox>();
        foreach (UICheckbox uicb in uicbs2)
        {
            if (null != uicb && uicb.isChecked)
            {
                s = uicb.gameObject.name; break;
            }
        }

        if (s != null && s.Length > 0)
        {
            string select = s.Substring(s.Length - 1);
            // The second group follows the same rule, and its digit becomes the copper value sent.
            copperShu = int.Parse(select);
        }
        else
        {
            copperShu = 0;
        } 


        // deal invest
        SingleWorldArea area = WorldMapInfo.getAreaByID(CSWorldCityMenu.buildingClickedId);
        // Nothing is sent if the map panel is missing or no area matches the stored id.
        GameObject g = GameObject.Find("Panel_Map_World");
        if (null != g && area != null)
        { 
            Debug.Log("      flag:" + flag+"           clickedCBIndex:"+clickedCBIndex +"       coppershu:" + copperShu +"      areaid:" + area.areaid );

            CSWorldCityMenu menu = g.GetComponent<CSWorldCityMenu>();
            CtrlWorldCityDetail ct = menu.panelMenuObj.GetComponent<CtrlWorldCityDetail>();
            ct.cmdWorldInvest(area.areaid ,flag ,copperShu);
        }

    
    }


    public void setLabels()
    {
        adapterLcd();
        // Unchecks every checkbox under this object, so a group with no box checked by the player
        // sends 0 on OK.
        initCheckBox();
        WorldInvestInfo worldInvestInfo = WorldInvestInfo.getInstance();
        string color = "[00ff00]";
        UILabel[] uls = this.gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel ul in uls)
        {
            switch (ul.gameObject.name)
            {
                case "Title":
                    ul.text = "[ffffff]投资";
                    break;
                case "Tips1":
                    ul.text = "[ffffff]提示:投资能提升威望!";
                    break;
                case "Tips2":
                    ul.text = "[ffffff]付出越多,回报越多";
                    break;
                case "LabelBtnOK":
                    ul.text = "确定";
                    break;

                case "Label1":
                    // Labels are filled only when WorldInvestInfo has its m data; otherwise they
                    // are blanked.
                    if (worldInvestInfo != null && worldInvestInfo.m != null)
                    {
                        // The bracketed hex prefixes are NGUI colour codes for the text that
                        // follows. Labels 1 to 3 pair the fixed amounts " 1", " 5" and "10" with
                        // the prices type1 to type3.
                        ul.text = color + string.Format("{0}繁荣度  {1}银币", " 1", worldInvestInfo.m.type1 + string.Empty);
                    }
                    else
                    {
                        ul.text = string.Empty;
                    }
                    break;
                case "Label2":
                    if (worldInvestInfo != null && worldInvestInfo.m != null)
                    {
                        ul.text = color + string.Format("{0}繁荣度  {1}银币", " 5", worldInvestInfo.m.type2 + string.Empty);
                    }
                    else
                    {
                        ul.text = string.Empty;
                    }
                    break;


                case "Label3":
                    if (worldInvestInfo != null && worldInvestInfo.m != null)
                    {
                        ul.text = color + string.Format("{0}繁荣度  {1}银币", "10", worldInvestInfo.m.type3 + string.Empty);
                    }
                    else
                    {
                        ul.text = string.Empty;
                    }
                    break;

                case "Label4":
                    if (worldInvestInfo != null && worldInvestInfo.m != null)
                    {
                        ul.text = color + string.Format("{0}  投资收益加倍", 30 + "钻石");
                    }
                    else
                    {
                        ul.text = string.Empty;
                    }
                    break;

                case "Label5":
                    label5 = ul;
                    if (worldInvestInfo != null && worldInvestInfo.m != null)
                    {
                        // Starts by previewing option 1 as type1 times 3, so a type1 of 100 shows
                        // 300.
                        ul.text = color + string.Format("{0}  投资收益加倍", (worldInvestInfo.m.type1 * 3) + "银币");
                    }
                    else
                    {
                        ul.text = string.Empty;
                    }
                    break;
            }
        }
    }

    private void initCheckBox()
    {
        clickedCBIndex = 0;
        UICheckbox[] uicbs = this.gameObject.GetComponentsInChildren<UICheckbox>();
        foreach (UICheckbox uicb in uicbs)
        {
            if (null != uicb)
            {
                uicb.isChecked = false;
            }
        }
    }


    private void setCheckBoxCopper(int index)
    {
        clickedCBIndex = index;
        if (null == label5) { return; }

        string color = "[85ADC6]";
        WorldInvestInfo worldInvestInfo = WorldInvestInfo.getInstance();
        
        int copperNum = 0;
        if (worldInvestInfo != null && worldInvestInfo.m != null)
        {
            // Index 1 to 3 selects type1 to type3, multiplied by 3; any other index leaves the
            // value at 0.
            if (index == 1) {
                copperNum = worldInvestInfo.m.type1 * 3;
            }
            else if (index == 2)
            {
                copperNum = worldInvestInfo.m.type2 * 3;
            }
            else if (index == 3)
            {
                copperNum = worldInvestInfo.m.type3 * 3;
            }
        }

        if (worldInvestInfo != null && worldInvestInfo.m != null)
        {
            label5.text = color + string.Format("{0}  投资收益加倍", copperNum + "银币");
        }
        else
        {
            label5.text = string.Empty;
        }


    }


    void adapterLcd()
    {
        float scalex = 0;
        float scaley = 0;
        int LCDW = Screen.width;
        int LCDH = Screen.height;
        // This version reads Screen directly and has no scale guard. It sets an absolute scale, so
        // repeated calls give the same result, and it applies the same snapping to 1.2 or 1.4. At
        // or below 800x480 the scale is left unchanged.
        if ((Screen.width > 800 || Screen.height > 480))
        {
            scalex = (LCDW) / (800.0f);
            scaley = (LCDH) / (480.0f);
            Debug.Log("   screen scale:  " + scalex + "     " + scaley + "     Screen.width:" + Screen.width + "   parent:" + gameObject.transform.localScale.ToString());

            if (scalex < 2.0f && scalex > 1.6f)
            {
                scalex = 1.2f;
            }
            if (scalex > 2.0f)
            {
                scalex = 1.4f;
            }

            gameObject.transform.localScale = new Vector3(scalex, scalex, 1);
        }
     
        
        Debug.Log("   screen scale111:  " + scalex + "     " + scaley + "     Screen.width:" + Screen.width + "   parent:" + gameObject.transform.localScale.ToString());


    }
}
