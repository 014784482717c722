/*
 * Backs a panel that shows one building and lets the player upgrade it. initLabel fills named
 * labels for a building, works out whether it can be upgraded and shows or hides the upgrade
 * button. initTianFu paints the icon grid in the IconsTianFu container and moves a marker onto the
 * chosen icon. An upgrade takes two requests: btnUpdate sends the upgrade, and its reply callback
 * chains a 12200 request. Both callbacks only write the static rfalg and reason, and Update polls
 * those fields each frame to redraw, play effects or show tips.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CtrlTianFu : MonoBehaviour
{
    /// <summary>
    /// Set once the first reply succeeds. Update does not act on it and waits for the follow-up
    /// reply instead.
    /// </summary>
    private const int F_UPDATE_OK = 12100;

    private const int F_UPDATE_BUILDING_INFO_OK = 12200;

    private GameObject container;

    private int currentBuildingID;

    private UISprite mClicked;

    /// <summary>
    /// Hand-off between the reply callbacks and Update: -1 is idle, 12100 means the first reply is
    /// ok, 12200 means the refresh is ready, and 1 means failure with the message in reason.
    /// </summary>
    private static int rfalg = -1;

    private static string reason = string.Empty;

    private static Dictionary<string, int> jb;

    private void Start()
    {
        this.adapterLcd();
        this.initLabel(1);
        this.container = GameObject.Find("IconsTianFu");
        this.initTianFu();
    }

    private void adapterLcd()
    {
        float num = (float)Screen.width / 800f;
        float num2 = (float)Screen.width / (float)Screen.height;
        // The aspect ratio is rounded to two decimals so it can be compared with the literals. For
        // example, 960×640 gives 1.50, and only that case narrows the panel to 0.92 of its width.
        num2 = float.Parse(num2.ToString("0.00"));
        if (num2 == 1.6f)
        {
        }
        else if (num2 == 1.5f)
        {
            base.transform.localScale = new Vector3(0.92f, 1f, 1f);
        }
        else
        {
            if (num2 == 1.33f)
            {
            }
        }
    }

    private int isBuildingUpdateable(Building build)
    {
        // Result codes: 0 means the building can be upgraded, -1 means the build CD is
        // unavailable, and -2, -3 and -4 each mean a limit is hit. getNotUpdateReasonIntro turns
        // these codes into tips.
        int num = -1;
        if (PlayerCitys.getInstance() != null && PlayerCitys.getInstance().m != null && PlayerCitys.getInstance().isBuildCDUseAble())
        {
            num = 0;
        }
        // The limit checks run after the CD check and overwrite its result. So a building that
        // hits a limit reports that limit even when the CD is unavailable.
        PlayerGameData instance = PlayerGameData.getInstance();
        if (build != null && instance != null && instance.m != null && instance.m.player != null)
        {
            // Building 1 is capped by the player's area level and every other building by the
            // player level. For example, a building at level 10 with the player at level 10 yields
            // -3.
            if (build.buildid == 1)
            {
                if (build.buildlevel >= instance.m.player.arealevel)
                {
                    num = -2;
                }
            }
            else if (build.buildlevel >= instance.getPlayerLevel())
            {
                num = -3;
            }
            else
            {
                // Copper is checked only when the level allows the upgrade. Needing exactly as
                // much copper as the player owns also yields -4.
                if (build.nextcopper >= instance.getCopper())
                {
                    num = -4;
                }
            }
        }
        UnityEngine.Debug.Log("ret=" + num);
        return num;
    }

    private string getNotUpdateReasonIntro(int retfalg)
    {
        UnityEngine.Debug.Log("getNotUpdateReasonIntro   retfalg=" + retfalg);
        switch (retfalg)
        {
            case -1:
                return "[ffffff]小提示:[-]升级CD不可用";
            case -2:
                return "[ffffff]小提示:[-]等级不能大于所在地区最高等级";
            case -3:
                return "[ffffff]小提示:[-]等级不能高于天赋-王的宝座等级";
            case -4:
                return "[ffffff]小提示:[-]银币不够";
            default:
                // Code 0 falls through to here, so a building that can be upgraded shows a blank
                // tip.
                return " ";
        }
    }

    private void Update()
    {
        // After both replies succeed, the building last shown is redrawn, the main info is
        // refreshed and an effect and a sound play. Resetting the flag first makes this happen
        // once per upgrade.
        if (CtrlTianFu.rfalg == CtrlTianFu.F_UPDATE_BUILDING_INFO_OK)
        {
            CtrlTianFu.rfalg = -1;
            this.initLabel(this.currentBuildingID);
            this.initTianFu();
            MainCityControl.updatePlayBaseInfo();
            ClickMainBtn.mMainCityControl.setSimpleAnim(GameSetting.PATH_ATALS_1);
            AudioPlayer.getInstance().play(base.gameObject, "zzpk_raw/s_update");
        }
        if (CtrlTianFu.rfalg == 1)
        {
            CtrlTianFu.rfalg = -1;
            // A failure with an empty or null reason is cleared without showing a tip.
            if (CtrlTianFu.reason != null && CtrlTianFu.reason.Length > 0)
            {
                MainCityControl.showTips(CtrlTianFu.reason + " ");
            }
        }
    }

    public static void updateBuilding(int buildingid)
    {
        // The callback is added before the request is sent, and it removes itself on the first
        // reply it receives.
        DParserBuilding.getInstance().handler += new DParserBuilding.DParserHandler(CtrlTianFu.updateBuildingCallBack);
        CMDMainCity.cmdUpdateBuild(buildingid);
    }

    public static void updateBuildingCallBack(int h, int r, object obj)
    {
        UnityEngine.Debug.Log("     updateBuildingCallBack        buildid:" + CSBuildingMenu.buildingClickedId);
        DParserBuilding.getInstance().handler -= new DParserBuilding.DParserHandler(CtrlTianFu.updateBuildingCallBack);
        // r 0 means the upgrade was accepted, and the 12200 request is chained before the panel is
        // touched. Any other r casts obj to string and stores it as the reason.
        if (r == 0)
        {
            CtrlTianFu.rfalg = CtrlTianFu.F_UPDATE_OK;
            DParserBuilding.getInstance().handler += new DParserBuilding.DParserHandler(CtrlTianFu.update12200CallBack);
            CMDMainCity.cmdUpdate12200();
        }
        else
        {
            r = 1;
            CtrlTianFu.rfalg = 1;
            CtrlTianFu.reason = (string)obj;
        }
    }

    public static void update12200CallBack(int h, int r, object obj)
    {
        UnityEngine.Debug.Log("     update12200CallBack        buildid:" + CSBuildingMenu.buildingClickedId);
        DParserBuilding.getInstance().handler -= new DParserBuilding.DParserHandler(CtrlTianFu.update12200CallBack);
        // The flag is set to ready first and overwritten only when r is 1, so every other r counts
        // as success here.
        CtrlTianFu.rfalg = CtrlTianFu.F_UPDATE_BUILDING_INFO_OK;
        if (r == 1)
        {
            CtrlTianFu.rfalg = 1;
            CtrlTianFu.reason = (string)obj;
        }
    }

    public void initLabel(int buildid)
    {
        UnityEngine.Debug.Log("initLabel->" + buildid);
        if (PlayerCitys.getInstance() == null)
        {
            return;
        }
        Building bulidingByID = PlayerCitys.getInstance().getBulidingByID(buildid);
        // The id is stored even when no building is found. btnUpdate and the icon marker both use
        // it.
        this.currentBuildingID = buildid;
        // Labels are matched by object name, and labels with other names are left as they are.
        UILabel[] componentsInChildren = base.gameObject.GetComponentsInChildren<UILabel>();
        int retfalg = this.isBuildingUpdateable(bulidingByID);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            UILabel uILabel = componentsInChildren[i];
            if (componentsInChildren != null)
            {
                switch (uILabel.name)
                {
                    case "LabelBtn":
                        uILabel.text = "升级";
                        break;

                    case "Label_DengJi":
                        if (bulidingByID != null)
                        {
                            uILabel.text = bulidingByID.getBuildingInfo();
                        }
                        else
                        {
                            uILabel.text = string.Empty;
                        }
                        break;

                    case "Label_ShuoMing":
                        if (bulidingByID != null)
                        {
                            uILabel.text = bulidingByID.intro;
                        }
                        else
                        {
                            uILabel.text = string.Empty;
                        }
                        break;

                    case "Label_Tips":
                        {
                            uILabel.text = this.getNotUpdateReasonIntro(retfalg);
                            break;
                        }
                }
            }
            uILabel = null;
        }
        componentsInChildren = null;
        if (bulidingByID != null)
        {
            UIButton[] componentsInChildren2 = base.gameObject.GetComponentsInChildren<UIButton>();
            UIButton[] array = componentsInChildren2;
            for (int j = 0; j < array.Length; j++)
            {
                UIButton uIButton = array[j];
                if (uIButton.name == "ButtonUpdate")
                {
                    Vector3 localPosition = uIButton.transform.localPosition;
                    // The button is hidden by moving it to z 999999 and is back at z 0 only when
                    // retfalg is 0. When the building is null, the button keeps its last position.
                    if (retfalg == 0)
                    {
                        uIButton.transform.localPosition = new Vector3(localPosition.x, localPosition.y, 0f);
                    }
                    else
                    {
                        uIButton.transform.localPosition = new Vector3(localPosition.x, localPosition.y, 999999f);
                    }
                    break;
                }
            }
            array = null;
        }
        // During Start, container is still unset at this point, so this call returns without
        // drawing. Start's own initTianFu call then paints the icons.
        this.initTianFu();
    }

    public void initTianFu()
    {
        if (PlayerCitys.getInstance() == null)
        {
            return;
        }
        if (null != this.container)
        {
            string str = "b";
            UISprite[] componentsInChildren = this.container.GetComponentsInChildren<UISprite>();
            UISprite[] array = componentsInChildren;
            for (int i = 0; i < array.Length; i++)
            {
                UISprite uISprite = array[i];
                // The sprite with a name longer than eight characters is taken as the marker.
                // Every other sprite name must be a six-character prefix plus a building id, or
                // int.Parse throws out of this method.
                if (uISprite.name.Length > 8)
                {
                    this.mClicked = uISprite;
                }
                else
                {
                    string s = uISprite.name.Substring(6);
                    int num = int.Parse(s);
                    Building bulidingByID = PlayerCitys.getInstance().getBulidingByID(num);
                    if (bulidingByID != null)
                    {
                        // A building that exists shows sprite b<id>, for example b7, and a missing
                        // building shows b0.
                        uISprite.spriteName = str + num;
                    }
                    else
                    {
                        uISprite.spriteName = str + 0;
                    }
                    if (this.currentBuildingID == num)
                    {
                        // The marker moves only if it was met earlier in this walk or kept from a
                        // previous call, because mClicked is set as children are visited.
                        if (this.mClicked != null)
                        {
                            this.mClicked.transform.localPosition = uISprite.transform.localPosition;
                        }
                    }
                    s = null;
                    num = 0;
                }
            }
        }
    }

    private void btnUpdate()
    {
        UnityEngine.Debug.Log("btnUpdate:" + this.currentBuildingID);
        // An id of 0 or below sends no request.
        if (this.currentBuildingID > 0)
        {
            CtrlTianFu.updateBuilding(this.currentBuildingID);
        }
    }

    public void close()
    {
        // gc clears the children's atlas, font, clip and texture references and destroys them
        // before UnloadUnusedAssets is called.
        this.gc();
        Resources.UnloadUnusedAssets();
        UnityEngine.Object.Destroy(base.gameObject);
    }

    private void OnDestroy()
    {
    }

    public void gc()
    {
        // Every child object that holds a sprite, a label or a texture is destroyed after its
        // references are cleared.
        UISprite[] componentsInChildren = base.gameObject.GetComponentsInChildren<UISprite>();
        UISprite[] array = componentsInChildren;
        for (int i = 0; i < array.Length; i++)
        {
            UISprite uISprite = array[i];
            uISprite.atlas = null;
            uISprite.spriteName = null;
            UnityEngine.Object.Destroy(uISprite.gameObject);
        }
        componentsInChildren = null;
        this.container = null;
        UILabel[] componentsInChildren2 = base.gameObject.GetComponentsInChildren<UILabel>();
        UILabel[] array2 = componentsInChildren2;
        for (int j = 0; j < array2.Length; j++)
        {
            UILabel uILabel = array2[j];
            uILabel.font = null;
            UnityEngine.Object.Destroy(uILabel.gameObject);
        }
        componentsInChildren2 = null;
        AudioSource component = base.GetComponent<AudioSource>();
        if (null != component)
        {
            component.clip = null;
        }
        component = null;
        UITexture[] componentsInChildren3 = base.GetComponentsInChildren<UITexture>();
        UITexture[] array3 = componentsInChildren3;
        for (int k = 0; k < array3.Length; k++)
        {
            UITexture uITexture = array3[k];
            if (null != uITexture)
            {
                uITexture.mainTexture = null;
                uITexture.material = null;
                uITexture.shader = null;
                UnityEngine.Object.Destroy(uITexture.gameObject);
            }
            uITexture = null;
        }
        componentsInChildren3 = null;
    }
}
