/*
 * Drives the campaign map scene and the clicks on its army icons. On start, CSUIZZMapControl can
 * ask the server for the map's data. It loads the map texture, reads icon positions from a JSON
 * text file and spawns one icon per army under itemParent, named "zzarmy" plus the army id. It
 * then places an animated arrow on the army to attack next and moves the depth-0 camera there.
 * Server replies only set static flags, and each class's Update polls its flag to redraw, change
 * scene or show tips. ClickArmy and ClickArmy11 read the army id back out of the icon names.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSUIZZMapControl : UIDraggablePanel
{
	/// <summary>
	/// Child sprite names matched by the switch in setArmyIcon.
	/// </summary>
	private const string ARMY_Background = "Background";
	private const string ARMY_Label = "Label";
	private const string ARMY_spriteflag = "spriteflag";

	private UIPanel panel;
	private GameObject objPanel;

	public GameObject objMap;
	GameObject panelCommonTips;
	GameObject panelProgressbar;
	private UIImageButton[] btns;
	public static bool isStartAnim = false;

	public GameObject prefabZZArmy;
	ZhenZhanPosition iconPositionManager;
	public GameObject itemParent;
	UISprite mArrowFlag;//更新

	/// <summary>
	/// Result latch shared by cmdCallBack and Update: 0 means the reply succeeded and the map must
	/// be redrawn, 1 means failure, -1 means idle. Being static with initial value 0, the first
	/// Update in the process redraws even if no request was sent.
	/// </summary>
	private static int FLAG = 0;
	public static bool isNowUpdateBuilding = true;
	/// <summary>
	/// Set to -1 once the back key is handled, so holding the key leaves only once.
	/// </summary>
	private int rflag = 1;


	UIAtlas atlas;
	/// <summary>
	/// Current map id; Start only draws maps 1 to 13, and getBaseW and initWhichToAttack read it.
	/// </summary>
	public static int powerid = 2;// = 1;
	/// <summary>
	/// OnDestroy resets this to 0, so the next entry to the scene sends the enter request again.
	/// </summary>
	public static int fromFlag = -1;	//征战系统进入：0 ; 征战地图返回时，因为当时没有强制征战，征战系统直接进入自己的存盘进度点了，此时为1

	/// <summary>
	/// Screen size in pixels, refreshed by getLcdDpi.
	/// </summary>
	public float lcdw;
	public float lcdh;
	public float mapw;
	public float maph;
	
	/// <summary>
	/// Drag limits for the panel position and clip centre, computed in updateDragMovement.
	/// </summary>
	public float edgeLeft;
	public float edgeRight;
	public float edgeTop;
	public float edgeBottom ;

	/// <summary>
	/// Failure text from the enter-map reply.
	/// </summary>
	private static string reason = string.Empty;


	void Start()
	{		
		Resources.UnloadUnusedAssets();

		//和平模式
		GameSetting.state = 3;
		GameSound.setAudioPlay(GameSetting.state);
		MainCityControl.updatePlayBaseInfo();

		// Turns off the base class's restriction of drags to the panel bounds.
		this.restrictWithinPanel = false;
		objPanel = this.gameObject;
		panel = objPanel.GetComponent<UIPanel>();
		GameObject mArrowFlagObj = GameObject.Find("arrowSprite");
		mArrowFlag = mArrowFlagObj.GetComponent<UISprite>();

		if(null==objPanel) Debug.LogError("  objPanel NULL ");
		if(null==panel) Debug.LogError(" can not find UIPanel in objPanel");

		// Buttons are collected only once, on the first Start.
		if(btns==null)
		{
			btns=panel.GetComponentsInChildren<UIImageButton>();
		}

		// Only a fresh entry sends the request. Its reply reaches cmdCallBack, which sets FLAG so
		// that Update redraws the map.
		if (fromFlag == 0)
			initMapData(powerid);

		// Draws at once from whatever ArmyInfoOfPower already holds, before any reply.
		if (powerid >= 1 && powerid <= 13)
			initMap (powerid);

		//检查是否是新手攻打山贼

		PlayerGameData p = PlayerGameData.getInstance();
		// Only when player data is loaded and the guide is at step 2.
		if (null != p && null != p.m && null != p.m.player && GuideDat.guideStep == 2)
		{   //挂个脚本，指向进度过程中其他游戏对象的隐藏，显示
			transform.parent.gameObject.AddComponent<CtrlGuideBattleScene>();
		}
		isCorpse();
	}



	private void initMapData(int powerid)
	{ 
		
		// Subscribes before sending so the reply can't be missed; the callback unsubscribes
		// itself, so each request gets one handling.
		DParserZhenZhang.getInstance().handler += cmdCallBack;
		CMDZhenZhanMap.cmdEnterPower(powerid);
	}

	private void initPlayerInfo()
	{
		DParserUser.getInstance().handler += cmdPlayerInfoCallBack;
		CMDMainCity.cmd11102();
	}

	/// <summary>
	/// Only sets statics; all scene work waits for Update.
	/// </summary>
	private void cmdCallBack(int h,int r,System.Object obj)
	{
		DParserZhenZhang.getInstance().handler -= cmdCallBack;
		Debug.Log(h + "  zzmap cmdCallBack   " +r);
		if(r==0)
		{
			FLAG = 0;
		}
		else
		{
			FLAG = 1;
			reason = (string)obj;
		}
	}

	private void cmdPlayerInfoCallBack(int h,int r,System.Object obj)
	{
		DParserUser.getInstance().handler -= cmdPlayerInfoCallBack;
		Debug.Log(h + "  zzmap cmdPlayerInfoCallBack   " +r);
		if(r==0)
		{
			// Only the 11102 reply refreshes the base info.
			if(11102==h)
			{
				MainCityControl.updatePlayBaseInfo();
			}
		}
	}



	public void initMap(int powerid)
	{
		Debug.Log("powerid:"+powerid);
		// Picks the texture number: 4 gives 4 % 2 = 0, which is raised to 1; 5 gives 1; 1 to 3
		// stay as they are.
		int tempid= powerid;
		if(tempid> 3)//这一个改动是第3张与第4张地图做一样
		{
			tempid %=2;
		}
		if(tempid<=0)
		{
			tempid = 1;
		}
		// Stored statically so that later helpers and later scene entries see the same map.
		CSUIZZMapControl.powerid = powerid;
		getLcdDpi();
		// Loads e.g. "ui_texture/zzmap/map1" from Resources.
		Texture2D tex2D= Resources.Load("ui_texture/zzmap/map"+ tempid,typeof(Texture2D))as Texture2D;
		UITexture t = objMap.GetComponent<UITexture>();
		t.mainTexture = tex2D;
		t=null;
		tex2D=null;

		itemParent.transform.localScale = new Vector3(1,1,1);
		//小部队进入山海关，直接放大显示
		if(powerid==1)
		{
			// A small force (three armies or fewer) on map 1 starts with the camera at (85, -50).
			if(null != ArmyInfoOfPower.getInstance() && null != ArmyInfoOfPower.getInstance().m
			   && null != ArmyInfoOfPower.getInstance().m.army && ArmyInfoOfPower.getInstance().m.army.Count<=3)
			{
				initMapPosition(85,-50);//和美术调整好的坐标的反向值
			}
		}
		// Positions must be loaded before initArmy, which looks each army up by id.
		getPosition(powerid);
		initArmy(powerid);
	}

	/// <summary>
	/// Moves the first camera with depth 0; with none, nothing moves.
	/// </summary>
	public static void initMapPosition(float x,float y)
	{
		Camera[] cams = Camera.allCameras;
		foreach(Camera c in cams)
		{
			if(c.depth==0)
			{
				c.transform.localPosition = new Vector3(x,y,0);
				break;
			}
		}
	}

	/// <summary>
	/// 1280 for maps 8, 9 and 13, else 800.
	/// </summary>
	private int getBaseW()
	{
		int w = 800;
		if(powerid==8||powerid==9||powerid==13)
		{
			w = 1280;
		}
		else
		{
			w = 800;
		}

		return w;
	}

	/// <summary>
	/// Screen height, but never below 480.
	/// </summary>
	private float getBaseH()
	{
		if(lcdh< 480)
		{
			return 480;
		}
		return lcdh;
	}

	//读取 征战图标 跟 位置 信息
	void getPosition(int powerid)
	{
		// Reads text "battle/<powerid>" and parses it as JSON icon positions.
		StringBuilder sb = CaltenoFile.readTextASStringBuilder("battle/"+ powerid);
		iconPositionManager= CaltenoJson.ToObject<ZhenZhanPosition>(sb.ToString());
	}

	//测试生成征战基本的军队数据
	public void createTestData(int powerid)
	{
		getPosition(powerid);
		int size = iconPositionManager.position.Count;//1个地图最多4个部队

		// Replaces the ArmyInfoOfPower singleton with one generated army per position entry, so
		// the map can be drawn without server data.
		ArmyInfoOfPower aipop = new ArmyInfoOfPower();
		aipop.m= new ArmyInfoOfPowerM();
		aipop.m.army= new List<Army>();

		for(int i = 0 ;i<size;i++)
		{
			Army a = new Army();

			SPPosition pos= iconPositionManager.position[i];
			a.armyid = pos.id;
			a.complete = UnityEngine.Random.Range(0,1);
			a.armylevel = UnityEngine.Random.Range(1,100);
			a.armyname = pos.name;
			a.type = UnityEngine.Random.Range(1,5);
			a.intro = "al456745674674rthefdrhg"+i;
			a.jyungong = 888;
			a.armynum = 120;
			a.armymaxnum = 999;

			aipop.m.army.Add(a);
		}

		ArmyInfoOfPower.setInstance(aipop);
	}

	/// <summary>
	/// Returns the id of the army to attack, or -1. Candidates are attackable and not yet
	/// completed. On maps 1 and 2 the first candidate wins. On later maps the first non-type-5
	/// candidate wins, falling back to the last type-5 one. Example on map 3: candidates type 5 id
	/// 7, then type 3 id 9, give 9.
	/// </summary>
	private int initWhichToAttack()
	{
		if(null == ArmyInfoOfPower.getInstance() || null == ArmyInfoOfPower.getInstance().m)
		{
			return -1;
		}

		int retVal = -1 ;
		List<Army> armys= ArmyInfoOfPower.getInstance().m.army;
		int size = armys.Count;
		Army toAttack = null;
		for(int i = 0 ; i < size ; i ++)
		{
			Army army = armys[i];
			if(army ==null)
			{
				continue;
			}

			if(army.attackable==1 && army.complete==0)
			{
				if(powerid>2)
				{
					//这种情况优先选第1个，不是第1个			 
					toAttack= army;
					if(army.type != 5)
					{   //是优先第1个
						break;
					}
				}else{
					//以前的情况都优先第1个的
					toAttack = army;
					break;
				}
			}
		}

		if(null!= toAttack)
		{
			retVal = toAttack.armyid;
		}else{
			retVal = -1;
		}

		return retVal;
	}

	//根据 征战图标 跟 征战军队信息 ，去配置征战场景
	private void initArmy(int powerid)
	{
		clearArmyItems();

		if(null == ArmyInfoOfPower.getInstance() || null == ArmyInfoOfPower.getInstance().m)
		{
			return;
		}

		List<Army> armys= ArmyInfoOfPower.getInstance().m.army;
		if(null== armys)
		{
			return;
		}

		int toAttackedArmyId = this.initWhichToAttack(); //要打的是哪一个

		Debug.Log("			要打的是哪个："+ toAttackedArmyId);
		// With no target, the arrow is parked at z 999999.
		if(toAttackedArmyId<=0)
		{
			mArrowFlag.transform.localPosition = new Vector3(0,0,999999);	
		}

		// Icons drag the depth-0 camera, the same one initMapPosition moves.
		UIDraggableCamera cam = null;
		Camera[] cams = Camera.allCameras;
		foreach(Camera c in cams)
		{
			if(c.depth==0)
			{
				cam = c.GetComponent<UIDraggableCamera>();
				break;
			}
		}

		int size = armys.Count;
		for(int i = 0 ; i < size ; i ++)
		{
			Army army = armys[i];
			if(army ==null)
			{
				continue;
			}

			if(army.type == 5)   //5 代表 是国王，国王不能虫征战系统进来
			{
				continue;
			}

			// The "zzarmy" name prefix lets clearArmyItems find icons and lets the click scripts
			// parse the id.
			GameObject obj = (GameObject) Instantiate(prefabZZArmy);
			SPPosition pos= iconPositionManager.getByID(army.armyid);
			obj.transform.parent =itemParent.transform;
			obj.name = "zzarmy" + army.armyid;  

			/*行为*/
			if(null != pos)//征战坐标不为空
			{
				float x = pos.x;
				float y = pos.y;

				obj.transform.localPosition = new Vector3(x,y,0);
				obj.transform.localScale = new Vector3(1,1,1);
			}else{
				Debug.LogWarning("征战场景 ： 设置征战军队图标时 坐标信息为NULL "+ army.armyid);
			}

			obj.GetComponentInChildren<UIDragCamera>().draggableCamera = cam;

			setPrefab(obj,army,toAttackedArmyId);

			obj = null;
		}
	}

	/// <summary>
	/// Walks children backwards because DestroyImmediate removes each one at once; a forward walk
	/// would skip the child after each removed one.
	/// </summary>
	public void clearArmyItems()
	{
		if(null != itemParent)
		{
			for(int i = itemParent.transform.childCount - 1 ; i >= 0 ; i --)
			{
				Transform child = itemParent.transform.GetChild(i);
				if(null != child && child.gameObject.name.StartsWith("zzarmy"))
				{
					DestroyImmediate(child.gameObject);
					child= null;
				}
			}
		}
	}

	/// <summary>
	/// Sets icon sprites and label colour. On the target army it also places and animates the arrow
	/// and centres the camera.
	/// </summary>
	private void setPrefab(GameObject obj,Army army,int whichToAttackID)
	{
		UISprite[] sps = obj.GetComponentsInChildren<UISprite>();
		foreach(UISprite sp in sps)
		{
			setArmyIcon(sp,army);
			sp.MakePixelPerfect();
		}

		UILabel label = obj.GetComponentInChildren<UILabel>();
		label.text = army.armyname;
		if(army.complete==1)
		{//已攻破的，黄色
			label.color = Color.yellow;
		}else{
			label.color = Color.white;
		}

		sps = null;
		label = null;

		// Ids of 0 or less never get the arrow.
		if(whichToAttackID>0 && whichToAttackID == army.armyid)
		{//把箭头放在相应图标的位置

			if(null == mArrowFlag)
			{
				return;
			}
			Vector3 v = obj.transform.localPosition;
			Debug.Log("			要打的是哪个："+ whichToAttackID +"			v="+v);
			mArrowFlag.transform.localPosition = new Vector3(v.x,v.y,v.z);	
			// While the guide runs (steps other than 10), the arrow sits 40 higher and at z
			// 999999.
			if(GuideDat.guideStep > 0 && GuideDat.guideStep != 10)
			{
				mArrowFlag.transform.localPosition = new Vector3(v.x,v.y+40,999999);	
			}

			UISpriteAnimation ua = mArrowFlag.GetComponent<UISpriteAnimation>();
			if(null== ua)
			{
				ua =mArrowFlag.gameObject.AddComponent<UISpriteAnimation>();
			}
			ua.namePrefix = "arrow";
			ua.framesPerSecond = 6;
			ua.loop = true;
			ua=null;
			// The camera target is clamped to about x -89.4..90, y -96..99. Example: an icon at
			// (-120, 150) moves the camera to (-89.37203, 99).
			float x = v.x;
			float y = v.y;

			//地图显示别移动 这是直接写死的 
			if(x<-90) {x = -89.37203f;}//左
			if(x >90)  { x=  90; }//右

			if(y<-97) {y = -96f;}//下
			if(y >100)  { y=  99; }//上


			initMapPosition(x,y);//这里是刚进场景强行设置图标move

		}
	}

	/// <summary>
	/// Background sprite name is a number. An unbeaten army shows "4" if not attackable (kings
	/// excepted), else its type. A beaten army shows its type. Example: unbeaten type 2 gives "2"
	/// if attackable, "4" if not. The flag sprite is left untouched.
	/// </summary>
	private void setArmyIcon(UISprite sp ,Army army)
	{

		int shuoming = 0;
		int color =0;
		if(army.complete==0) 
		{
			shuoming = 4;
			color = 10;
			//还没有打败的进行警示
			if(army.attackable==0 && army.type!=5)
			{
				shuoming=4;
			}else{
				shuoming = army.type;
			}
		}
		else
		{
			shuoming = army.type;
			color = 9;
		} 

		switch(sp.name)
		{
		case ARMY_Background:  sp.spriteName = +shuoming+""; break;
		case ARMY_spriteflag:  break;
		}
	}

	/// <summary>
	/// Drops atlas, font and texture references and destroys icon parts and textures. Destroy is
	/// deferred to the end of the frame, so the clearArmyItems call near the end still finds the
	/// zzarmy children and removes them at once.
	/// </summary>
	public void gc()
	{
		if(null != itemParent)
		{
			UISprite[] sps = itemParent.GetComponentsInChildren<UISprite>();
			foreach(UISprite sp in sps)
			{
				if(null != sp)
				{
					sp.atlas = null;
					sp.spriteName = null;
					GameObject.Destroy(sp.gameObject);
				}
			}
			sps = null;

			UILabel[] labels = itemParent.GetComponentsInChildren<UILabel>();
			foreach(UILabel label in labels)
			{
				if(null != label)
				{
					label.text = null;
					label.font = null;
					GameObject.Destroy(label.gameObject);
				}
			}
			labels = null;
		}

		atlas= null;

		UITexture[] uits = base.GetComponentsInChildren<UITexture>();
		for(int i =0,l=uits.Length; i< l; i++)
		{
			UITexture uit = uits[i];
			if(null != uit)
			{
				uit.mainTexture = null;
				uit.material = null;
				uit.shader = null;
				GameObject.Destroy(uit.gameObject);
			}
			uit = null;
		}
		uits = null;

		objMap = null;

		if(null != mArrowFlag)
		{
			mArrowFlag.atlas = null;
			mArrowFlag.spriteName = null;
		}
		mArrowFlag = null;

		clearArmyItems();
		itemParent = null;

		if(null != prefabZZArmy)
		{
			prefabZZArmy = null;
		}
	}

	/// <summary>
	/// Clears the shared army data so the next map entry starts empty.
	/// </summary>
	void OnDestroy()
	{
		fromFlag = 0;
		this.gc();

		if(null != ArmyInfoOfPower.getInstance())
		{
			ArmyInfoOfPower.getInstance().clear();
		}

		Debug.LogWarning(" 运行OnDestroy  CSUIZZMapControl");
	}



	void Update() 
	{
		// Consumes the latch once: success requests player info and redraws, failure just returns
		// to idle.
		if(FLAG == 0)
		{
			FLAG = -1;
			initPlayerInfo();
			initMap(powerid);
			//initMap其实就是 战报返回后，重新显示
		}else if(FLAG == 1){
			FLAG = -1;
		}

		if(rflag==1)
		{
			// Outside the guide (step -1) the key goes back to the selection; during the guide the
			// exit prompt appears instead.
			if(Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.X))
			{
				if(GuideDat.guideStep == -1)
				{
					this.rflag = -1;
					this.goBackToZZSelect ();
				}
				else
					ExitGame.getInstance().showExitGameTips(MainCityControl.objCommonTips);
			}
		}

	}

	/// <summary>
	/// Loading state 3 is set before s_loading is loaded asynchronously.
	/// </summary>
	public void goBackToZZSelect()
	{
		if(null != panelProgressbar)
		{
			panelProgressbar.SetActive(true);
		}
		CtrlLoading.stateToLoading = 3 ;
		StartCoroutine(loadLoading());
	}

	private void getLcdDpi()
	{
		lcdw =  Screen.width;
		lcdh =  Screen.height;
	}
 
	
	/// <summary>
	/// Computes drag edges, then clamps the panel position and clip centre to them. Example: screen
	/// 800x480, clip 1200x800 gives edgeLeft (1200 - 800) * 0.5 = 200, edgeRight -200, edgeTop
	/// -(800 - 480) * 0.5 = -160, edgeBottom 160.
	/// </summary>
	private void updateDragMovement() 
	{
		if(null != objPanel)
		{
			Transform t = objPanel.transform;
			
			getLcdDpi();			
			mapw = panel.clipRange.z;
			maph = panel.clipRange.w ;

			edgeLeft = (mapw-lcdw) *.5f;
			edgeRight = -edgeLeft;
			edgeTop = -(maph-lcdh) *0.5f;
			edgeBottom = -edgeTop;
		
			 // Any screen taller than 480 replaces the computed edges with fixed ones, and 960x640
			 // and 1136x640 then get their own values.
			 float ddd = Screen.height/480.0f;
			 if(ddd>1.0f)
			 {
                edgeLeft = 200;
                edgeRight = -200;
                edgeTop = -140;
                edgeBottom = 140;
			 }

			if (Screen.width == 960 && Screen.height == 640)
			{
				edgeLeft = 170;
                edgeRight = -170;
                edgeTop = -77;
                edgeBottom = 77;
			}
			else if (Screen.width == 1136 && Screen.height == 640)
			{
				edgeLeft = 140;
                edgeRight = -140;
                edgeTop = -95;
                edgeBottom = 95;
			}
			
	
			if(t.localPosition.x > edgeLeft) t.localPosition = new Vector3(edgeLeft,t.localPosition.y,t.localPosition.z);//回弹算法
			if(t.localPosition.x < edgeRight) t.localPosition = new Vector3(edgeRight,t.localPosition.y,t.localPosition.z);
			
			if(panel.clipRange.x<edgeRight) panel.clipRange = new Vector4(edgeRight,panel.clipRange.y,panel.clipRange.z,panel.clipRange.w);
			if(panel.clipRange.x>edgeLeft) panel.clipRange = new Vector4(edgeLeft,panel.clipRange.y,panel.clipRange.z,panel.clipRange.w);
			
			if(t.localPosition.y > edgeBottom) t.localPosition = new Vector3(t.localPosition.x,edgeBottom,t.localPosition.z);//回弹算法
			if(t.localPosition.y < edgeTop) t.localPosition = new Vector3(t.localPosition.x,edgeTop,t.localPosition.z);
			
			if(panel.clipRange.y>edgeBottom) panel.clipRange = new Vector4(panel.clipRange.x,edgeBottom,panel.clipRange.z,panel.clipRange.w);
			if(panel.clipRange.y<edgeTop) panel.clipRange = new Vector4(panel.clipRange.x,edgeTop,panel.clipRange.z,panel.clipRange.w);
		}
	}

	AsyncOperation  asynOper = null;
	/// <summary>
	/// Kept in a field so the running load operation stays referenced.
	/// </summary>
	private IEnumerator loadLoading()
	{
		asynOper = Application.LoadLevelAsync("s_loading");
		yield return asynOper;
	}

	/// <summary>
	/// The corpse mark is cleared before the request is sent, so a won corpse fight is reported
	/// once.
	/// </summary>
	private void isCorpse()
	{
		if(null != FightModel.getInstance() && FightModel.getInstance().isWinCorpse())
		{
			FightModel.getInstance().m.corpse = false;//已处理，尸体标记改为false吧
			CMDZhenZhanMap.cmdDefeatCorpse(1);
		}
	}

	private void isLostWar()
	{}
}

/// <summary>
/// Handles clicks on army icons and on the detail panel's buttons, choosing its action by its own
/// GameObject name. The detail UI and the clicked army id are static, so an icon click and a later
/// button click share them.
/// </summary>
public class ClickArmy : MonoBehaviour
{
	void Start()
	{
		// The first instance to start finds the detail UI by tag. initWidgets then replaces it
		// with Panel_Map's CtrlZZBattleScene detail UI when that component exists.
		if(null == detailUIMenu)
		{
			detailUIMenu = GameObject.FindGameObjectWithTag("zzmapdetail").GetComponent<CSBattleDetailUi>();

			initWidgets();
		}
	}

	public static void initWidgets()
	{
		GameObject go = GameObject.Find("Panel_Map");
		CtrlZZBattleScene s = go.GetComponent<CtrlZZBattleScene>();
		if(null!=s)
			detailUIMenu =s.objArmyDetailUI.GetComponent<CSBattleDetailUi>();
		
		go=null;
		s = null;
	}

	private Vector3 orginLocalScale;
	public static CSBattleDetailUi detailUIMenu;

	/// <summary>
	/// Result states for FLAG, written by the callbacks and consumed by Update. FLAG holds one
	/// state at a time and is compared with ==.
	/// </summary>
	public const int F_NONE = 0;
	public static readonly int F_GOTO_MAIN = 16;//强制征战时，跳转到主城
	public static readonly int F_INIT_DATA = 1<<5;//初始化 这里的信息
	public static readonly int F_ATTACK_OK = 1<<0;//攻占成功，进入进度条场景
	public static readonly int F_ATTACK_FAIL = 1<<1;//攻占失败，原地不动，弹出提示
	private const int F_REPORT_OK = 1<<2;//战报成功
	private const int F_REPORT_FAIL = 1<<3;
	public static int FLAG = F_NONE;
	public static string reason = string.Empty;

	void Update()
	{
		// On success, clears the static detail reference, marks the fight as entered from the
		// campaign and loads s_loading with state 5.
		if(FLAG == F_ATTACK_OK)
		{
			ClickArmy.FLAG = F_NONE;
			ClickArmy.detailUIMenu = null;
			CtrlZZBattleScene.fromFlag = 0;
			FightModel.getInstance().fromFlag = 2;//从征战模式跳进去
			CtrlLoading.stateToLoading = 5 ;
			StartCoroutine(loadLoadingScene());
		}

		if(FLAG == F_REPORT_OK)
		{
			ClickArmy.FLAG = F_NONE;
			CSBattleReport report = detailUIMenu.panelReportList.GetComponent<CSBattleReport>();
			detailUIMenu.panelReportList.SetActive(true);
			report.setReportVisble();
			detailUIMenu.setGone();
		}

		// Both failures hide the progress bar and detail panel and show the server's reason.
		if(FLAG == F_REPORT_FAIL || FLAG == F_ATTACK_FAIL)
		{
			ClickArmy.FLAG = F_NONE;
			closeProgress();
			detailUIMenu.setGone();
			MainCityControl.showTips(string.Empty+reason);
		}
	}

	/// <summary>
	/// Enlarges the object 1.2 times for 0.2 seconds; ClickRelease restores the scale and then
	/// acts.
	/// </summary>
	private void OnClick()
	{
		Debug.Log("     征战点击了：   "+ gameObject.name+"    * " + transform.parent.gameObject.name);

		orginLocalScale = gameObject.transform.localScale;
		gameObject.transform.localScale = new Vector3(orginLocalScale.x *1.2f,orginLocalScale.y*1.2f,1);
		Invoke("ClickRelease",0.2f);
	}

	void ClickRelease()
	{
		gameObject.transform.localScale = orginLocalScale;
		doButtonClick();
	}

	public static void showProgress()
	{
		if(null!= detailUIMenu)
		{
			detailUIMenu.panelProgresssbar.SetActive(true);
		}
	}

	private void closeProgress()
	{
		if(null!= detailUIMenu)
		{
			detailUIMenu.panelProgresssbar.SetActive(false);
		}
	}

	/// <summary>
	/// Set when an icon is clicked, read by the attack or report button, then reset to 0.
	/// </summary>
	private static int clickarmyID;
	private void doButtonClick()
	{
		if(gameObject.name == "btnAttack")//战斗按钮 
		{
			Army army = ArmyInfoOfPower.getInstance().getArmyByArmyID(clickarmyID);
			if(null != army)
			{
				showProgress();
				Attack(army);
			}else{
				Debug.LogWarning(" ERROR: army is null ,btnAttack  in class ClickArmy");
			}
			clickarmyID = 0;
		}
		else if(gameObject.name == "btnReport")
		{
			Army army = ArmyInfoOfPower.getInstance().getArmyByArmyID(clickarmyID);
			if(null != army)
			{
				DParserZhenZhang.getInstance().handler += reportCallBack;
				CMDZhenZhanMap.cmdGetPKReportList(army.armyid);
			}else{
				Debug.LogWarning(" ERROR: army is null ,btnReport  in class ClickArmy");
			}
			clickarmyID = 0;
		}else if(gameObject.name == "close")
		{
			detailUIMenu.setGone();
			if(null!= detailUIMenu.panelReportList && detailUIMenu.panelReportList.activeSelf== true)
			{
				detailUIMenu.panelReportList.SetActive(false);
			}
		}
		else{

			// Parent "zzarmy12" gives "12", then id 12. A non-numeric name throws and is logged.
			// An id of 0 or less keeps the previous clickarmyID.
			try{
				string sid= transform.parent.gameObject.name.Substring("zzarmy".Length);
				int intid = int.Parse(sid);
				Debug.Log("armyid:"+intid);
				if(intid>0)
				{
					clickarmyID = intid;
				}

				if(null!= detailUIMenu)
				{
					detailUIMenu.setVisble(clickarmyID);
				}else{
					Debug.LogError("点击ARMY ERROR 二 级UI NULL");
				}
			}catch(Exception e)
			{
				Debug.LogError("点击ARMY ERROR \n"+ e.StackTrace);
			}
		}
	}

	/// <summary>
	/// Static, so it can be called without a ClickArmy; the callback writes the shared FLAG.
	/// </summary>
	public static void Attack(Army army)
	{
		DParserZhenZhang.getInstance().handler += attackCallBack;
		CMDZhenZhanMap.cmdAttack(army,false);
	}

	static void attackCallBack(int h,int r,System.Object obj)
	{
		DParserZhenZhang.getInstance().handler -= attackCallBack;

		if(r==0)
		{
			FLAG= F_ATTACK_OK;
		}
		else{
			FLAG = F_ATTACK_FAIL;
			reason = (string)obj;
		}
	}

	/// <summary>
	/// FLAG is static, so whichever ClickArmy runs Update next handles the report result.
	/// </summary>
	void reportCallBack(int h,int r,System.Object obj)
	{
		DParserZhenZhang.getInstance().handler -= reportCallBack;
		
		if(r==0)
		{
			FLAG= F_REPORT_OK;
		}
		else{
			FLAG = F_REPORT_FAIL;
			reason = (string)obj;
		}
	}

	AsyncOperation  asynOper = null;
	private IEnumerator loadLoadingScene()
	{
		asynOper = Application.LoadLevelAsync("s_loading");
		yield return asynOper;
	}
}

/// <summary>
/// Icon click handler for the other battle scene: parses the id from the parent's "zzarmy" name and
/// passes it to CtrlBattleScene11. ctrlBattle is static and found once. A non-numeric name makes
/// int.Parse throw, uncaught.
/// </summary>
public class ClickArmy11 : MonoBehaviour
{
	void Start()
	{
		if(null == ctrlBattle)
		{
			GameObject go = GameObject.Find("UI_ZZ_detail");
			ctrlBattle = go.GetComponent<CtrlBattleScene11>();
			go = null;
		}
	}

	private static CtrlBattleScene11 ctrlBattle;

	private void OnClick()
	{
		Debug.Log(" 征战11，item  onClick    "+ transform.parent.gameObject.name);
		string sid= gameObject.transform.parent.gameObject.name.Substring("zzarmy".Length);
		int intid= int.Parse(sid);
		CtrlBattleScene11.currentIndex = intid;

		if(null != ctrlBattle)
		{
			ctrlBattle.setTopPanelContent(intid);
		}
	}
}
