/*
 * Follow-up screen after exiting: it sizes itself like the exit dialog and fills its text label
 * with a promotional message. Either button ends the game through ExitGame, and the OK button
 * first opens the link page.
 */
using UnityEngine;

public class SELMELINGameMoreCtrl : MonoBehaviour
{


    void Start()
    {
        //以800*480分辨率为标标准，将ui元素适配到各种机器上
        adapterLcd();
        initLabel();
        transform.localPosition = new Vector3(0, 0, -100);

        //设置按钮响应
        BoxCollider[] bclds = GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider bclder in bclds)
        {
            // Only these two button colliders are pulled to z -320; other colliders in the
            // hierarchy keep their centres.
            if (bclder.name == "okBtn" || bclder.name == "exitBtn")
            {
                Vector3 vector3 = bclder.center;
                bclder.center = new Vector3(vector3.x, vector3.y, -320);//为了使按钮可点击 ，由100 到 320

            }

        }
        bclds = null;
     

     
    }

    /// <summary>
    /// 让ui元素适配到各种机器上
    /// </summary>
    private void adapterLcd()
    {
        int w = Screen.width;
        int h = Screen.height;
        //以800*480分辨率为标准，获取当前机器的屏幕宽度与标准宽度的比值
        float ret = Screen.width / 800f;
        float ratio = Screen.width / (float)Screen.height; //当前机器分辨率
        ratio = float.Parse(ratio.ToString("0.00"));
        if (ratio == 1.6f)//16:10 这一系列的比值都为1.6      
        {
        }
        else if (ratio == 1.5f
                       || ratio == 1.33f
                       || ratio > 1.7f)
        {
        }

        if (GameSetting.state == -1)
        {

            float scaleRatio = Screen.height / 480f;
            // Scales up only in state -1 and only when the screen is taller than 480 pixels, so a
            // 600-pixel-high screen gives 1.25.
            if (scaleRatio > 1f)
            {
                transform.localScale = new Vector3(scaleRatio, scaleRatio, 1f);

            }
        }





    }


    private void initLabel()
    {
        UILabel[] labels = this.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
            if (label.name == "neirong")
            {
                label.text = "更多精彩Android(安卓)/Ophone游戏\n尽在中国移动游戏频道\ng.10086.cn";
                break;
            }
        }
        labels = null;
    }


    private void exitGameLinkOk()
    {
        // Uses the platform implementation's browser call when one is set; otherwise it falls back
        // to Application.OpenURL and logs the fallback as an error.
        if (GZPayControl.impl != null)
        {
            GZPayControl.impl.ShowIexplore("http://g.10086.cn/a/");
        }
        else
        {
            GZPayControl.tips = "game more  ,can not open IE , use Application.openurl instead";
            Application.OpenURL("http://g.10086.cn/a/");

            Debug.LogError(GZPayControl.tips);

        }

        // The game exits whether or not the page opened.
        ExitGame.getInstance().exitGame();


    }

    private void exitGameLinkNo()
    {
        ExitGame.getInstance().exitGame();
    }
}
