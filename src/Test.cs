/*
 * Test click handler for NGUI buttons: when OnClick arrives, the GameObject's name picks which
 * main-city command to send. One script therefore serves many buttons that differ only by name.
 * Names are matched exactly, and a name with no case does nothing. Private helpers build a list
 * view or add a sprite from an atlas.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class Test : MonoBehaviour
{
    private static Dictionary<string, int> df;
	void Start()
	{
		
	}

	void Update()
	{
	}

	/// <summary>
	/// Runs the name dispatch on every click, including after the ToastBtn branch, which only looks
	/// up the toast label.
	/// </summary>
	void OnClick()
	{
        if (gameObject.name == "ToastBtn")
        {
            GameObject toastlable = GameObject.FindGameObjectWithTag("labeltoast");
            ToastLabel lable = toastlable.GetComponent<ToastLabel>();

        }
        // --- test maincity
        testMainCityClick();
	}

    void testMainCityClick()
    {
        // Case names must match GameObject names in the scene exactly, so renaming a button in the
        // editor disconnects it with no error.
        switch (gameObject.name)
        {
            case "Button1": CMDGeneral.cmdTrainInit();
                break;
            case "Button2": CMDGeneral.cmdZhaoMuInit();
                break;
            case "Button3": CMDGeneral.cmdZhengBingInit();
                break;
            case "Button4": CMDGeneral.cmdInitGeneralEquipment(String.Empty);
                break;
            case "Button5": CMDGeneral.cmdZhengFaInit();
                break;
            case "Button6": CMDGeneral.cmdKeJiInit();
                break;
            case "Button7": CMDGeneral.cmdPaiYangInit();
                break;

            case "Button10": CMDGood.cmdStorgeInit(0, 8);
                break;
            case "Button20": CMDGood.cmdShopInit(1, 1, 0, 8);
                break;
            case "Button30": CMDGood.cmdReforceInit(0, 0, 8);
                break;
            case "Button40": CMDGood.cmdWeiPaiInit();
                break;

            case "ButtonTask0": CMDTask.cmdMainTaskInit();
                break;
            case "ButtonTask1": CMDTask.cmdDailyTaskInit();
                break;
			
			// The four mail buttons differ only in the first argument, 0 to 3; the other two
			// arguments stay fixed at 1 and 12.
			case "Buttonmail0": CMDMail.cmdMailInit(0, 1, 12);
                break;
            case "Buttonmail1": CMDMail.cmdMailInit(1, 1, 12);
                break;
            case "Buttonmail2": CMDMail.cmdMailInit(2, 1, 12);
                break;
            case "Buttonmail3": CMDMail.cmdMailInit(3, 1, 12);
                break;

            case "ButtonRank1": CMDRankList.cmdWeiWangInit();
                break;
            case "ButtonRank2": CMDRankList.cmdLegionInit();
                break;
            case "ButtonRank3": CMDRankList.cmdLevelInit();
                break;
            case "ButtonLegion0": CMDLegion.cmdAddLegionInit(1);
                break;
            case "ButtonLegion1": CMDLegion.cmdLegionInfoInit();
                break;
            case "ButtonLegion2": CMDLegion.cmdLegionMemberInit(0);
                break;
            case "ButtonLegion3": CMDLegion.cmdLegionKeJiInit();
                break;
            case "ButtonLegion4": CMDLegion.cmdLegionApplyforInit();
                break;
            default: break;
        }
    }

    private void testListView()
    {
        GameObject listview = GameObject.Find("ListView");
        TestListView lview = listview.GetComponent<TestListView>();
        lview.initListView();
    }

    /// <summary>
    /// Loads an NGUI atlas from a Resources path and adds a sprite named zzname1 under this
    /// GameObject; MakePixelPerfect then sizes it to the sprite's source pixels.
    /// </summary>
    private void loadAtlas()
    {
        UIAtlas atlas = Resources.Load("zhenzhan/zhenzhan_Atlas", typeof(UIAtlas)) as UIAtlas;
        UISprite sp = NGUITools.AddSprite(this.gameObject, atlas, "zzname1");
        sp.MakePixelPerfect();
    }
}
