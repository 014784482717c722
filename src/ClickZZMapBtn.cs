/*
 * Handles clicks on the campaign world-map buttons. A click enlarges the button by 20% and, 0.2
 * seconds later, restores its size and either returns to the main city or asks the server to enter
 * the power whose number ends the button name. The server reply arrives in a static callback that
 * only sets static fields. Update, run by every button instance, consumes those fields to show an
 * error or start the loading scene, and tears down the map UI once that load completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ClickZZMapBtn: MonoBehaviour {
	private Vector3 orginLocalScale;
	
	// Use this for initialization
	void Start () {
	}

    private static int r = -1;

    private static String reason;

    private static bool isLoaded = false;

	void Update(){

        // r and reason are static and shared by every button, so the first instance to run Update
        // handles the failure and resets r to -1 for the rest.
        if (r == 1)
        {
            r = -1;
            // A failure with a null or empty reason shows no tip, but the progress bar closes
            // either way.
            if (reason != null && reason.Length > 0)
            {
                GameObject panel = GameObject.Find("Panel");
                ZhenZhanControl zhenzhanM = panel.GetComponentInChildren<ZhenZhanControl>();
                zhenzhanM.setTips(reason);

                panel = null;
                zhenzhanM = null;
            }
            closeProgressBar();
        }
        if (isLoaded)
        {
            GameSetting.oldstate = GameSetting.state;
            isLoaded = false;
            CSUIZZMapControl.fromFlag = 3;
            CtrlZZBattleScene.fromFlag = 3;
            CtrlLoading.stateToLoading = 2;
            StartCoroutine(loadLoding());
        }
        // Only the instance whose own coroutine started a load has a non-null asynOper here.
        if (asynOper != null && asynOper.isDone)
        {
            destroyUI();
        }
	}
    private static void destroyUI()
    {
        GameObject mapObj = GameObject.FindGameObjectWithTag("zzBigMap");
        if (null != mapObj)
        {
            ZhenZhanControl mapctrl = mapObj.GetComponent<ZhenZhanControl>();
            if (null != mapctrl) {
                // gcother runs before gc and nulls cityObjs, so gc skips its per-city pass and
                // only its sweeps over all child components do work. The map object is destroyed
                // only when it carries a ZhenZhanControl.
                mapctrl.gcother();
                mapctrl.gc();
                GameObject.DestroyImmediate(mapObj);
            }
            mapctrl = null;
        }     
        mapObj = null;
        Resources.UnloadUnusedAssets();
    }
    AsyncOperation asynOper = null;
	void OnClick(){
        Debug.Log("    ========================征战全地图UI:" + gameObject.name);


        orginLocalScale = this.gameObject.transform.localScale;
        this.gameObject.transform.localScale = new Vector3(orginLocalScale.x * 1.2f, orginLocalScale.y * 1.2f, 1);
		 Invoke("ClickRelease",0.2f);
	}
	
	void ClickRelease(){
        this.gameObject.transform.localScale = orginLocalScale;
        doButtonClick();
	}

	private void doButtonClick(){
		Debug.Log(" 征战点击了： "+gameObject.name);
		if(gameObject.name == "btnGotoMain"){
            CtrlLoading.stateToLoading = 1;
            StartCoroutine(loadLoding());
		}else{
			// City buttons are named zzcity followed by the power number, so zzcity7 enters power
			// 7; a non-numeric suffix makes int.Parse throw.
			string cityId = gameObject.name.Substring("zzcity".Length);
			int powerid = int.Parse(cityId);
            loadZZBattleScene(powerid);
		}
		

	}

    public static void loadZZBattleScene(int powerid)
    {
        // Power ids outside 1 to 13 are ignored, with no progress bar shown and nothing sent.
        if (powerid >= 1 && powerid <= 13)
        {
            showProgressBar();
            // The callback is attached before the request goes out. The power id is stored in
            // static fields of three controllers, and static fields survive the scene change.
            DParserZhenZhang.getInstance().handler += powerInfoCallBack;
            CSUIZZMapControl.powerid = powerid;
            CtrlBattleScene11.powerid = powerid;
            CtrlZZBattleScene.powerid = powerid;
            CMDZhenZhanMap.cmdEnterPower(powerid);
        }
    }
    private static void showProgressBar()
    {
        GameObject mapObj = GameObject.FindGameObjectWithTag("zzBigMap");
        if (null != mapObj)
        {
            ZhenZhanControl mapctrl = mapObj.GetComponent<ZhenZhanControl>();
            if (null != mapctrl && null != mapctrl.panelProgressbar)
            {
                mapctrl.panelProgressbar.SetActive(true);
            }
            mapctrl = null;
        }
        mapObj = null;
    }

    private static void closeProgressBar()
    {
        GameObject mapObj = GameObject.FindGameObjectWithTag("zzBigMap");
        if (null != mapObj)
        {
            ZhenZhanControl mapctrl = mapObj.GetComponent<ZhenZhanControl>();
            if (null != mapctrl && null != mapctrl.panelProgressbar)
            {
                mapctrl.panelProgressbar.SetActive(false);
            }
            mapctrl = null;
        }
        mapObj = null;
    }

    private static void powerInfoCallBack(int h, int r, object obj)
    {
        DParserZhenZhang.getInstance().handler -= powerInfoCallBack;
        Debug.Log("33100 CALLBACK回调 " + obj);
        if (r == 0)
        {
            isLoaded = true;
        }
        else
        {
            // The class name is needed here because the parameter r hides the static field r.
            ClickZZMapBtn.r = 1;
            ClickZZMapBtn.reason = (String)obj;
        }
    }
	
    IEnumerator loadLoding()
    {
        asynOper = Application.LoadLevelAsync("s_loading");
        yield return asynOper;
    }
	IEnumerator loadMainScene(){
        asynOper = Application.LoadLevelAsync("s_maincity");
		yield return asynOper;
	}

    IEnumerator loadZhenZhanDetailScene()
    {
        asynOper = Application.LoadLevelAsync("s_zhenzhan_detail_11");
        yield return asynOper;
    }
	
}
