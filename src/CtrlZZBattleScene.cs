/*
 * Shows the armies of the chosen power as a four-column grid. Its flags and detail menu live in
 * static fields on ClickArmy, not in this class. Start fits the layout to the screen, requests
 * data when fromFlag is 0, and builds the grid from whatever ArmyInfoOfPower already holds. The
 * server callback sets ClickArmy.FLAG, and Update rebuilds the grid on F_INIT_DATA or loads
 * s_loading with state 1 on F_GOTO_MAIN, which btnClose sets. OnDestroy resets fromFlag and frees
 * the grid items and the detail menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class CtrlZZBattleScene : MonoBehaviour
{  	
    /// <summary>
    /// Prefix for item names. clearParaentOldItems destroys only descendants whose names start with
    /// it.
    /// </summary>
    private const string ITEM_TAG = "zzarmy";
    /// <summary>
    /// 0 makes Start request map data. OnDestroy and the F_GOTO_MAIN path both set it back to 0.
    /// </summary>
    public static int fromFlag = 0;
	//======征战专用参数
	public GameObject objArmyDetailUI;
    public GameObject objContainer;
    private AsyncOperation asynOper = null;    
    
    //===================征战专用数据=======    
	public static int powerid = 1;
	//=========================================
	
	 
	
	// Use this for initialization
    void Start()
    {
       Debug.LogWarning("CtrlZZBattleScene征战.Start     fromFlag="+ fromFlag);
        Resources.UnloadUnusedAssets();
        adapterLcd();
        GameSetting.state = 3;
        GameSound.setAudioPlay(GameSetting.state);
        if (null == ClickArmy.detailUIMenu)
        {
            ClickArmy.initWidgets();
        }
        //显示通用UI
        MainCityControl.updatePlayBaseInfo();
        if (fromFlag == 0)
        {
            initMapData(powerid);
        }
        triggerGuide();
        setListAdapter();

    }
    private void adapterLcd()
    {

        if (Screen.width == 1280 && Screen.height == 720)
        { 
			this.transform.localScale = new Vector3(1.08f, 1, 1);
            
        }
        // The ratio is rounded to two decimals through a string before comparing with literals.
        // For example, 960x640 gives "1.50", which matches 1.5, so the background shrinks to 0.9
        // in x and the close button moves.
        float h = (float)(Screen.width/(800f));
        float w = (float)Screen.width / (float)Screen.height;
        w = float.Parse(w.ToString("0.00"));
        if (w == 1.6f)
        {

        }
        else if (w == 1.5f)
        {
            GameObject backgroundGroup = GameObject.Find("backgroundGroup");
            backgroundGroup.transform.localScale = new Vector3(0.9f, 1f, 1f);
            backgroundGroup = null;
            GameObject close = GameObject.Find("closeBtn");
            close.transform.localPosition = new Vector3(327.7436f,215.2569f,0);
            close = null;
        }
        else if (w == 1.33f)//960-640--1.5  960-720--1.33  [3]  1000*480
        {
        }

        // Checked after the ratio branches. At 1136x640 the background is widened to 1.08 instead,
        // and the close button moves further right.
        if (Screen.width == 1136 && Screen.height == 640)
        {
            GameObject backgroundGroup = GameObject.Find("backgroundGroup");
            backgroundGroup.transform.localScale = new Vector3(1.08f, 1f, 1f);
            backgroundGroup = null;

            GameObject close = GameObject.Find("closeBtn");
            close.transform.localPosition = new Vector3(397.4289f, 215.2569f, 0);
            close = null;
        }
    }//end--

    private void testGuide()
    {
        PlayerGameData pb = PlayerGameData.getInstance();
        pb = new PlayerGameData();
        pb.m = new PlayerDataM();
        pb.m.player = new PlayerData();
        pb.m.player.generalpic = "lili";
        pb.m.player.guidestep = 0;
        PlayerGameData.setInstance(pb);
    }

    private void triggerGuide()
    {
        Debug.LogWarning("征战引导：" +GuideDat.tolog());
        PlayerGameData pp = PlayerGameData.getInstance();
        if (pp != null && pp.m != null && pp.m.player != null)
        {
            // Here the guide is attached only at player guide step 2.
            if (pp.getGuideStep() == 2)
            {
                gameObject.transform.parent.gameObject.AddComponent<CtrlGuideBattleScene>();
            }
        }

    }


    private void initMapData(int powerid)
    {
        // Subscribes before sending. The callback unsubscribes itself, so each request is answered
        // once.
        DParserZhenZhang.getInstance().handler += cmdCallBack;
        CMDZhenZhanMap.cmdEnterPower(powerid);
    }

    private void cmdCallBack(int h, int r, object obj)
    {
        DParserZhenZhang.getInstance().handler -= cmdCallBack;
        Debug.Log(h+"  zzmap cmdCallBack   " + r);
        if (r == 0)//请求成功
        {
            ClickArmy.FLAG = ClickArmy.F_INIT_DATA;
        }
        else//请求失败
        {
            ClickArmy.FLAG = ClickArmy.F_ATTACK_FAIL;
            ClickArmy.reason = (string)obj;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (ClickArmy.FLAG == ClickArmy.F_INIT_DATA)
        {
            // Cleared first, so the grid is rebuilt once for each signal.
            ClickArmy.FLAG = 0;
            setListAdapter();
        }
        if (ClickArmy.FLAG == ClickArmy.F_GOTO_MAIN)
        {
            ClickArmy.FLAG = 0;
            ClickArmy.showProgress();
            // The static menu reference is dropped before leaving, so the next visit creates a new
            // menu in Start.
            ClickArmy.detailUIMenu = null;
            fromFlag = 0;
            CtrlLoading.stateToLoading = 1;
            StartCoroutine(loadLoadingScene());
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            ExitGame.getInstance().showExitGameTips(MainCityControl.objCommonTips);
        }
    }//--update----
    #region 征战 筛选后景展示
    //
    //5+列展示
    public void setListAdapter()
    {
        float minPosX = -230f;
        float minPosY = 130f;

        float maxPosX = -75;
        float maxPosY = -75;
        // itemWidth is 155 and itemHeight is -205, so rows grow downward. Example: i = 5 gives
        // column 1, row 1, at (-75, -75).
        float itemWidth = maxPosX - minPosX;
        float itemHeight = maxPosY - minPosY;

        ArmyInfoOfPower bean = ArmyInfoOfPower.getInstance();
        if (bean == null || bean.m== null)
        {
            Debug.LogWarning("  CtrlZZBattleScene bean NULL ,return in class CtrlZZBattleScene.cs ");
            return;
        }
        // Old items are removed before new ones are made, so a rebuild does not stack duplicates.
        clearParaentOldItems();
        GameObject src = Resources.Load("zzitem/zzarmyItem") as GameObject;
        List<Army> _list = bean.m.army;
        if (_list != null)
        {
            Army army =null;
            int count = _list.Count;
            for (int i = 0; i < count; i++)
            {
                army = _list[i];
                if (army != null)
                {
                    GameObject obj = Instantiate(src) as GameObject;
                    obj.SetActive(true);
                    obj.transform.parent = objContainer.transform;
                    obj.name = ITEM_TAG + army.armyid;
                    // Slots come from the list position, so a null entry still leaves its cell
                    // empty.
                    int indexColoumn = i % 4;
                    int indexRow = i / 4;
                    obj.transform.localScale = new Vector3(240f, 240f, 240f);
                    obj.transform.localPosition = new Vector3(minPosX + indexColoumn * itemWidth, minPosY + indexRow * itemHeight, 0);
                    UISprite[] sps = obj.GetComponentsInChildren<UISprite>();
                    foreach (UISprite item in sps)
                    {
                        if (item.gameObject.name == "icon")
                        {
                            item.spriteName = army.pic; //设置军队图片
                            break; 
                        }
                    }
                    UILabel[] labs = obj.GetComponentsInChildren<UILabel>();
                    foreach (UILabel item in labs)
                    {
                        if (item.gameObject.name == "Label_Lv")
                        {
                            item.text = "Lv:" + army.armylevel;
                            if (army.complete == 1)
                            {
                                item.text = "Lv:" + army.armylevel + "[已通关]";
                            }
                        }else if (item.gameObject.name == "Label_Name")
                        {
                            item.text = army.armyname;
                        }
                        // For complete armies, every label on the item is greyed, not only the
                        // level label.
                        if (army.complete == 1)
                        {
                            item.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                        }
                    }
                    obj = null;
                }
            }
            
        }
        src = null;
    }//----

    //清除以前的子节点
    private void clearParaentOldItems()
    {
        if (null != objContainer &&  objContainer.transform.childCount > 0)
        {
            // GetComponentsInChildren also returns the container itself and nested objects, so the
            // name prefix decides what is destroyed.
            Transform[] tanss = objContainer.GetComponentsInChildren<Transform>();
            foreach (Transform tans in tanss)
            {
                if (tans.gameObject.name.StartsWith(ITEM_TAG))
                {
                    UISprite[] sps = tans.gameObject.GetComponentsInChildren<UISprite>();
                    foreach (UISprite sp in sps)
                    {
                        sp.atlas = null;
                    }
                    sps = null;

                    UILabel[] labs = tans.gameObject.GetComponentsInChildren<UILabel>();
                    foreach (UILabel lab in labs)
                    {
                        lab.font = null;
                    }
                    labs = null;

                    Destroy(tans.gameObject);
                }
            }
            tanss = null;
        }
    }//---clearParaentOldItems----


    #endregion---




	
	/*##########生成临时数据来清理##############*/
	
	
	//因后台没征战数据，先生成个临时数据来测试
    public void createTestData(int powerid)
	{ 
        // Fills ArmyInfoOfPower with 15 armies, ids 1 to 15, all using the "lili" picture and
        // types 1 to 4.
        int num = 15;
        ArmyInfoOfPower zzSceneBean = new ArmyInfoOfPower();
        zzSceneBean.m = new ArmyInfoOfPowerM();
        
        zzSceneBean.m.army = new List<Army>();
        for (int i = 0; i < num; i++)            
        {
            Army army = new Army(); 
			army.armyid = i + 1;
            army.complete = Random.Range(0,1); 
            army.armylevel = Random.Range(1, 100);
            army.armyname = "name" + army.armyid;
            army.type = Random.Range(1, 5);
            army.intro = "al456745674674rthefdrhg"+i;
            army.jyungong =888;
            army.armynum = 120;
            army.armymaxnum = 999;
            army.pic = "lili";
            zzSceneBean.m.army.Add(army);
        }
        ArmyInfoOfPower.setInstance(zzSceneBean);
    }//--setCommomData----


	/*##########生成临时数据来清理##############*/
    //点击关闭
    private void btnClose()
    {
        // Only raises the flag; Update does the scene change on the next frame.
        ClickArmy.FLAG = ClickArmy.F_GOTO_MAIN;//-1不能写死，不然再调用该页时，数据有问题
        
    }


    //end  clip area  Ondestroy visible ======================NGUI  基础方法
    IEnumerator loadLoadingScene()
    {
        asynOper = Application.LoadLevelAsync("s_loading");
        yield return asynOper;
    }

    //end  clip area  Ondestroy visible ======================NGUI  基础方法
    private void OnDestroy()
    {
        Debug.LogWarning("battle scene 征战.Ondestroy");
        fromFlag = 0;
        gc();
    }

    private void gc()
    {
        clearParaentOldItems();
        if (null != ClickArmy.detailUIMenu)
        {
            // The shared detail menu frees its own widgets before the static reference is cleared.
            ClickArmy.detailUIMenu.gc();
        }
        ClickArmy.detailUIMenu = null;
        objArmyDetailUI = null;
        objContainer = null;
    }//---gc---
    
}//--classend--
