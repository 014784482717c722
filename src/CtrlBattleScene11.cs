/*
 * Runs the single-row army map for the power in powerid. It asks the server for that power's
 * armies, lays out one NGUI item per non-type-5 army, scrolls the clipped panel toward the next
 * army to attack, fills the detail panel and sends the attack request. Server callbacks do no UI
 * work: they only write the static FLAG and reason, and Update polls FLAG every frame and acts on
 * it. FLAG 0 means the army data is ready to show, 1 means the enter request failed, F_ATTACK_OK
 * starts loading the battle through s_loading, and the failure codes close the progress bar and
 * show a tip. When the object is destroyed, gc tears down the widgets and the shared
 * ArmyInfoOfPower list is cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;


public class CtrlBattleScene11 : MonoBehaviour
{
    /// <summary>
    /// Flag codes for FLAG. Update treats F_REPORT_FAIL like F_ATTACK_FAIL: it closes the progress
    /// bar and shows reason.
    /// </summary>
    private const int F_NONE = 0;
    private const int F_REPORT_OK = 4;
    private const int F_REPORT_FAIL = 8;

    public GameObject panelCommonTips;
    public GameObject panelProgressbar;
    /// <summary>
    /// Container for the army items. Its parent carries the UIPanel that initMapPosition moves and
    /// clips, and clearArmyItems keeps only a child named "itemParent".
    /// </summary>
    public GameObject itemParent;
    /// <summary>
    /// Detail panel. setTopPanelContent fills its labels by matching their names.
    /// </summary>
    public GameObject panelContent;
    private AsyncOperation asynOper = null;
    /// <summary>
    /// Stays 1 until Escape starts the return to the selection screen, then becomes -1.
    /// Input.GetKey is true on every frame the key is held, so without this the load would start
    /// again each frame.
    /// </summary>
    private int rflag = 1;

    //===================征战专用数据=======    
    public static int powerid = 1;
    /// <summary>
    /// Start requests map data only when this is 0. It starts at -1, and OnDestroy sets it to 0, so
    /// the next Start of this scene sends the request.
    /// </summary>
    public static int fromFlag = -1;
    /// <summary>
    /// Holds an armyid, not a list position; it is looked up with getArmyByArmyID. A value of 0 or
    /// below makes Update choose a target with initWhichToAttack.
    /// </summary>
    public static int currentIndex = -1;//当前坐标索引

    /// <summary>
    /// Static, so both the static attackCallBack and the instance Update can use it. -1 means
    /// nothing is pending, and Update resets it after handling each code.
    /// </summary>
    private static int FLAG = -1;
    private static string reason = string.Empty;
    /// <summary>
    /// Kept apart from 0/1 and the report codes, so an attack result cannot be mistaken for the
    /// map-data result.
    /// </summary>
    private static readonly int F_ATTACK_OK = 110;
    private static readonly int F_ATTACK_FAIL = 210;

    
    

    //=========================================


    // Use this for initialization
    void Start()
    {
        // Frees assets left over from the previous scene before this one builds its items.
        Resources.UnloadUnusedAssets();
        // The state is set before setAudioPlay reads it.
        GameSetting.state = 2;
        GameSound.setAudioPlay(GameSetting.state);
        MainCityControl.updatePlayBaseInfo();
        Debug.Log("========================征战guide:" + GuideDat.tolog());
        PlayerGameData pp = PlayerGameData.getInstance();
        if (GameSetting.ISRUN_GUIDE)
        {
            // getGuideStep is only called after the player data chain has been checked for null.
            if (pp != null && pp.m != null && pp.m.player != null)
            {
                if (PlayerGameData.getInstance().getGuideStep() == 0 || PlayerGameData.getInstance().getGuideStep() == 2)
                {
                    gameObject.transform.parent.gameObject.AddComponent<CtrlGuideBattleScene>();
                }
            }
        }
        // A second way to attach the guide: it depends on GuideDat's own step and count, not on
        // the player's saved step.
        if (GameSetting.ISRUN_GUIDE && GuideDat.guideStep == 9 && GuideDat.guideCount == 5)
        {
            gameObject.transform.parent.gameObject.AddComponent<CtrlGuideBattleScene>();
        }
        
        if (fromFlag == 0)
        {
            initMapData(powerid);
        }
        // For powerid 1 to 13, the first Update builds the list at once from whatever
        // ArmyInfoOfPower already holds. If a request was sent, its reply sets FLAG to 0 again and
        // the list is rebuilt with the fresh data.
        if (powerid >= 1 && powerid <= 13)
        {
            FLAG = 0;
        }
    }

    private void testGuide()
    {
        PlayerGameData p = new PlayerGameData();
        p.m = new PlayerDataM();
        p.m.player = new PlayerData();
        p.m.player.guidestep = 0;
        PlayerGameData.setInstance(p);
        GuideDat.guideStep = 0;
        GuideDat.guideCount = 0;

        gameObject.transform.parent.gameObject.AddComponent<CtrlGuideBattleScene>();

    }

    /// <summary>
    /// 构造征战数据
    /// </summary>
    /// <param name="powerid"></param>
    public void createTestData(int powerid)
    {
        // Builds powerid armies with ids starting at 1000. The last two are neither complete nor
        // attackable. For example, powerid 4 gives ids 1000 to 1003, with 1002 and 1003 locked.
        // Random.Range(1, 5) on ints gives 1 to 4, so no type-5 army is made here.
        ArmyInfoOfPower templateBean = new ArmyInfoOfPower();
        templateBean.m = new ArmyInfoOfPowerM();

        templateBean.m.army = new List<Army>();

        int num = powerid;
        for (int i = 0; i < num; i++)
        {
            Army army = new Army();
            army.armyid = i + 1000;

            int value = Random.Range(0, 2);
            army.complete = 1;
            army.armylevel = Random.Range(1, 100);
            army.armyname = "army" + i;
            army.type = Random.Range(1, 5);
            army.intro = "al456745674674rthefdrhg=====" + i;
            army.jyungong = 888;
            army.armynum = 120;
            army.attackable = 1;
            army.armymaxnum = 999;
            if (i >= (num - 2))
            {
                army.complete = 0;
                army.attackable = 0;
            }

            templateBean.m.army.Add(army);
        }

        ArmyInfoOfPower.setInstance(templateBean);
    }//--setCommomData----

    public void initMapPosition(float x, float y)
    {
        if (null != itemParent)
        {
            // Only horizontal scrolling is used, so any y passed in is ignored.
            y = 0;
            
            // The panel is moved by -x while its clip centre is moved by +x. The clip window stays
            // where it is on screen but shows content starting x further to the right.
            itemParent.transform.parent.transform.localPosition = new Vector3(-x + 9, -102.1205f, 0);
            UIPanel panel = itemParent.transform.parent.GetComponent<UIPanel>() as UIPanel;
            panel.clipRange = new Vector4(x, -y, panel.clipRange.z, panel.clipRange.w);
            panel = null;
        }
    }

    /// <summary>
    /// Returns the armyid of an army that is attackable and not yet complete, or -1 if there is
    /// none or the data is missing. When powerid is 2 or lower, the first such army wins. Above 2,
    /// type-5 matches are passed over, but each is remembered in case nothing better follows.
    /// Example: matching armies id 7 (type 5) then id 8 (type 1): powerid 3 returns 8, powerid 1
    /// returns 7. If every match is type 5, the last one is returned.
    /// </summary>
    private int initWhichToAttack()
    {
        if (ArmyInfoOfPower.getInstance() == null || ArmyInfoOfPower.getInstance().m == null || ArmyInfoOfPower.getInstance().m.army == null)
        {
            return -1;
        }
        int index = -1;//如果都为空，要设个值
        List<Army> list = ArmyInfoOfPower.getInstance().m.army;
        int len = list.Count;
        Army building = null;
        for (int i = 0; i < len; i++)
        {
            Army army = list[i];
            if(army != null && army.attackable == 1 && army.complete == 0 )
            {
                if (powerid > 2)//三级难度
                {
                    building = army;
                    if (army.type != 5)
                    {
                        break;
                    }
                }
                else//  一二级难度
                {
                    building = army;
                    break;
                }
            }
        }
        if (building != null)
        {
            index = building.armyid;
        }
        else
        {
            index = -1;
            Debug.Log("没有找到要打的");
        }
        return index;
    }

    /// <summary>
    /// Returns the position of armyid in the full list, where type-5 entries still take up a slot.
    /// Type-5 armies themselves are never matched and give -1. setAdapter also places each item by
    /// its list position, so this value is the column of the army's item.
    /// </summary>
    private int getItemBeanIndex(int armyid)
    {
            int index = -1;
            ArmyInfoOfPower infos = ArmyInfoOfPower.getInstance();
            if (infos != null && infos.m != null && infos.m.army != null)
            {
                List<Army> list = infos.m.army;
                int len = list.Count;
                for (int i = 0; i < len; i++)
                {
                    Army army = list[i];
                    if (army != null && army.type != 5)
                    {
                        if (army.armyid == armyid)
                        {
                            index = i;
                            break;
                        }
                    }
                }//-for--
            }
            return index;
    }


    //---//============================================================================
    private void initMapData(int powerid)
    {
        // The handler is subscribed before the request is sent, so the reply cannot arrive
        // unheard. cmdCallBack removes itself, so each request gets exactly one callback.
        DParserZhenZhang.getInstance().handler += cmdCallBack;
        CMDZhenZhanMap.cmdEnterPower(powerid);
    }

    private void cmdCallBack(int h, int r, object obj)
    {
        // Unsubscribes at once, so later replies on the same parser do not reach this instance.
        DParserZhenZhang.getInstance().handler -= cmdCallBack;
        Debug.Log(h + "  zzmap cmdCallBack   " + r);
        if (r == 0)//请求成功
        {
            FLAG = 0;
        }
        else//请求失败
        {
            FLAG = 1;
            // On failure, obj is expected to be the message string that Update shows as a tip.
            reason = (string)obj;
        }
    }

    private void cmdPlayerInfoCallBack(int h, int r, object obj)
    {
        DParserUser.getInstance().handler -= cmdPlayerInfoCallBack;
        Debug.Log(h + "  zzmap cmdPlayerInfoCallBack   " + r);

        // Player info is refreshed only for a successful reply with handler id 11102.
        if (r == 0 && h == 11102)
        {
            MainCityControl.updatePlayBaseInfo();
        }
    }

    /// <summary>
    /// Static, so the result reaches FLAG through the static attackCallBack whatever instance is
    /// alive. false is passed through unchanged to cmdAttack.
    /// </summary>
    public static void Attack(Army army)
    {
        DParserZhenZhang.getInstance().handler += attackCallBack;
        CMDZhenZhanMap.cmdAttack(army, false);
    }
    private static void attackCallBack(int h, int r, object obj)
    {
        DParserZhenZhang.getInstance().handler -= attackCallBack;
        if (r == 0)//请求成功
        {
            FLAG = F_ATTACK_OK;
        }
        else//请求失败
        {
            FLAG = F_ATTACK_FAIL;
            reason = (string)obj;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (FLAG == 0)
        {
            // Reset first, so this block runs once for each data-ready signal.
            FLAG = -1;
            setAdapter();
            // A target is picked only when none is chosen yet, so a rebuild after a failed attack
            // keeps the current selection.
            if(currentIndex <= 0)
            {
                int whichToattack = initWhichToAttack();
                if(whichToattack > 0)
                {
                    int itembeanindex = getItemBeanIndex(whichToattack);
                    // The map scrolls only when the target sits beyond the sixth slot. Step =
                    // -115.1592 - -238.7974 = 123.6382. For slot 7: posx = -238.7974 + 7 *
                    // 123.6382 = 626.67, and initMapPosition gets 476.67.
                    if(itembeanindex > 5)
                    {
                        float posx = 0;
                        float minPosx = -238.7974f;
                        float minPosy = 0;
                        float maxPosx = -115.1592f;
                        float maxposy = 0;
                        float itemWidth = maxPosx - minPosx;
                        posx = minPosx + itembeanindex * itemWidth;
                        initMapPosition(posx - 150, 0);
                    }
                }
                // Stored even when it is -1. In that case setTopPanelContent finds no army and
                // only logs a warning.
                currentIndex = whichToattack;
            }
            setTopPanelContent(currentIndex);
            
        }
        else if (FLAG == 1)
        {
            FLAG = -1;
            if(reason != null && reason.Length > 0)
            {
                MainCityControl.showTips(reason + string.Empty);
            }
        }

        if (FLAG == F_ATTACK_OK)
        {
            // gc runs after this line and resets FLAG to -1, so the list is not rebuilt while the
            // battle loads.
            FLAG = 0;
            gc();
            FightModel.getInstance().fromFlag = 2;
            // The source flag and the loading state are set before the loading scene starts to
            // load.
            CtrlLoading.stateToLoading = 5;
            StartCoroutine(loadLoading());
        }
        if (FLAG == F_REPORT_FAIL || FLAG == F_ATTACK_FAIL)
        {
            // FLAG 0 makes the next frame rebuild the list and refresh the panel. currentIndex is
            // kept, because it is above 0.
            FLAG = 0;
            closeProgress();
            MainCityControl.showTips(reason + string.Empty);
        }

        if (rflag == 1 && Input.GetKey(KeyCode.Escape))
        {

            // The return to the selection screen is only allowed when no guide step is active
            // (-1); during a guide, the exit prompt is shown instead.
            if (GuideDat.guideStep == -1)
            {
                rflag = -1;
                goBackToZZSelect();

            }
            else
            {
                ExitGame.getInstance().showExitGameTips(MainCityControl.objCommonTips);
            }
        }
    }//--update----

    private void showProgress()
    {
        // Both progress helpers do nothing when the main-city controller is missing.
        if (null != ClickMainBtn.mMainCityControl)
        {
            ClickMainBtn.mMainCityControl.showProgressBar();
        }
    }
    private void closeProgress()
    {
        if (null != ClickMainBtn.mMainCityControl)
        {
            ClickMainBtn.mMainCityControl.closeProgressBar();
        }
    }


    //end  clip area  Ondestroy visible ======================NGUI  基础方法

    public void clearArmyItems()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink during the
        // loop and no child is skipped.
        gcItemParent();
        if (null != itemParent )
        {
            int len = itemParent.transform.childCount;
            for (int i = 0; i < itemParent.transform.childCount; i++)
            {
                Transform tans = itemParent.transform.GetChild(i);
                // The child named "itemParent" is kept; every other child is destroyed.
                if (null != tans && tans.gameObject.name.CompareTo("itemParent") != 0)
                {
                    Destroy(tans.gameObject);
                    tans = null;
                }
            }
        }
    }

    //显示军队
    private void setAdapter()
    {
        clearArmyItems();
        if (null != itemParent)
        {
            //先构造数据-可以避免如网络的异步延迟，适用于本地化的数据布局

            ArmyInfoOfPower armyInfoOfPower = ArmyInfoOfPower.getInstance();
            if (armyInfoOfPower != null && armyInfoOfPower.m != null && armyInfoOfPower.m.army != null)
            {
                List<Army> list = armyInfoOfPower.m.army;
                // Item x = -310.31 + i * 129.5604, where i is the list position. For example, i =
                // 2 gives -51.1892. itemHeight is 0 and the row is always 0, so every item sits at
                // y = 0. Type-5 armies leave an empty slot at their position.
                int count = list.Count;

                //Part 1 -计算布局
                GameObject src = Resources.Load("ui/zzmap/zz_army_item11") as GameObject;
                float startPosX = -310.31f;
                float startPosY = 0;

                 float maxPosX = -180.7496f;
                 float maxPosY = 0f;

                float itemWidth = maxPosX - startPosX;
                float itemHeight = maxPosY - startPosY;
                //Part 2 -构造数据 切换为数据绑定，构造视图
                //根据的数据了构造出Grid 
                //如果每个子ICON是太复杂，可以考虑先了处理呈现，显示出ICON部分先呈现，剩下的部分真数据来时再增加吧
                //现在为了简单，都直接显示出来吧，数据与视图分离为难点，可以做个API转换器嘛
                for (int i = 0; i < count; i++)
                {
                    Army army = list[i];
                    if (army != null && army.type != 5)
                    {
                        GameObject item = Instantiate(src) as GameObject;

                        item.transform.parent = itemParent.transform;
                        item.SetActive(true);
                        int indexColoumn = i;
                        int indexRow = 0;

                        item.transform.localPosition = new Vector3(startPosX + indexColoumn *itemWidth, startPosY + indexRow *itemHeight , 0);
                        item.transform.localScale = new Vector3(1, 1, 1);
                        // The name carries the armyid, so an item can be traced back to its army.
                        item.name = "zzarmy" + army.armyid;
                        setItemContent(item, army);
                        item = null;
                    }
                }
                src = null;
            }
        }
    }

    /// <summary>
    /// Styles an item by the names of its children. Not yet complete and attackable uses item_bk3;
    /// not yet complete and locked uses item_bk2 and hides the type icon; complete uses item_bk1.
    /// The "sp" sprite is named after the type number.
    /// </summary>
    private void setItemContent(GameObject obj, Army army)
    {
        if (null != obj && army != null)
        {
            UISprite[] sprites = obj.GetComponentsInChildren<UISprite>();
            int len = sprites.Length;
            string back = "zz_army_back";
            string type = "zz_type";
            string starname = "zz_star";
            int armytype = army.type;
            if (armytype == 4)
            {
                armytype = 2;
            }
            for (int i = 0; i < len; i++)
            {
                UISprite tmp = sprites[i];
                if (null != tmp)
                {
                    if (army.complete == 0)//未通关
                    {
                        if (tmp.name.CompareTo("background") == 0)
                        {
                            tmp.spriteName = "item_bk3";
                            if (army.attackable == 0)
                            {
                                tmp.spriteName = "item_bk2";
                            }
                            tmp.MakePixelPerfect();
                        }
                        else if (tmp.name.CompareTo("sp") == 0)
                        {
                            tmp.spriteName = string.Empty + army.type;
                            tmp.alpha = 1;
                            if (army.attackable == 0)
                            {
                                tmp.alpha = 0;
                            }
                            tmp.MakePixelPerfect();
                        }
                    }
                    else//已通关
                    {
                        if (tmp.name.CompareTo("background") == 0)
                        {
                            tmp.spriteName = "item_bk1";
                            tmp.MakePixelPerfect();
                        }
                        else if (tmp.name.CompareTo("sp") == 0)
                        {
                            tmp.spriteName = string.Empty + army.type;
                            tmp.MakePixelPerfect();
                        }
                    }
                }
                tmp = null;
            }
            sprites = null;
            UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
            len = labels.Length;
            for (int i = 0; i < len; i++)
            {
                UILabel tmp = labels[i];
                if (null != tmp)
                {
                    if (tmp.name.CompareTo("Label_DengJi") == 0)
                    {
                        tmp.text = "Lv:" + army.armylevel;
                    }
                    else if (tmp.name.CompareTo("Label_MingCheng") == 0)
                    {
                        tmp.text = army.armyname;
                    }
                    else if (tmp.name == "complete")
                    {
                        // Type-3 armies show a text whether complete or not. Other types show text
                        // only once complete.
                        if (army.type == 3)
                        {
                            if (army.complete == 0)
                            {
                                tmp.text = "主将"; 
                            }
                            else
                            {
                                tmp.text = "已征服"; 
                            }
                        }
                        else
                        {
                            if (army.complete == 0)
                            {
                                tmp.text = string.Empty;
                            }
                            else
                            {
                                tmp.text = "已征服 ";
                            }
                        }
                    }
                }
                tmp = null;
            }
            labels = null;
        }
        obj = null;
    }//---setItemContent----

    //上中下有对话显示区域
    public void setTopPanelContent(int index)
    {
        if (null != panelContent)
        {
            ArmyInfoOfPower armyInfoOfPower = ArmyInfoOfPower.getInstance();
            if (armyInfoOfPower == null)
            {
                Debug.LogWarning("征战ITEM内容不能加载 ArmyInfoOfPower = NULL");
                return;
            }
            Army army = armyInfoOfPower.getArmyByArmyID(index);
            if (army == null)
            {
                Debug.LogWarning("征战ITEM内容不能加载 Army = NULL");
                return;
            }
            UILabel[] labels = panelContent.GetComponentsInChildren<UILabel>();
            int len = labels.Length;
            for (int i = 0; i < len; i++)
            {
                UILabel tmp = labels[i];
                if (null != tmp)
                {
                    if (tmp.name.CompareTo("labelAttack") == 0)
                    {
                        tmp.text = "攻击";
                    }
                    else if (tmp.name.CompareTo("LabelInfo") == 0)
                    {
                        tmp.text = string.Empty + army.intro;
                    }
                    else if (tmp.name.CompareTo("LabelName") == 0)
                    {
                        tmp.text = army.armyname;
                    }else if(tmp.name == "Labelcomplete")
                    {
                        tmp.text = "征服可获取军功:" + army.jyungong;
                    }
                }
                tmp = null;
            }
            labels = null;
        }
    }//----------

    //点击攻击
    private void btnClickAttack()
    {
        Debug.Log("     btnClickAttack           currentIndex=" + currentIndex);
        if (ArmyInfoOfPower.getInstance() == null)
        {
            Debug.LogWarning("btnClickAttack skin11,,can not attack  ; ArmyInfoOfPower NULL");
            return;
        }
        //show pokressbar
        showProgress();
        Army army = ArmyInfoOfPower.getInstance().getArmyByArmyID(currentIndex);
        if (army != null)
        {
            Attack(army);//调用攻击协议
        }
        else
        {
            Debug.LogWarning("btnClickAttack skin11,,can not attack  ; army NULL");
            closeProgress();
        }
    }


    //点击关闭
    private void btnClose()
    {
        Debug.Log("   btnClose  ----");
        goBackToZZSelect();
    }

    /// <summary>
    /// Shows the progress panel and starts the async load of s_loading with loading state 3.
    /// </summary>
    public void goBackToZZSelect()
    {
        if (null != panelProgressbar)
        {
            panelProgressbar.SetActive(true);
        }
        CtrlLoading.stateToLoading = 3;
        StartCoroutine(loadLoading());
    }

    IEnumerator loadLoading()
    {
        // The AsyncOperation is kept in a field while the coroutine waits for the load to finish.
        asynOper = Application.LoadLevelAsync("s_loading");
        yield return asynOper;
    }

    //end  clip area  Ondestroy visible ======================NGUI  基础方法
    private void OnDestroy()
    {
        // Makes the next Start of this scene request the map data again.
        fromFlag = 0;
        gc();
        ArmyInfoOfPower active = ArmyInfoOfPower.getInstance();
        if (active != null)
        {
            // Clears the shared army list for every reader. Code that checks m.army for null sees
            // no armies until the next reply arrives.
            active.clear();
        }
		Debug.LogWarning(" 运行OnDestroy  CtrlBattleScene11征战小地图");
    }

    public void gc()
    {
        // Statics outlive this object, so they are reset here and a later instance does not act on
        // stale values.
        currentIndex = -1;
        FLAG = -1;
        gcItemParent();
        itemParent = null;
        clearArmyItems();
        UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite tmp in sprites)
        {
            if (null != tmp)
            {
                // Atlas, font and texture references are dropped before each widget's object is
                // destroyed.
                tmp.atlas = null;
                tmp.spriteName = null;
                Destroy(tmp.gameObject);
            }
        }
        sprites = null;
        UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel tmp in labels)
        {
            if (null != tmp)
            {
                tmp.text = null;
                tmp.font = null;
                Destroy(tmp.gameObject);
            }
        }
        labels = null;
        //---加载用的---
        UITexture[] texture = gameObject.GetComponentsInChildren<UITexture>();
        int len = texture.Length;
        for (int i = 0; i < len; i++)
        {
            UITexture tmp = texture[i];
            if (null != tmp)
            {
                tmp.mainTexture = null;
                tmp.material = null;
                tmp.shader = null;
                Destroy(tmp.gameObject);
            }
            tmp = null;
        }//--for--
        texture = null;
        panelContent = null;
        panelCommonTips = null;
        panelProgressbar = null;
    }//--gc---

    //设置item的显示隐藏，销毁和释放
    private void gcItemParent()
    {
        if (null != itemParent)
        {
            UISprite[] sprites = itemParent.GetComponentsInChildren<UISprite>();
            foreach (UISprite tmp in sprites)
            {
                if (null != tmp)
                {
                    tmp.atlas = null;
                    tmp.spriteName = null;
                    Destroy(tmp.gameObject);
                }
            }
            sprites = null;
            UILabel[] labels = itemParent.GetComponentsInChildren<UILabel>();
            foreach (UILabel tmp in labels)
            {
                if (null != tmp)
                {
                    tmp.text = null;
                    tmp.font = null;
                    Destroy(tmp.gameObject);
                }
            }
            labels = null;
        }
    }
}
