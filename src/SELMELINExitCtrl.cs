/*
 * Shows an exit confirmation dialog: on start it scales itself, writes its question text, and
 * moves the yes and no colliders forward. Confirming spawns a follow-up prefab under a camera,
 * then clears the payment lock and destroys the dialog. Declining unloads unused assets, clears
 * the lock and destroys the dialog.
 */
using UnityEngine;

public class SELMELINExitCtrl : MonoBehaviour
{
    private GameObject subui = null;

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
            if (bclder.name == "noBtn" || bclder.name == "yesBtn")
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
        // Rounds the aspect ratio to two decimals through text, so a value like 1.3333 compares
        // equal to 1.33.
        ratio = float.Parse(ratio.ToString("0.00"));
        if (ratio == 1.6f)//16:10 这一系列的比值都为1.6      
        {
        }
        else if (ratio == 1.5f
                 || ratio == 1.33f
                 || ratio > 1.7f)
        {
        }

        // The dialog is scaled only in state -1, by screen height over 480, and only upwards: a
        // 720-pixel-high screen gives 1.5, while a 320-pixel one leaves the scale at 1.
        if (GameSetting.state == -1)
        {

            float scaleRatio = Screen.height / 480f;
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
            if (label.name == "neirong")       //退出游戏界面退出游戏，
            {
                label.text = "是否退出游戏?";
                break;
            }
        }
        labels = null;

    }


    private void exitGameOk()
    {
        // doexit must run before gc, because gc drops the subui reference; the spawned prefab
        // stays in the scene after this dialog is destroyed.
        doexit();
        gc();

        Destroy(gameObject);
    }

    private void exitGameNo()
    {
        Resources.UnloadUnusedAssets();

        gc();
        Destroy(gameObject);
    }

    /// <summary>
    /// 执行计费时的垃圾回收
    /// </summary>
    private void gc()
    {
        // Both exit paths clear this flag before the dialog is destroyed.
        GZPayControl.isLocked = false;
        subui = null;
    }

    private void doexit()
    {
        GameObject more1 = Resources.Load("SELMELIN/Prefab/payExitGameMoreLink") as GameObject;

        subui = Instantiate(more1) as GameObject;



        subui.name = "gamemoreui";

        Camera[] cameras = Camera.allCameras;
        foreach (Camera camera in cameras)
        {
            // In state -1 the first camera in Camera.allCameras is taken whatever its name; if no
            // camera matches, the prefab stays unparented and is never positioned here.
            if (camera.gameObject.name == ShopClicked.parentName || GameSetting.state == -1)
            {

                subui.transform.parent = camera.transform;
                subui.SetActive(true);
                subui.transform.localPosition = Vector3.zero;
                subui.transform.localScale = Vector3.one;




                break;
            }
        }
        cameras = null;
        more1 = null;

    }



}
