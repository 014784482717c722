/*
 * Shows a list of battle reports from PKReportList and opens one on request. setReportVisble lays
 * out one row per message string, and each row shows the text before that message's first link
 * tag. When a row's report button is clicked, the report id is cut out of the message's link, a
 * callback is hooked onto DParserZhenZhang, and request 33105 is sent. The callback only sets a
 * static flag, and Update acts on it on a later frame: success hides the progress bar and loads
 * the loading scene, while failure shows the reason in the common tip panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Assets.Script.Bravetec.GameData ;

public class CSBattleReport : MonoBehaviour {
    public GameObject itemPrefabs;
    public GameObject itemContainer;

    public GameObject uiCommonTipPanel;

    public GameObject panelProgressbar;

    public UILabel labelTitle;

    private static String reason = string.Empty;

    private const int F_NONE = 0;
    private const int F_GETREPORT_OK = 1;
    private const int F_GETREPORT_FAIL = 2;
    /// <summary>
    /// Shared by all instances: getreportCallBack writes it, and whichever instance runs Update
    /// next acts on it and resets it to F_NONE.
    /// </summary>
    static int FLAG = F_NONE;
	// Use this for initialization
	void Start () {
        
	}
    private const String KEY_TAG = "<a";
    private const String KEY_TAG_ID = "event:fight";
    private const String KEY_TAG_ID_END = "\">";
    private void adapterLcd()
    {
        int width = Screen.width;
        int height = Screen.height;
        // Scaling is relative to an 800x480 layout and is applied only when either side is larger.
        // A 1280x720 screen gives a scale of 1.6 by 1.5, while 800x480 or smaller leaves the scale
        // as it is.
        if (Screen.width > 800 || Screen.height > 480)
        {
            float scalex = (width / 800f);
            float scaley = (height / 480f);
            this.gameObject.transform.localScale = new Vector3(scalex, scaley, 1);
        }
    }

	// Update is called once per frame
	void Update () {
        if (FLAG == F_GETREPORT_OK)
        {
            FLAG = F_NONE;
            if (null != panelProgressbar )
            {
                if (panelProgressbar.activeSelf)
                {
                    panelProgressbar.SetActive(false);
                }
            }
            CtrlLoading.stateToLoading = 5;
            StartCoroutine(loadLoading());
        }else if (FLAG == F_GETREPORT_FAIL)
        {
            FLAG = F_NONE;
            if (null != uiCommonTipPanel)
            {
                UICommonTip  commTipCtrl = uiCommonTipPanel.GetComponent<UICommonTip>();
                commTipCtrl.setTipUIVisble(string.Empty, string.Empty + reason, null);
            }
        }
	}
    public void setGone()
    {
    }

    public void setReportVisble()
    {
        if (null != itemContainer && null != itemPrefabs)
        {
            adapterLcd();
            PKReportList list = PKReportList.getInstance();
            if (list != null && list.m != null && list.m.msg != null)
            {
                if (null != labelTitle)
                {
                    labelTitle.text = list.m.title;
                }
                
                // Row i is placed at y = 30 - 40*i, so rows 0, 1 and 2 sit at 30, -10 and -50.
                int height = 30;
                int pitch = 40;

                String[] msgs = list.m.msg;

                if (msgs.Length > 0)
                {
                    // Existing children are reused by index and the prefab is only instantiated
                    // for the extra ones. When there are fewer messages than children, the
                    // leftover children are hidden.
                    int childCount = itemContainer.transform.childCount;

                    for (int i = 0; i < msgs.Length; i++)
                    {
                        String data = msgs[i];
                        GameObject itemTemp = null;
                        if (i < childCount)
                        {
                            itemTemp = itemContainer.transform.GetChild(i).gameObject;
                        }
                        else
                        {
                            itemTemp = Instantiate(itemPrefabs) as GameObject;
                            itemTemp.transform.parent = itemContainer.transform;
                            itemTemp.name = "battleReportItem" + i;
                        }
                        if (null != itemTemp)
                        {
                            itemTemp.SetActive(true);
                            itemTemp.transform.localPosition = new Vector3(0, height - i * pitch, 0);
                            itemTemp.transform.localScale = new Vector3(1, 1, 1);
                            updateItem(itemTemp, data);
                        }
                    }
                }
                // When msgs is empty, this loop hides every existing row.
                for (int i = msgs.Length; i < itemContainer.transform.childCount; i++)
                {
                    itemContainer.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }

    private void updateItem(GameObject item, String itemstring)
    {

        UILabel[] labels = item.GetComponentsInChildren<UILabel>();

        foreach (UILabel lb in labels)
        {
            
            if (lb.name  == "LabelItem")
            {
                string info = getNameLevel(itemstring);
                if(null ==lb)
                {
                    Debug.LogWarning(" label NULL");
                }

                // For a message such as abc<a ..., the item label shows abc; the report label
                // always gets the same fixed caption.
                lb.text = string.Empty + getNameLevel(itemstring);
            }
            else if (lb.name == "LabelReport") {
                lb.text = "确定";
            }
        }
        
    }

    private String getNameLevel(String data)
    {
        if (data == null || data.Length <= 0)
        {
            return null;
        }
        int indexS = data.IndexOf(KEY_TAG);

        return string.Empty + data.Substring(0, indexS);
    }

    private String getReportID(String data)
    {
        if (data == null || data.Length <= 0)
        {
            return null;
        }
        int indexS = data.IndexOf(KEY_TAG_ID);
        int indexE = data.IndexOf(KEY_TAG_ID_END);
        // The id starts one character past the end of "event:fight" and runs up to the first
        // quote-and-bracket. For abc<a href="event:fight:77">x, indexS is 12, endI is 24 and
        // indexE is 26, so the id is "77".
        int endI = indexS + KEY_TAG_ID.Length + 1;
        if (indexS < 0 || indexE < 0 || endI < 0)
        {
            return null;
        }

        return string.Empty + data.Substring(endI, indexE - endI);
    }

    void OnClick()
    {
        Debug.Log(" 战报: " + gameObject.name + "   parent:"+ gameObject.transform.parent.name);
        String parentName = gameObject.transform.parent.name;
        // The row index is the run of digits at the end of the parent's name.
        int digitStart = parentName.Length;
        while (digitStart > 0 && char.IsDigit(parentName[digitStart - 1])) digitStart--;
        String indexStr = parentName.Substring(digitStart);
        // Rows created by setReportVisble are named battleReportItem plus their index, so a parent
        // named battleReportItem4 maps to message 4.
        int index = int.Parse(indexStr);
        if (index < 0)
        {
            return;
        }

        if (gameObject.name == "btnReport")
        {
            // The row index is used directly as an index into the current PKReportList messages,
            // so it must match the order setReportVisble used.
            String data = PKReportList.getInstance().m.msg[index];

            
            String id = getReportID(data);
            if (id != null && id.Length > 0)
            {
                if (null != panelProgressbar)
                {
                    if (!panelProgressbar.activeSelf)
                    {
                        panelProgressbar.SetActive(true);
                    }
                }
                // The handler is attached before the request is sent and removes itself when it is
                // called, so it does not stay on the parser after the reply.
                DParserZhenZhang.getInstance().handler += getreportCallBack;

                CMDZhenZhanMap.cmdGetReportById(id);
            }
        }
        else if (gameObject.name == "btnGotoEmail")
        {
        }
    }
    private void getreportCallBack(int h, int r, object obj)
    {
        DParserZhenZhang.getInstance().handler -= getreportCallBack;
        Debug.Log("战报回调  "+r);
        if (r == 0)
        {
            //打开战报ui
            FLAG = F_GETREPORT_OK;
        }
        else
        {
            FLAG = F_GETREPORT_FAIL;
            // On failure, the reply object is cast to a string and kept for Update to show.
            reason = (String)obj;
        }
    }
    AsyncOperation asynOper = null;
    IEnumerator loadZZpkScene()
    {
        asynOper = Application.LoadLevelAsync("s_zzpk");
        yield return asynOper;
    }

    IEnumerator loadLoading()
    {
        asynOper = Application.LoadLevelAsync("s_loading");
        yield return asynOper;
    } 
}
