/*
 * Shows a daily-login reward popup whose texts and progress bar come from the static mDay, which
 * is set before the object starts. Start finds the slider, the sprite named "animSprite" and the
 * two content labels, then calls setData. The OK handler subscribes cmdCallBack to DParserBuilding
 * and sends the reward request. The callback only records the result in the static rflag and
 * reason, and Update acts on them in a later frame: it shows a tip and, on success, refreshes
 * player info and destroys the popup. OnDestroy strips the sprites and labels and zeroes mDay and
 * the shared DailyReward model.
 */
using UnityEngine;
using System.Collections.Generic;		//using 命名空间

public class CtrlHDLoginDaily : MonoBehaviour
{
    /// <summary>
    /// Response code for a successful claim. cmdCallBack compares it with h, and Update compares it
    /// with rflag.
    /// </summary>
    private const int F_GET_OK = 71102;
    private static string reason = string.Empty;

    UISprite Huo;
    UISlider Bar;

    UILabel label1;
    UILabel label2;

    /// <summary>
    /// Streak day, read by Start, with cases for 1 to 5; any other value leaves label1 empty and
    /// the slider untouched. gc resets it to 0.
    /// </summary>
    public static int mDay;
    public static bool isTodayAwardbool;

    void Start()
    {
        Bar = gameObject.GetComponentInChildren<UISlider>();
        UISprite[] mksprites = gameObject.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < mksprites.Length; i++)
        {
            if (mksprites[i].gameObject.name == "animSprite")
            {
                Huo = mksprites[i];
                break;
            }
        }

        // Labels must be found before setData, which writes label1 and label2; setData repeats the
        // lookup if either is still null.
        updateLabels();
        setData(mDay);
    }

    private void updateLabels()
    {
        UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel tmp in labels)
        {
            // Children are matched by GameObject name. The two button captions are filled in here,
            // and labels with any other name are ignored.
            switch (tmp.gameObject.name)
            {
                case "LabelBtnCancel":
                    tmp.text = "取消";
                    break;
                case "LabelBtnOK":
                    tmp.text = "确定";
                    break;
                case "Label1":
                    label1 = tmp;
                    break;
                case "Label2":
                    label2 = tmp;
                    break;
            }
        }
        labels = null;
    }


    public void setData(int day)
    {
        if (null == label1 || null == label2)
        {
            updateLabels();
        }

        updateContent(day);
        updateSlider(day);
    }

    private void updateContent(int day)
    {
        string c1 = string.Empty;
        string c2 = "连续五天,您可以获得最高价值400RMB的军令20个哦";
        // Days outside 1 to 5 keep c1 empty, so label1 is cleared while label2 still shows the
        // fixed five-day text.
        switch (day)
        {
            case 1:
                c1 = string.Format("您已连续登陆{0}天,获得[ff0000]等级X {1}银币,{2}军令[-]的奖励", 1, 100, 5);
                break;
            case 2:
                c1 = string.Format("您已连续登陆{0}天,获得[ff0000]等级X {1}军功,{2}军令[-]的奖励", day, 100, 10);
                break;
            case 3:
                c1 = string.Format("您已连续登陆{0}天,获得[ff0000]等级X {1}军功[-]的奖励", day, 100);
                break;
            case 4:
                c1 = string.Format("您已连续登陆{0}天,获得[ff0000]等级X {1}军功[-]的奖励", day, 300);
                break;
            case 5:
                c1 = string.Format("您已连续登陆5天,获得价值[ff0000]400RMB的军令20个[-]", 1, 0, 20);
                break;
            default:
                break;
        }

        label1.text = c1;
        label2.text = c2;
    }

    private void updateSlider(int day)
    {
        if (null == Bar) { return; }
        // Huo moves in world x in steps of 0.45 from -0.9 on day 1 to 0.9 on day 5, alongside the
        // slider value; for example, day 3 gives 0.5 and x = 0.
        switch (day)
        {
            case 1:
                Bar.sliderValue = 0.05f;

                Huo.transform.position = new Vector3(-0.9f, 0, 0);
                break;
            case 2:
                Bar.sliderValue = 0.3f;

                Huo.transform.position = new Vector3(-0.45f, 0, 0);
                break;
            case 3:
                Bar.sliderValue = 0.5f;

                Huo.transform.position = new Vector3(0, 0, 0);
                break;
            case 4:
                Bar.sliderValue = 0.75f;

                Huo.transform.position = new Vector3(0.45f, 0, 0);
                break;
            case 5:
                Bar.sliderValue = 1f;

                Huo.transform.position = new Vector3(0.9f, 0, 0);
                break;
            default:
                break;
        }
    }


    /**
     * 领取
     */
    private void btnClickOK()
    {
        Debug.Log("   btnClickOK");
        // cmdCallBack removes this subscription when its reply arrives.
        DParserBuilding.getInstance().handler += new DParserBuilding.DParserHandler(cmdCallBack);
        CMDMainCity.cmdDailyRewardRequest();
    }

    /**
    * 取消
    */
    private void btnClickCancel()
    {
        Debug.Log("   btnClickCancel");
        Destroy(gameObject);
    }


    /**
     * 领取奖励结果
     */
	void Update ()
    {
        // Polls the flag that cmdCallBack writes and resets it to -1 first, so each result is
        // handled once.
        if (rflag == F_GET_OK)
        {
            rflag = -1;
            MainCityControl.showTips(reason);
            MainCityControl.updatePlayBaseInfo();
            reason = null;
            Destroy(gameObject);
        }
        if (rflag == 1)
        {
            rflag = -1;
            MainCityControl.showTips(reason);
            reason = null;
        }
	}

    /// <summary>
    /// Static and starting at 0, so Update does nothing until a callback writes 71102 or 1. Being
    /// static, it is shared by every instance of the popup.
    /// </summary>
    private static int rflag;
    private static Dictionary<string, int> dq;

    private void cmdCallBack(int h, int r, object obj)
    {
        Debug.Log("  11102 cmdCallBack  h:" + h);
        DParserBuilding.getInstance().handler -= new DParserBuilding.DParserHandler(cmdCallBack);

        if (h == F_GET_OK)
        {
            reason = (string)obj;
            rflag = F_GET_OK;
        }

        // Checked after the h test, so r == 1 overrides a success code. With h=71102 and r=1,
        // rflag ends at 1: the tip is shown, but the popup stays open and player info is not
        // refreshed.
        if (r == 1)
        {
            rflag = 1;
            reason = (string)obj;
        }

    }

    void OnDestroy()
    {
        gc();
        Resources.UnloadUnusedAssets();
    }

    private void gc()
    {
        // Resets the static mDay and the shared DailyReward model, so the next popup starts from
        // day 0 unless they are set again.
        mDay = 0;
        UISprite[] mksprites = gameObject.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < mksprites.Length; i++)
        {
            // Dropping atlases and fonts removes these references before the
            // Resources.UnloadUnusedAssets call in OnDestroy.
            mksprites[i].atlas = null;
            mksprites[i] = null;
        }
        mksprites = null;

        UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].text = null;
            labels[i].font = null;
            labels[i] = null;
        }
        labels = null;

        Huo = null;
        Bar = null;
        label1 = null;
        label2 = null;

        reason = null;

        if (DailyReward.getInstance() != null)
        {
            if (DailyReward.getInstance().m != null)
            {
                DailyReward.getInstance().m.day = 0;
                DailyReward.getInstance().m.isTodayAwardbool = false;
            }
        }
    }
}
