/*
 * Replays a recorded battle as animation in a Unity scene, driven by a small state machine. Update
 * adds the frame time to a shared clock and calls the handler registered for the current state.
 * The init state reads the battle report from FightModel, fills the UI labels, builds one team per
 * formation entry and turns the report into a queue of AnimationCollection steps. The playing
 * state advances that queue whenever the front step's time, scaled by animationSpeed, has passed
 * and no attacker is still moving, while it draws soldiers, skill lights and floating numbers.
 * When the queue empties, the result dialog is shown, and its buttons can replay, skip or load the
 * next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PkSoldierContainerControl : MonoBehaviour
{

	/// <summary>
	/// State ids used as keys into stateProcs; initRegsiterStateProc registers handlers for ids 1
	/// to 6, and STATE_SOLDIER has no entry in the dictionary.
	/// </summary>
	public const int STATE_SOLDIER = 0;

	public const int STATE_INIT = 1;
	public const int STATE_BEGIN_PLAY = 2;
	public const int STATE_PLAYING = 3;
	public const int STATE_END_PLAY = 4;
	public const int STATE_WAIT = 5;
	public const int STATE_WAIT_EXITING = 6;
	
	/// <summary>
	/// Starts at STATE_INIT; Update indexes stateProcs with this value, so the dictionary must hold
	/// a handler for whatever state is set here.
	/// </summary>
	private int _state = 1;

	private int row = 4;
	private int col = 4;

	public List<PkSoldierTeam> teams { get; set; }

	/// <summary>
	/// Multiplier applied to every step duration before it is compared with time, so a larger value
	/// plays slower: 2 in normal mode, 1 in fast mode.
	/// </summary>
	public float animationSpeed { get; set; }

	/// <summary>
	/// 0 means normal speed (animationSpeed 2), 1 means fast (animationSpeed 1); onBtnSpeed flips
	/// between them.
	/// </summary>
	private int SpeedMode = 0;

	/// <summary>
	/// Counts frames in updateAnimationAction during which the front action's team was not playing
	/// its animation; a step is only attempted once it passes 20.
	/// </summary>
	private int paycount;

	public string battleMessage { get; set; }

	public string report { get; set; }

	/// <summary>
	/// The report with its first two ';' segments removed; this is what initAnimationAction parses
	/// into animation steps.
	/// </summary>
	public string animationReport { get; set; }

	public FightFormation formation { get; set; }

	public string actionAnimation { get; set; }

	public FightAnimation animation { get; set; }

	public List<FightAction> actions { get; set; }
	public List<FightActionCmd> actionCmds { get; set; }

	public List<AnimationAction> animationActions { get; set; }

	public List<AnimationCollection> animations { get; set; }
	public List<SkillAnimation> skillAnimList { get; set; }

	public List<AlphaAnim> noGameObjects { get; set; }

	/// <summary>
	/// Maps each state id to the handler Update calls once per frame.
	/// </summary>
	Dictionary<int, StateProc> stateProcs;

	/// <summary>
	/// Seconds since the last step was consumed; steps subtract their scaled duration so any
	/// leftover carries into the next step.
	/// </summary>
	public float time;

	public GameObject dlgResult { get; set; }

	public GameObject dlgRotateProgress { get; set; }

	public UILabel labelSpeed;

	public UISprite bgText;

	AsyncOperation asyncOper;
	
	private delegate void StateProc();

    public float roleOffsetX = 0.0F;

    public float roleOffsety = 0.0F;

	public int NumOffsetX = -350;
	public int NumOffsetY = -70;

	public int LightOffsetX = 0;
	public int LightOffsety = 0;

	public int worldOffsetX = -350;
	public int worldOffsetY = -70;

	/// <summary>
	/// Static reference to the instance whose Start ran most recently.
	/// </summary>
	public static PkSoldierContainerControl pscc;

	void Start(){
		pscc = this;


		init();
	}
	
	void Update()
	{
		time = time + Time.deltaTime;
		
		// Throws if _state has no registered handler, so state changes must use ids present in
		// stateProcs.
		stateProcs[_state]();
	}
	
	public void init() {
		// The state is set before the dictionary is rebuilt and its handler is called at once, so
		// the init work happens in the same frame as Start. onStateInit then moves to
		// STATE_BEGIN_PLAY.
		_state = STATE_INIT;
		
		// A new dictionary is built on each call, so calling init again does not hit duplicate
		// keys in Add.
		initStateProcs();
		
		stateProcs[_state]();
	}

	/// <summary>
	/// Resets the per-battle lists and clock; skillAnimList and noGameObjects are created
	/// separately by initLights and initNo, later in onStateInit.
	/// </summary>
	public void initData() {

		this.teams = new List<PkSoldierTeam>();
		
		this.animationActions = new List<AnimationAction>();
		this.animations = new List<AnimationCollection>();

		this.SpeedMode = 0;
		// Normal speed: every step's duration is doubled.
		this.animationSpeed = 2;

		this.time = 0;
		
	}
	
	public void initUI() {
		
		this.initUIData();
		
		this.initUILayout();
		
	}
	
	public void initUIData() {
		// Fills the name, loss and reward labels from the current FightModel and keeps only one of
		// the two result images. GameObject.Find only returns active objects, so each label is
		// skipped if it is missing or hidden.
		FightModelM ipfmodem = FightModel.getInstance().m;

		
		GameObject LabelAttackerName = GameObject.Find("AttackerName");
		if(LabelAttackerName != null) {
			UILabel AttackerNameLabel = LabelAttackerName.GetComponent<UILabel>();
			// Level and name are joined with no separator, e.g. level 12 gives "Lv12" followed by
			// the name.
			AttackerNameLabel.text = "Lv"+ipfmodem.attacker.playerlevel+ipfmodem.attacker.playername;
		}
		
		GameObject LabelDefenderName = GameObject.Find("DefenderName");
		if(LabelDefenderName != null) {
			UILabel DefenderNameLabel = LabelDefenderName.GetComponent<UILabel>();
			DefenderNameLabel.text = "Lv"+ipfmodem.defender.playerlevel+ipfmodem.defender.playername;
		}
		
		GameObject labelDlgLabelAttacker = GameObject.Find("DlgLabelAttacker");
		if(labelDlgLabelAttacker){
			UILabel labelDlgLabelAttackerComponent = labelDlgLabelAttacker.GetComponent<UILabel>();
			labelDlgLabelAttackerComponent.text = "我方损失:"+ipfmodem.battlereport.attlost;
		}
		
		GameObject labelDlgLabelDefender = GameObject.Find("DlgLabelDefender");
		if(labelDlgLabelDefender){
			UILabel labelDlgLabelDefenderComponent = labelDlgLabelDefender.GetComponent<UILabel>();
			labelDlgLabelDefenderComponent.text = "敌方损失:"+ipfmodem.battlereport.deflost;
		}
		
		GameObject labelDlgLabelBonus = GameObject.Find("DlgLabelBonus");
		if(labelDlgLabelBonus){
			UILabel labelDlgLabelBonusComponent = labelDlgLabelBonus.GetComponent<UILabel>();	
			if(labelDlgLabelBonusComponent){
				labelDlgLabelBonusComponent.text = "战利品:"+ipfmodem.getReward();
			}
		}

		GameObject  sprattackerResultText = GameObject.Find("DlgSprResultText");
		GameObject  sprdefenderResultText1 = GameObject.Find("DlgSprResultText1");

		// Only one result image stays. When winside is 1 the second image is removed; otherwise
		// the first one is removed. An object that Find cannot return, such as one already removed
		// or inside an inactive dialog, is skipped.
		if(ipfmodem.battlereport.winside == 1){
			UITexture texture1 = sprdefenderResultText1 != null ? sprdefenderResultText1.GetComponent<UITexture>() : null;
			if(null != texture1)
			{
				texture1.mainTexture = null;
				texture1.material = null;
				texture1.shader = null;
				Destroy(texture1.gameObject);
			}
			
		}else{
			UITexture texture = sprattackerResultText != null ? sprattackerResultText.GetComponent<UITexture>() : null;
			if(null != texture)
			{
				texture.mainTexture = null;
				texture.material = null;
				texture.shader = null;
				Destroy(texture.gameObject);
			}
		}

		sprdefenderResultText1 = null;
		sprattackerResultText = null;
	}

	public void initUILayout() {
		// Caches the speed button's label and "bgText" sprite and puts the button back to normal
		// speed. The three position reads and writes store the same localPosition back.
		ConfigBattlePk configBattlePk = ConfigBattlePk.getInstance();
		
		GameObject objPkTitleContainer = GameObject.Find("PkTitleContainer");
		
		if(objPkTitleContainer != null) {
		}
		
		GameObject objBtnSpeed = GameObject.Find("BtnSpeed");
		
		if(objBtnSpeed != null) {
			Vector3 localPosition = objBtnSpeed.transform.localPosition;

			objBtnSpeed.transform.localPosition = localPosition;

			if(labelSpeed == null){
				// Takes the first UILabel found under the button; the cached value survives until
				// clear sets labelSpeed to null.
				labelSpeed = objBtnSpeed.GetComponentInChildren<UILabel>();
			}

			UISprite[] sprites = objBtnSpeed.GetComponentsInChildren<UISprite>();

			if(bgText == null){
				// Picks the child sprite whose GameObject is named exactly "bgText"; if none
				// matches, bgText stays null and the speed sprite is never switched.
				for(int i = 0; i < sprites.Length; i++) {
					if(sprites[i].gameObject.name.Equals("bgText")) {
						bgText = sprites[i];
						break;
					}
				}
			}

			if(bgText != null){
				bgText.spriteName = "normal";
			}

			if(labelSpeed != null){
				labelSpeed.text = string.Empty;
			}
			
			// Resets to normal speed here as well, so a replay always starts at speed 2 when the
			// button is present.
			SpeedMode = 0;
			animationSpeed = 2;
		}
		
		
		GameObject objBtnReplay = GameObject.Find("BtnReplay");
		
		if(objBtnReplay != null) {
			Vector3 localPosition = objBtnReplay.transform.localPosition;
			
			objBtnReplay.transform.localPosition = localPosition;
		}
		
		GameObject objBtnResult = GameObject.Find("BtnResult");
		
		if(objBtnResult != null) {
			Vector3 localPosition = objBtnResult.transform.localPosition;
			
			objBtnResult.transform.localPosition = localPosition;
		}
		
	}

	public void initTestData() {
		
	}

	private void initStateProcs() {
		// Called only from init; onBtnReplay reuses the existing dictionary.
		stateProcs = new Dictionary<int, StateProc>();
		initRegsiterStateProc();
	}

	private void initRegsiterStateProc() {
		stateProcs.Add(STATE_INIT, new StateProc (onStateInit));
		stateProcs.Add(STATE_BEGIN_PLAY, new StateProc(onStateBeginPlay));
		stateProcs.Add(STATE_PLAYING, new StateProc(onStatePlaying));
		stateProcs.Add(STATE_END_PLAY, new StateProc(onStateEndPlay));
		stateProcs.Add(STATE_WAIT, new StateProc(onStateWait));
		stateProcs.Add(STATE_WAIT_EXITING, new StateProc(onStateWaitExiting));
	}
	
	public void initResultDialog() {
		// The dialog is looked up only while it is still active and the reference is then kept,
		// because Find cannot return it after SetActive(false). displayResultDialog relies on this
		// cached reference.
		if(dlgResult == null) {
			dlgResult = GameObject.Find("DlgResult");
		}
		
		if(dlgResult != null) {
			dlgResult.SetActive(false);
		}

		dlgRotateProgress = GameObject.Find("SprRotateProgress");

		if(dlgRotateProgress){
			dlgRotateProgress.SetActive(false);
		}
	}

	/// <summary>
	/// Sets the role drawing offset for a soldier type from 1 to 21; any other value, including the
	/// 0 left by a failed parse in initTeamSoldiers, leaves the offset at 0,0.
	/// </summary>
	public void initRoleOffsetPosition(int temp) {
		roleOffsetX = 0f;
		roleOffsety = 0f;

		switch(temp) {
		case 1:
			roleOffsetX = -350f;
			roleOffsety = -60f;
			break;
		case 2:
			roleOffsetX = -325f;
			roleOffsety = -40f;
			break;
		case 3:
			roleOffsetX = -330f;
			roleOffsety = -40f;
			break;
		case 4:
			roleOffsetX = -315f;
			roleOffsety = -45f;
			break;
		case 5:
			roleOffsetX = -320f;
			roleOffsety = -50f;
			break;
		case 6:
			roleOffsetX = -320f;
			roleOffsety = -65f;
			break;
		case 7:
			roleOffsetX = -315f;
			roleOffsety = -40f;
			break;
		case 8:
			roleOffsetX = -310f;
			roleOffsety = -55f;
			break;
		case 9:
			roleOffsetX = -345f;
			roleOffsety = -35f;
			break;
		case 10:
			roleOffsetX = -355f;
			roleOffsety = -40f;
			break;
		case 11:
			roleOffsetX = -360f;
			roleOffsety = -50f;
			break;
		case 12:
			roleOffsetX = -360f;
			roleOffsety = -40f;
			break;
		case 13:
			roleOffsetX = -385f;
			roleOffsety = -45f;
			break;
		case 14:
			roleOffsetX = -370f;
			roleOffsety = -40f;
			break;
		case 15:
			roleOffsetX = -390f;
			roleOffsety = -55f;
			break;
		case 16:
			roleOffsetX = -370f;
			roleOffsety = -60f;
			break;
		case 17:
			roleOffsetX = -400f;
			roleOffsety = -45f;
			break;
		case 18:
			roleOffsetX = -430f;
			roleOffsety = -55f;
			break;
		case 19:
			roleOffsetX = -390f;
			roleOffsety = -35f;
			break;
		case 20:
			roleOffsetX = -390f;
			roleOffsety = -20f;
			break;
		case 21:
			roleOffsetX = -370f;
			roleOffsety = -50f;
			break;
		}
	}
	
	/// <summary>
	/// Builds one GeneralFZ soldier for the team and a flag object parented to this container. The
	/// soldier type depends on the side, taken from the position number. Positions up to 20 give
	/// type 1 to 9. Higher positions give type 10 to 21. For example, position 12 with soldierName
	/// 23 gives 23 % 9 = 5, so type 6 and offset (-320, -65). Position 25 with the same name gives
	/// 23 % 12 = 11, then 12 + 9 = 21.
	/// </summary>
	public void initTeamSoldiers(PkSoldierTeam team, string soldierName, float x, float y, float w, float h, bool hflip = false, bool vflip = false) {
		
		int row = 2;
		int col = 2;
		float vx = 48;
		float vy = 48;
		
		float cx = x;
		float cy = y;

		int type = 0;

		// A non-numeric posi or soldierName is swallowed here and leaves type 0. The int.Parse of
		// team.posi in the initData call below has no guard, so posi must still be numeric.
		try {
			if(int.Parse(team.posi) <= 20){
				// Mathf.Abs keeps negative ids in range: -5 % 9 is -5, which becomes 5 and then
				// type 6.
				type = Mathf.Abs(int.Parse(soldierName) % 9)+1;
			}
		} catch(Exception) {
		}
		
		try {
			if(int.Parse(team.posi) > 20){
				type = Mathf.Abs(int.Parse(soldierName) % 12)+1;
				type = type + 9;
			}
		} catch(Exception) {
		}
		
		initRoleOffsetPosition(type);
		
		GeneralFZ soldier = new GeneralFZ();
		soldier.initData(cx, cy, roleOffsetX, roleOffsety, w, h, hflip, vflip, int.Parse(team.posi),type);
		
		team.soldiers.Add(soldier);
		
		// Each call replaces team.flag with a new object.
		team.flag = new GameObject();
		
		team.flag.transform.parent = this.gameObject.transform;
		// Placed 32 units above the soldier and slightly toward the camera (z -0.01).
		team.flag.transform.localPosition = new Vector3(cx, cy + 32, -0.01f);
		
		MeshRenderer renderer = team.flag.AddComponent<MeshRenderer>();
		MeshFilter filter = team.flag.AddComponent<MeshFilter>();
		
		team.flag.layer = this.gameObject.layer;
		
		// A negative scale mirrors the flag, so defenders, created with hflip true, face the other
		// way.
		team.flag.transform.localScale = new Vector3(hflip? -30f:30f, vflip? -36f:36f, 1);
		
	}

	public void initBattleReport() {
		// Keeps the full report string for FightFormation.parse in initTestReport; only the
		// animation part is cut out below.
		report = FightModel.getInstance().m.battlereport.report;
		
		// Empty segments are dropped, so "a;;b;c;d" gives a, b, c and d, and animationReport
		// becomes "c;d;". A report with fewer than three segments leaves animationReport empty.
		string[] reportAttackers = report.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
		
		this.animationReport = string.Empty;
		for(int h = 2; h < reportAttackers.Length; h++)
		{
			this.animationReport += reportAttackers[h] + ";";
		}
	}

	public void initTestReport() {
		// Builds one PkSoldierTeam per attacking and defending formation entry. Field info[0]
		// becomes the name, info[3] the id and soldier type source, info[4] the maximum troops and
		// info[5] the current troops. The map position comes from formation.positions keyed by
		// posi. Teams are added after initData has created the teams list.
		formation = new FightFormation();
		formation.parse(this.report);
		ConfigBattlePk configBattlePk = ConfigBattlePk.getInstance();
		for(int i = 0; i < formation.attackTeams.Count; i++) {
			PkSoldierTeam team = new PkSoldierTeam();
			
			string id = formation.attackTeams[i].info[0];
			string sid= formation.attackTeams[i].info[3];
			string posi = formation.attackTeams[i].posi;
			float x = formation.positions[posi].x;
			float y = formation.positions[posi].y;
			
			team.name = id;
			team.id = sid;
			team.posi = posi;
			team.troopsCount = 1;
			team.troopsDisplayCount = 1;
			team.currentTroops = int.Parse(formation.attackTeams[i].info[5]);
			team.maxTroops = int.Parse(formation.attackTeams[i].info[4]);

			// Soldier size is 16 scaled by the configured LCD scale on each axis.
			float w = (float)16 * (configBattlePk.lcdScale.x);
			float h = (float)16 * (configBattlePk.lcdScale.y);
			
			initTeamSoldiers(team, sid, x, y, w, h);
			
			teams.Add(team);
		}
		
		for(int i = 0; i < formation.defendTeams.Count; i++) {
			PkSoldierTeam team = new PkSoldierTeam();
			
			string id = formation.defendTeams[i].info[0];
			string sid= formation.defendTeams[i].info[3];
			string posi = formation.defendTeams[i].posi;
			float x = formation.positions[posi].x;
			float y = formation.positions[posi].y;
			
			team.name = id;
			team.id = sid;
			team.posi = posi;
			team.troopsCount = 1;
			team.troopsDisplayCount = 1;
			team.currentTroops = int.Parse(formation.defendTeams[i].info[5]);
			team.maxTroops = int.Parse(formation.defendTeams[i].info[4]);
			
			float w = (float)16 * (configBattlePk.lcdScale.x);
			float h = (float)16 * (configBattlePk.lcdScale.y);
			
			// Defenders are created with hflip true, mirroring their flag.
			initTeamSoldiers(team, sid, x, y, w, h, true);
			
			teams.Add(team);
		}
	}

	public void initAnimationAction() {

		actionAnimation = "FI_GJ|12|22|SK_PT|22|FI_SH|223|22|FI_SQ|25|12|FI_SQ|25;"
						 +"FI_GJ|22|12|SK_PT|12|FI_SH|8|12|FI_SQ|25|22|FI_SQ|25;"
						 +"FI_GJ|14|22|SK_PT|22|FI_SH|77|14|FI_SQ|25;"
						 +"FI_GJ|25|12|SK_PT|12|FI_SH|14|12|FI_SQ|25|25|FI_SQ|25;"
						 +"FI_GJ|15|25|SK_PT|25|FI_SH|300|15|FI_SQ|25;"
						 +"FI_GJ|28|12|SK_PT|12|FI_SH|15|12|FI_SQ|25|28|FI_SQ|25;"
						 +"FI_GJ|18|28|SK_PT|28|FI_SH|137|28|FI_SQ|25|18|FI_SQ|25;"
						 +"FI_ZF|12|28|SK_MJZX|28|FI_SH|91|12|ST_JS|FI_CS;"
						 +"FI_GJ|28|12|SK_PT|12|FI_SH|1|12|FI_SQ|25|28|FI_SQ|25;"
						 +"FI_GJ|14|28|SK_PT|28|FI_SH|72|14|FI_SQ|25;";
	
		actionAnimation = actionAnimation + actionAnimation;
		
		animation = new FightAnimation();
		// Only animationReport is parsed here; actionAnimation is assigned above but not read in
		// this method.
		animation.parse(animationReport);
		
		// Turns each FightAction into a sequence of AnimationCollection steps appended to
		// animations, in command order. An attack command adds one 0.5 s step. A damage command
		// adds a 0.2 s skill-effect step and a 0.2 s step holding the troop loss and the falling
		// number. A morale decrease adds a 0.2 s step. A skill adds a 0.5 s step with tips and
		// effect. Every action ends with an empty 0.5 s pause step.
		foreach(FightAction action in animation.actions) {
			foreach(FightActionCmd actionCmd in action.actionCmds) {
				
				if(actionCmd.isFightAttack()) {
					// This local collection shares its name with the animation field; inside this
					// block it refers to the collection being built.
					AnimationCollection animation = new AnimationCollection(actionCmd.values[0], action.defenderPosi);

					AnimationAction actionAttack = new AnimationAction();
					
					actionAttack.type = AnimationAction.ANIMATION_ACTION_CONTROL; //攻击
					actionAttack.posi = actionCmd.values[0]; //"4" attacker position;
					actionAttack.defPosi = action.defenderPosi; //"25" defender position;
					actionAttack.time = 0.5f;
					
					// updateAnimation reads the collection's time, not the action's; at normal
					// speed 0.5 means at least one second after the attacker has arrived.
					animation.time = 0.5f;

					animation.actions.Add(actionAttack);
					
					animations.Add(animation);
				}
				
				if(actionCmd.isFightDamage()) {
					AnimationCollection effectAni = new AnimationCollection(action.attackerPosi,action.defenderPosi);
					effectAni.time = 0.2f;
					AnimationAction EffectActionAttack = new AnimationAction();
					EffectActionAttack.type = AnimationAction.ANIMATION_ACTION_SKILL_EFFECT; //技能添加
					EffectActionAttack.posi = actionCmd.values[0];
					EffectActionAttack.defPosi = action.defenderPosi;
					
					EffectActionAttack.name = "SK_PT";
					EffectActionAttack.skillName = "SK_PT";
					
					effectAni.actions.Add(EffectActionAttack);
					animations.Add(effectAni);

					// The troop loss (type 2) and the falling number (type 34) go into one
					// collection, so setActionData runs both in the same frame.
					AnimationCollection actionCollection = new AnimationCollection(actionCmd.values[0], action.defenderPosi);
					actionCollection.time = 0.2f;
					AnimationAction actionAttack = new AnimationAction();
					actionAttack.type = 2; //减少血量
					actionAttack.posi = actionCmd.values[0];//4 defender position;
					actionAttack.defPosi = action.defenderPosi;//4 defender position;
					actionAttack.data = actionCmd.values[1]; //"28" damage value;
					actionAttack.time = 0.5f;

					actionCollection.actions.Add(actionAttack);

					AnimationAction actionAttack1 = new AnimationAction();
					actionAttack1.type = 34; //减少血量
					actionAttack1.posi = actionCmd.values[0];//4 defender position;
					actionAttack1.defPosi = action.defenderPosi;//4 defender position;
					actionAttack1.data = actionCmd.values[1]; //"28" damage value;
					actionAttack1.time = 0.1f;

					actionCollection.actions.Add(actionAttack1);
					
					animations.Add(actionCollection);
				}
				
				if(actionCmd.isFightMoraleDecrease()) {
					AnimationCollection moralAni = new AnimationCollection(actionCmd.values[0],action.defenderPosi);
					moralAni.time = 0.2f;
					AnimationAction actionAttack = new AnimationAction();
					actionAttack.type = AnimationAction.ANIMATION_ACTION_NUM_CONTROL_CHANGMORAL; //减少士气
					actionAttack.posi = actionCmd.values[0];
					actionAttack.data = actionCmd.values[1];
					actionAttack.time = 0.1f;
					
					moralAni.actions.Add(actionAttack);
					animations.Add(moralAni);
				}
				
				if(actionCmd.isSkill()) {
					AnimationCollection SKillAni = new AnimationCollection(action.attackerPosi,action.defenderPosi);
					SKillAni.time = 0.5f;
					AnimationAction actionAttack = new AnimationAction();
					actionAttack.type = AnimationAction.ANIMATION_ACTION_SKILL_TIPS; //技能文本
					actionAttack.posi = action.attackerPosi;
					actionAttack.name = actionCmd.cmd;
					actionAttack.skillName = actionCmd.skillName;
					
					AnimationAction actionAttack1 = new AnimationAction();
					actionAttack1.type = AnimationAction.ANIMATION_ACTION_SKILL_EFFECT; //技能添加
					actionAttack1.posi = action.defenderPosi;
					actionAttack1.name = actionCmd.cmd;
					actionAttack1.skillName = actionCmd.skillName;
					
					SKillAni.actions.Add(actionAttack);
					SKillAni.actions.Add(actionAttack1);
					
					animations.Add(SKillAni);
				}
				
			}

			// An empty step that only holds the queue for 0.5 × animationSpeed seconds between
			// actions.
			AnimationCollection overAttackCollection = new AnimationCollection(action.attackerPosi,action.defenderPosi);
			overAttackCollection.time = 0.5f;
			
			animations.Add(overAttackCollection);
		}
	}
	
	public void initTestAction() {

		actionAnimation = "FI_GJ|12|22|SK_PT|22|FI_SH|223|22|FI_SQ|25|12|FI_SQ|25;"
						 +"FI_GJ|22|12|SK_PT|12|FI_SH|8|12|FI_SQ|25|22|FI_SQ|25;"
						 +"FI_GJ|14|22|SK_PT|22|FI_SH|77|14|FI_SQ|25;"
						 +"FI_GJ|25|12|SK_PT|12|FI_SH|14|12|FI_SQ|25|25|FI_SQ|25;"
						 +"FI_GJ|15|25|SK_PT|25|FI_SH|300|15|FI_SQ|25;"
						 +"FI_GJ|28|12|SK_PT|12|FI_SH|15|12|FI_SQ|25|28|FI_SQ|25;"
						 +"FI_GJ|18|28|SK_PT|28|FI_SH|137|28|FI_SQ|25|18|FI_SQ|25;"
						 +"FI_ZF|12|28|SK_MJZX|28|FI_SH|91|12|ST_JS|FI_CS;"
						 +"FI_GJ|28|12|SK_PT|12|FI_SH|1|12|FI_SQ|25|28|FI_SQ|25;"
						 +"FI_GJ|14|28|SK_PT|28|FI_SH|72|14|FI_SQ|25;";
		
		actionAnimation = actionAnimation + actionAnimation;
		
		animation = new FightAnimation();
		// Parses the fixed string into the actions and actionCmds lists consumed by updateAction
		// and updateActionCmd.
		animation.parse(actionAnimation);
		
		actions = new List<FightAction>();
		actionCmds = new List<FightActionCmd>();
		
		foreach(FightAction action in animation.actions) {
			action.time = 1f;
			actions.Add(action);
			foreach(FightActionCmd actionCmd in action.actionCmds) {
				// The command time is scaled when it is built, so a later speed change does not
				// affect commands already queued; updateActionCmd compares time with this value
				// unscaled.
				actionCmd.time = 0.5f*animationSpeed;
				actionCmds.Add(actionCmd);
			}	
		}
	}

	private void initLights() {
		// Holds the skill light animations started by initLightTest; updateLight removes each one
		// once it stops playing.
		skillAnimList = new List<SkillAnimation>();
	}

	/// <summary>
	/// Sets LightOffsetX and LightOffsety for a light animation name. Names not listed keep the
	/// default (-350, -70); for example, "SK_PT" gives (-355, 10). lightName must not be null,
	/// since Equals is called on it.
	/// </summary>
	public void initLightDataXY(string lightName) {
		LightOffsetX = -350;
		LightOffsety = -70;
		
		if (lightName.Equals("COMMON"))
		{ 
			LightOffsetX = -350;
			LightOffsety = -70;
		}
		else if (lightName.Equals("FI_BJ"))
		{
			LightOffsetX = -350;
			LightOffsety = -70;
		}
		else if (lightName.Equals("FI_DD"))
		{
			LightOffsetX = -350;
			LightOffsety = -70;
		}
		else if (lightName.Equals("FI_FJ"))
		{
			LightOffsetX = -350;
			LightOffsety = -70;
		}
		else if (lightName.Equals("FI_HB"))
		{
			LightOffsetX = -350;
			LightOffsety = -70;
		}
		else if (lightName.Equals("FI_SB"))
		{
			LightOffsetX = -350;
			LightOffsety = -70;
		}
		
		else if (lightName.Equals("SK_BSFZ"))
		{
			LightOffsetX = -360;
			LightOffsety = -70;
		}
		
		else if (lightName.Equals("SK_CQZR"))
		{
			LightOffsetX = -350;
			LightOffsety = -70;
		}
		else if (lightName.Equals("SK_DCJS"))
		{
			LightOffsetX = -355;
			LightOffsety = 0;
		}
		else if (lightName.Equals("SK_FKWZ"))
		{
			LightOffsetX = -355;
			LightOffsety = -45;
		}
		else if (lightName.Equals("SK_FSFJ"))
		{
			LightOffsetX = -355;
			LightOffsety = -60;
		}
		
		else if (lightName.Equals("SK_GW"))
		{
			LightOffsetX = -350;
			LightOffsety = -60;
		}
		
		else if (lightName.Equals("SK_HJ"))
		{
			LightOffsetX = -360;
			LightOffsety = -60;
		}
		else if (lightName.Equals("SK_JJ"))
		{
			LightOffsetX = -355;
			LightOffsety = -60;
		}
		else if (lightName.Equals("SK_KNZS"))
		{
			LightOffsetX = -380;
			LightOffsety = -70;
			
		}
		else if (lightName.Equals("SK_LJ"))
		{
			LightOffsetX = -355;
			LightOffsety = -50;
			
		}
		else if (lightName.Equals("SK_LS"))
		{
			LightOffsetX = -365;
			LightOffsety = -50;
		}
		else if (lightName.Equals("SK_MJZX"))
		{
			LightOffsetX = -355;
			LightOffsety = -70;
		}
		else if (lightName.Equals("SK_PLGJ"))
		{
			LightOffsetX = -365;
			LightOffsety = 0;
		}
		else if (lightName.Equals("SK_PT"))
		{
			LightOffsetX = -355;
			LightOffsety = 10;
		}
		
		else if (lightName.Equals("SK_QG"))
		{
			LightOffsetX = -355;
			LightOffsety = -50;
			
		}
		else if (lightName.Equals("SK_QMCJ"))
		{
			LightOffsetX = -340;
			LightOffsety = -45;
		}
		else if (lightName.Equals("SK_SDJ"))
		{
			LightOffsetX = -365;
			LightOffsety = 20;
		}
		else if (lightName.Equals("SK_SDJX"))
		{
			LightOffsetX = -360;
			LightOffsety = -30;
		}
		else if (lightName.Equals("SK_SJ"))
		{
			LightOffsetX = -350;
			LightOffsety = -25;
			
		}
		else if (lightName.Equals("SK_SMMF"))
		{
			LightOffsetX = -355;
			LightOffsety = -50;
		}
		else if (lightName.Equals("SK_TJCF"))
		{
			LightOffsetX = -360;
			LightOffsety = -30;
		}
		else if (lightName.Equals("SK_TSSH"))
		{
			LightOffsetX = -355;
			LightOffsety = -60;
		}
		else if (lightName.Equals("SK_XYTX1"))
		{
			LightOffsetX = -355;
			LightOffsety = -60;
		}
		else if (lightName.Equals("SK_XYTX2"))
		{
			LightOffsetX = -355;
			LightOffsety = -70;
		}
		else if (lightName.Equals("SK_YSJF"))
		{
			LightOffsetX = -350;
			LightOffsety = -70;
		}
		else if (lightName.Equals("SK_YZZJ"))
		{
			LightOffsetX = -360;
			LightOffsety = -40;
		}
		else if (lightName.Equals("SK_ZZHJ"))
		{
			LightOffsetX = -355;
			LightOffsety = -40;
		}
		else if (lightName.Equals("ST_HL"))
		{
			LightOffsetX = -350;
			LightOffsety = -70;
		}
		
		else if (lightName.Equals("ST_SH"))
		{
			LightOffsetX = -355;
			LightOffsety = -65;
		}
		else if (lightName.Equals("ST_TB"))
		{
			LightOffsetX = -355;
			LightOffsety = -30;
		}
		else if (lightName.Equals("stzf"))
		{
			LightOffsetX = -355;
			LightOffsety = -70;
		}
		else if (lightName.Equals("ZF_RELEASE"))
		{
			LightOffsetX = -420;
			LightOffsety = -30;
		}
	}

	/// <summary>
	/// Reads the offsets that initLightDataXY has just written, so the two calls must stay in this
	/// order; lightPosi must be an integer string.
	/// </summary>
	public void initLightTest(string lightName, string lightPosi) {
		SkillAnimation skill = new SkillAnimation();
		
		initLightDataXY(lightName);
		
		skill.init(lightName, int.Parse(lightPosi), false, LightOffsetX, LightOffsety, formation);
		skillAnimList.Add(skill);
	}

	public void initTips() {
		
	}

	public void initNo() {
		// Holds the floating number animations that updateNo moves and removes.
		noGameObjects = new List<AlphaAnim>();
	}

	public void initTestNo() {
		// Creates a label with a fixed text under this container and logs whether the font
		// resource loaded.
		GameObject goNum = new GameObject();
		goNum.transform.parent = this.gameObject.transform;
		goNum.transform.localPosition = new Vector3(0f, 0f, 0f);
		goNum.transform.localScale = new Vector3(32f, 32f, 1);
		UILabel numLabel = goNum.AddComponent<UILabel>();
		numLabel.text = "+123456-1023";

		UIFont font = Resources.Load("zzpk_atlas/font/red1",typeof(UIFont)) as UIFont; 

		Debug.Log("DEBUG:initTestNo, font == null is " + (font == null));
		
		numLabel.font = font;
		
		numLabel.MakePixelPerfect();
	}
	
	/// <summary>
	/// Starts a rising number at the team's formation position shifted by NumOffsetX and
	/// NumOffsetY; for example, a position x of 400 gives 50 with the default -350. The true flag
	/// is what separates it from initSubNo.
	/// </summary>
	public void initAddNo(string no, string posi) {
		
		float x = formation.positions[posi].x + NumOffsetX;
		float y = formation.positions[posi].y + NumOffsetY;
		
		AlphaAnim lineNumber = new AlphaAnim();
		lineNumber.initData(no, posi, true, x, y);
		
		noGameObjects.Add(lineNumber);
	}
	
	public void initSubNo(string no, string posi) {
		float x = formation.positions[posi].x + NumOffsetX;
		float y = formation.positions[posi].y + NumOffsetY;
		
		AlphaAnim lineNumber = new AlphaAnim();
		lineNumber.initData(no, posi, false, x, y);
		
		noGameObjects.Add(lineNumber);
	}

	
	public void initSkillTips(string skill, string posi) {
	}

	/// <summary>
	/// Destroys everything the last run created: soldiers through delData, teams through
	/// team.clear, then skill lights and numbers, and empties each list. Needs skillAnimList and
	/// noGameObjects to exist, so onStateInit must have run. labelSpeed is dropped so that
	/// initUILayout finds it again on the next init.
	/// </summary>
	public void clear() {
		for(int i = 0; i < teams.Count; i++) {
			PkSoldierTeam team = teams[i];
			if(team != null){
				for(int j = 0; j < team.soldiers.Count; j++) {
					GeneralFZ soldier = team.soldiers[j];
					if(soldier != null){
						soldier.delData();
						soldier = null;
					}
				}
			}

			team.clear();
		}
		teams.Clear();

		for(int j = 0; j < skillAnimList.Count; j++) {
			SkillAnimation soldier = skillAnimList[j];
			
			if(soldier != null){
				soldier.delData();
				soldier = null;

			}
		}
		skillAnimList.Clear();
		
		for(int j = 0; j < noGameObjects.Count; j++) {
			AlphaAnim soldier = noGameObjects[j];
			
			if(soldier != null){
				soldier.delData();
				soldier = null;
			}
		}
		noGameObjects.Clear();

		labelSpeed = null;
	}
	
	/// <summary>
	/// Plays a clip loaded from Resources under "zzpk_raw/" on this object's AudioSource. When
	/// sound effects are off, the current clip is cleared and nothing plays. A name with no
	/// matching resource does nothing. The sound path assumes an AudioSource component is present.
	/// </summary>
	public void playEffect(string effectName) {


		if(!GameSetting.isSoundEffectOpen){
			Debug.LogWarning("音效配置状态为关闭_PK");

			AudioSource audio0 = this.gameObject.GetComponent<AudioSource>();
			if(null!= audio0)
			{
		 		audio0.clip = null;
			}

			audio0 = null;
			return;
		}

		UnityEngine.AudioClip audioClip = (AudioClip)Resources.Load("zzpk_raw/"+effectName, typeof(AudioClip));
		
		if(audioClip != null) {
			AudioSource audio = this.gameObject.GetComponent<AudioSource>();
			audio.clip = audioClip;
			audio.Play();
		}
		
	}
	
	public void onStateInit() {
		// Order matters here. initData must come first to create the lists that initTestReport
		// fills. initBattleReport must precede initTestReport, which uses report, and
		// initAnimationAction, which uses animationReport. initLights and initNo must run before
		// the playing state reads their lists.
		initData();
		
		initUI();
		
		initResultDialog();
		
		initBattleReport();
		
		initTestReport();
		
		initAnimationAction();

		initTestAction();
		
		initLights();
		
		initTips();
		
		initNo();
		
		// Playback starts on the next frame, in onStateBeginPlay.
		_state = STATE_BEGIN_PLAY;
		
	}
	
	
	public void onStateBeginPlay() {
		
		// The state is set before startPlayAnimation because an empty queue makes it switch to
		// STATE_END_PLAY; the other order would overwrite that with PLAYING.
		_state = STATE_PLAYING;
		
		startPlayAnimation();
		
	}
	
	/// <summary>
	/// Runs every frame while playing: advances the step queue and draws soldiers and numbers,
	/// removes finished lights, then moves floating numbers.
	/// </summary>
	public void onStatePlaying() {
		
		updateAnimation();
		
		updateLight();
		
		updateTips();
		
		updateNo();
	}
	
	public void onStateEndPlay() {
	}
	
	public void onStateWait() {
	}
	
	public void onStateWaitExiting() {
	}
	
	/// <summary>
	/// Consumes the front action once time passes action.time × animationSpeed, keeping the
	/// remainder in time. It then plays the action just removed, but only if another action is
	/// still queued.
	/// </summary>
	public void updateAction() {
		
		if(actions.Count > 0) {
			FightAction action = actions[0];
			
			if(time > action.time*animationSpeed) {
				time = time - action.time*animationSpeed;
				actions.Remove(action);
				
				if(actions.Count > 0) {
					FightAction nextAction = actions[0];
					
					playAction(action);
				}
			}
		}
	}
	
	/// <summary>
	/// Applies one action to the scene. Attack commands set the team at values[0] to "attack" and
	/// the team at values[1] to "wait". Skills start a light at the defender and play the skill
	/// sound. Damage commands start a rising or falling number at values[0], and a decrease also
	/// removes troops from that team.
	/// </summary>
	public void playAction(FightAction action) {
		foreach(FightActionCmd actionCmd in action.actionCmds) {
			if(actionCmd.isFightAttack()) {
				
				foreach(PkSoldierTeam team in teams) {
					if(team.posi.Equals(actionCmd.values[0])) {
						foreach(GeneralFZ soldier in team.soldiers) {
							soldier.payRoleAim("attack");
						}

						string soundEffect = ConfigBattlePk.getInstance().getSoldierAttackEffect(team.id);						
						playEffect(soundEffect);
					}
					
					if(team.posi.Equals(actionCmd.values[1])) {
						foreach(GeneralFZ soldier in team.soldiers) {
							soldier.payRoleAim("wait");
						}
					}
				}
				
			}
			
			if(actionCmd.isSkill()) {
				Debug.Log("DEBUG:playAction, action skill=" + actionCmd.cmd+",actionCmd.skillName="+actionCmd.skillName);
				initSkillTips(actionCmd.cmd, action.attackerPosi);
				
				string skillLight = ConfigBattlePk.getInstance().getSkillLightAnimation(actionCmd.cmd);
				initLightTest(skillLight, action.defenderPosi);

				string skillSound = ConfigBattlePk.getInstance().getSkillEffect(actionCmd.cmd);
				playEffect(skillSound);
			}
			
			if(actionCmd.isFightDamage()) {
				if(actionCmd.isFightDamageIncrease()) {
					initAddNo(actionCmd.values[1], actionCmd.values[0]);
				}
				
				if(actionCmd.isFightDamageDecrease()) {
					initSubNo(actionCmd.values[1], actionCmd.values[0]);
					foreach(PkSoldierTeam team in teams) {
						if(team.posi.Equals(actionCmd.values[0])) {
							team.subTroops(int.Parse(actionCmd.values[1]));
						}
					}
				}
				
			}
			
		}
	}
	
	/// <summary>
	/// Plays the first step without removing it; updateAnimation removes it once its scaled time
	/// has passed and starts the next one.
	/// </summary>
	public void startPlayAnimation() {
		
		if(animations.Count > 0) {
			
			AnimationCollection actioncollection = animations[0];
			playAnimationCollection(actioncollection, null);
			
		} else {
			_state = STATE_END_PLAY;

			displayResultDialog(true);
			
		}
		
	}
	
	/// <summary>
	/// Advances the step queue and draws the frame. The front step finishes once time exceeds its
	/// time × animationSpeed and its team's first soldier is not moving to attack. For example, at
	/// speed 2 a 0.5 s step with time 1.3 is removed and time becomes 0.3.
	/// </summary>
	public void updateAnimation() {
		
		if(animations.Count > 0) {
			AnimationCollection firstAction = animations[0];
			
			PkSoldierTeam attacker = null;
			
			// Any exception from the lookup leaves attacker null, which lets the step finish on
			// time alone.
			try{
				attacker = getPkSoldier(firstAction.position);
			}catch(Exception) {
				
			}
			
			bool flag = false;
			
			if(attacker != null && attacker.soldiers.Count > 0 && attacker.soldiers[0].isAttackMove == true) {
				flag = true;
			} else {
				flag = false;
			}
			
			
			if(time > firstAction.time*animationSpeed && flag == false ) {
				//时间到了一定的，该干啥干啥
				time = time - firstAction.time*animationSpeed;
				animations.Remove(firstAction);
				if(animations.Count > 0) {
					AnimationCollection nextActionCollection = animations[0];
					playAnimationCollection(nextActionCollection, null);
				} else {
					_state = STATE_END_PLAY;

					displayResultDialog(true);
				}
			}

			PkSoldierTeam tAttacker = null;
			PkSoldierTeam tDefender = null;
			// Draws each team's first soldier and records which team is moving to attack and which
			// is being approached. A soldier with isDeath 2 is deleted once its "death" animation
			// has stopped, and a team left with no soldiers is removed.
			for(int i = 0; i < teams.Count; i++) {
				PkSoldierTeam team = teams[i];

				if(team != null && team.soldiers != null && team.soldiers.Count > 0) {
					GeneralFZ soldier = team.soldiers[0];

					if(soldier != null){
			
						if(soldier.isAttackMove == true) {
							tAttacker = team;
						}
						
						if(soldier.isDefenseMove == true) {
							tDefender = team;
						}
						soldier.drawRoleOffset();
						
						if(soldier.isDeath == 2 && soldier.animRole.IsPlaying("death") == false) {
							soldier.delData();
							team.soldiers.Remove(soldier);
							soldier = null;
						}
					}

					if(team.soldiers.Count <= 0) {
						team.clear();
						teams.Remove(team);
						team = null;
					}
				}
			}
			
			if(tAttacker != null && tDefender != null) {

				if( tAttacker.soldiers != null && tAttacker.soldiers.Count > 0 && tAttacker.soldiers[0] != null 
				   && tDefender.soldiers != null && tDefender.soldiers.Count > 0 && tDefender.soldiers[0] != null 
				   && tAttacker.soldiers[0].isAttackMove == true) {
			
					// The clock is held at zero every frame while the attacker is moving, so the
					// current step's duration only starts counting once the move ends.
					time = 0;
					
					bool res = false;

					bool res1 = false;

					// The sign of count_Offset_X gives the direction of travel. With a positive
					// count the attacker has arrived once drawAttack_Offset_X reaches
					// Attack_Offset_X from below; with a negative count, from above. The Y axis is
					// checked the same way, and both must be reached.
					if(tAttacker.soldiers[0].count_Offset_X >= 0) { 
						if(tAttacker.soldiers[0].drawAttack_Offset_X >= tAttacker.soldiers[0].Attack_Offset_X) {
							res = true;
						}
					} else {
						if(tAttacker.soldiers[0].drawAttack_Offset_X <= tAttacker.soldiers[0].Attack_Offset_X) {
							res = true;
						}
					}
					
					if(tAttacker.soldiers[0].count_Offset_Y >= 0) { 
						if(tAttacker.soldiers[0].drawAttack_Offset_Y >= tAttacker.soldiers[0].Attack_Offset_Y) {
							res1 = true;
						}
					} else{
						if(tAttacker.soldiers[0].drawAttack_Offset_Y <= tAttacker.soldiers[0].Attack_Offset_Y) {
							res1 = true;
						}
					}

					if(res == true &&res1 == true) {
						// Ends the move and starts the return. The attack animation and sound play
						// only now, on arrival, with the defender playing "defense".
						tAttacker.soldiers[0].isAttackMove = false;
						tDefender.soldiers[0].isDefenseMove = false;
						tAttacker.soldiers[0].isAttackOverMove = true;
						tAttacker.soldiers[0].isAttackOverStratMove = true;
						tAttacker.soldiers[0].payRoleAim("attack");
						string soundEffect = ConfigBattlePk.getInstance().getSoldierAttackEffect(tAttacker.id);
						playEffect(soundEffect);
						tDefender.soldiers[0].payRoleAim("defense");
					}
				
				}
				
			}
			
			
			if(skillAnimList != null) {
				for(int i = 0; i < skillAnimList.Count; i++) {
					SkillAnimation skillAnim = skillAnimList[i];
					if(skillAnim != null) {
						skillAnim.drawSkill();
					}
				}
			}
			
			if(noGameObjects != null) {
				for(int k = 0; k < noGameObjects.Count; k++) {
					AlphaAnim goNo = noGameObjects[k];
					
					if(goNo != null) {
						goNo.drawAlpha();
					}
					
				}
			}
		} else {
			// An empty queue ends playback and shows the result dialog.
			_state = STATE_END_PLAY;

			displayResultDialog(true);
		}
	}
	
	/// <summary>
	/// Runs every action of the collection in the same frame through setActionData; the second
	/// argument is not used.
	/// </summary>
	public void playAnimationCollection(AnimationCollection animCollection, AnimationCollection animCollection1) {
		foreach(AnimationAction action in animCollection.actions) {
			playAnimationAction(action, null);
		}
	}
	
	/// <summary>
	/// Steps through animationActions. The front action's team is checked, and any soldier still
	/// playing its animation is switched to "wait". playtag ends up reflecting the last soldier
	/// checked, and nextpaly stays false. paycount is reset only when a step is attempted, so 21
	/// idle frames must accumulate first. Then the usual scaled time check decides whether the next
	/// action plays.
	/// </summary>
	public void updateAnimationAction() {
		
		if(animationActions.Count >0) {
			
			AnimationAction action = animationActions[0];
			bool playtag = false;
			bool nextpaly = false;
			foreach(PkSoldierTeam team in teams) {
				if(team.posi.Equals(action.posi)) {
					
					foreach(GeneralFZ soldier in team.soldiers) {
						if(soldier.animRole.IsPlaying(soldier.getAnimRoleName()) == false) {
							playtag = false;
						}else {
							playtag = true;
							
							soldier.payRoleAim("wait");
						}
						
					}
					
					break;
				}
			}
			
			
			if(playtag == false && nextpaly == false) {
				this.paycount++;
			}
			
			
			if(playtag == false && nextpaly == false && this.paycount > 20) {
				
				this.paycount = 0;
				
				if(time > action.time*animationSpeed) {
					time = time - action.time*animationSpeed;
					animationActions.Remove(action);
					
					if(animationActions.Count > 0) {
						AnimationAction nextAction = animationActions[0];
						playAnimationAction(nextAction, null);
					}
					
				}
			}
		}
		
	}
	
	/// <summary>
	/// Reads the side from the position (over 20 is type 2, otherwise type 1) and walks back in
	/// steps of 3 while isPosToRole finds an action at that position. For example, position 25
	/// checks 22, then 19, and so on. The result is the initial false whatever the walk finds.
	/// </summary>
	public bool isMove(AnimationAction actionAtt, AnimationAction actionDef) { 
		bool res = false;
		
		int type = 1;//类型1我方类型2为敌方
		int position1 =0;
		int position2 =0;
		int position3 =0;
		int flag = 0;//0为不是角色，1为角色 
		int tagPosition = 0;//标识当前位置

		tagPosition = int.Parse(actionDef.posi);

		if(tagPosition > 20){
			type = 2;
		}else{
			type = 1;
		}
		
		position3 = tagPosition-3;
		while(this.isPosToRole(position3,type)==true){//三列对应的点行对应的点是角色
			position3 = position3-3;
		}
		
		return res;
	}
	
	/// <summary>
	/// Returns the first team whose posi string equals the action's posi, or null if none does.
	/// </summary>
	public PkSoldierTeam getPkSoldier(AnimationAction action) {
		
		PkSoldierTeam soldier = null;

		foreach(PkSoldierTeam team in teams) {
			if(team.posi.Equals(action.posi)) {
				soldier = team;
				
				return soldier;
			}
		}
		
		return soldier;
	}
	
	/// <summary>
	/// Same lookup by number; every team before the match has its posi parsed, so a non-numeric
	/// posi throws.
	/// </summary>
	public PkSoldierTeam getPkSoldier(int pos) {
		
		PkSoldierTeam soldier = null;
		
		for(int j = 0; j < teams.Count; j++) {
			PkSoldierTeam team = teams[j];
			
			if(team != null  && int.Parse(team.posi) == pos) {
				soldier = team;
				
				return soldier;
			}
		}
		
		return soldier;
	}
	
	/// <summary>
	/// True when some queued animation action has this exact position and belongsTo value.
	/// </summary>
	public bool isPosToRole(int pos,int belongsTo){
		for(int res=0;res <  animationActions.Count; res++ ){
			if(pos == int.Parse(animationActions[res].posi) && belongsTo == animationActions[res].belongsTo){
				return true;
			}
		}
		return false;
	}
	
	public void playAnimationAction(AnimationAction actionAtt, AnimationAction actionDef) {
		
		setActionData(actionAtt);
		
	}
	
	/// <summary>
	/// Carries out one step action by its type. Each type check stands alone rather than as
	/// else-if, so an action runs every branch whose type matches.
	/// </summary>
	public void setActionData(AnimationAction action) {
		
		if(action.type == AnimationAction.ANIMATION_ACTION_CONTROL) { //攻击
			PkSoldierTeam tmpTeamAtt = null;
			PkSoldierTeam tmpTeamDef = null;
			foreach(PkSoldierTeam team in teams) {
				if(team.posi.Equals(action.posi)) {
					tmpTeamAtt = team;
					
					// The defender position is stored on the attacker's first soldier before
					// setStateAttacker runs; that team must have at least one soldier.
					tmpTeamAtt.soldiers[0].defensePosition=int.Parse(action.defPosi);
				}
				
				if(team.posi.Equals(action.defPosi)) {
					tmpTeamDef = team;
				}
			}
			
			if(tmpTeamAtt != null && tmpTeamDef !=null) {
				// Nothing happens unless both teams are still in teams; a destroyed team leaves
				// the attack step empty.
				tmpTeamAtt.setStateAttacker(teams, true, tmpTeamAtt, tmpTeamDef);//初始化人物状态
			}
		}

		if(action.type == 2) { //减少血量
			for(int i = 0; i < teams.Count; i++) {
				PkSoldierTeam team = teams[i];
				if(team != null && team.posi.Equals(action.posi)) {
					foreach(GeneralFZ soldier in team.soldiers) {
						soldier.payRoleAim("wait");
					}
					// The team's soldiers go back to "wait" first, then the troop count is reduced
					// by the damage parsed from data, which must be an integer string.
					team.subTroops(int.Parse(action.data));
				}
			}
		}
		
		if(action.type == AnimationAction.ANIMATION_ACTION_SKILL_TIPS) { //技能文本
			Debug.Log("AA DEBUG:playAnimationAction, action.posi=" + action.posi);
			initSkillTips(action.name, action.posi);
			
		}
		
		if(action.type == AnimationAction.ANIMATION_ACTION_SKILL_EFFECT) { //技能添加
			string skillLight = ConfigBattlePk.getInstance().getSkillLightAnimation(action.name);

			initLightTest(skillLight, action.posi);
			
			// The light for SK_PT still plays; only its sound is skipped.
			if(!action.name.Equals("SK_PT")){//amend the case :normal attack,light from top-left to the same troopPosition;
				
				string skillSound = ConfigBattlePk.getInstance().getSkillEffect(action.name);
				playEffect(skillSound);
			}
		}
		
		if(action.type == 33) {
			initAddNo(action.data, action.posi);
		}
		
		if(action.type == 34) {
			initSubNo(action.data, action.posi);
		}
		
		//士气增加
		if(action.type == 35) {
			initAddNo(action.data, action.posi);
		}
		
		//士气减少
		if(action.type == AnimationAction.ANIMATION_ACTION_NUM_CONTROL_CHANGMORAL) {
			initSubNo(action.data, action.posi);
		}


	}
	
	/// <summary>
	/// Steps through actionCmds using their prescaled times, keeping the remainder in time. When
	/// the next command comes up, it sets attack and wait animations, starts skill tips at "12" and
	/// a light at "25" for skills, and shows a rising number for damage.
	/// </summary>
	public void updateActionCmd() {
		
		if(actionCmds.Count > 0) {
			
			FightActionCmd actionCmd = actionCmds[0];
			
			if(time > actionCmd.time) {
				
				time = time - actionCmd.time;
				actionCmds.Remove(actionCmd);
				
				if(actionCmds.Count > 0) {
					FightActionCmd nextActionCmd = actionCmds[0];
					
					if(nextActionCmd.isFightAttack()) {
						foreach(PkSoldierTeam team in teams) {
							
							Debug.Log("DEBUG:onStatePlaying, team posi = " + team.posi + ", actionCmd[0]=" + nextActionCmd.values[0]);
							
							if(team.posi.Equals(nextActionCmd.values[0])) {
								foreach(GeneralFZ soldier in team.soldiers) {
									soldier.payRoleAim("attack");
								}
							}
							
							if(team.posi.Equals(nextActionCmd.values[1])) {
								foreach(GeneralFZ soldier in team.soldiers) {
									soldier.payRoleAim("wait");
								}	
							}
						}
					}
					
					if(nextActionCmd.isSkill()) {
						Debug.Log("BB DEBUG:nextActionCmd.isSkill() = ");
						initSkillTips(nextActionCmd.cmd ,"12");
						initLightTest(nextActionCmd.cmd,"25");
					}
					
					if(nextActionCmd.isFightDamage()) {
						initAddNo(nextActionCmd.values[1], nextActionCmd.values[0]);
					}
					
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Removes each skill light whose animation has stopped. &amp;&amp; binds tighter than ||, so a
	/// text entry stays while either of its two sprite animations plays. i is decremented after
	/// RemoveAt so that the entry moved into slot i is not skipped.
	/// </summary>
	public void updateLight() {
		for(int i = 0; i < skillAnimList.Count; i++) {
			
			if(skillAnimList[i].isSkillText == true ) {
				UISpriteAnimation animText = skillAnimList[i].goSkillTextBg.GetComponent<UISpriteAnimation>();
				UISpriteAnimation animText1 = skillAnimList[i].goSkillText.GetComponent<UISpriteAnimation>();
				if(animText != null && animText.isPlaying == true || animText1 != null && animText1.isPlaying == true) {
					continue;
				}
			}
			if(skillAnimList[i].isSkillText == false) {
				tk2dSpriteAnimator anim = skillAnimList[i].goSkill.GetComponent<tk2dSpriteAnimator>();
				
				if(anim != null && anim.IsPlaying("light") == true) {
					continue;
				}
			}
			SkillAnimation skill = skillAnimList[i];
			
			if(skill != null) {
				skill.delData();
				skill = null;
			}
			
			skillAnimList.RemoveAt(i);
			i--;
		}
	}
	
	public void updateTips() {
	}
	
	/// <summary>
	/// Removes each number once its move distance exceeds 1; otherwise it advances by twice the
	/// frame time and copies the computed position onto the label. i is decremented after RemoveAt
	/// for the same reason as in updateLight.
	/// </summary>
	public void updateNo() {
		for(int i = 0; i < noGameObjects.Count; i++) {
			
			AlphaAnim alphaAnim = noGameObjects[i];
			
			if(alphaAnim.lineNumMoveDistance.distance > 1) {
				noGameObjects.RemoveAt(i);
				
				alphaAnim.delData();
				alphaAnim = null;
				
				i--;
				
			} else {
				noGameObjects[i].lineNumMoveDistance.move(Time.deltaTime * 2);
				noGameObjects[i].goNum.transform.localPosition = noGameObjects[i].lineNumMoveDistance.position;
			}
		}
	}

	/// <summary>
	/// Shows or hides the result dialog, and both cases hide the progress spinner. Nothing happens
	/// if dlgResult was never found.
	/// </summary>
	public void displayResultDialog(bool flag) {
		if(flag == true) {
		    if (dlgResult != null) {
		      dlgResult.SetActive(true);
		      
		      if(dlgRotateProgress != null){
		      	dlgRotateProgress.SetActive(false);
		      }
		    }
		  }
		  else {
		    if (dlgResult != null) {
		      dlgResult.SetActive(false);
		      
		      if(dlgRotateProgress != null){
		      	dlgRotateProgress.SetActive(false);
		      }
		    }
		  }
	}
	
	//按钮的响应方法
	public void onBtnSpeed() {

		// Toggles between normal (2) and fast (1) playback and swaps the background sprite to
		// match. The new speed applies to the next comparison in updateAnimation, including the
		// step already running.
		if(this.SpeedMode == 0){

			this.SpeedMode = 1;

			this.animationSpeed = 1;
			
			if(bgText != null){
				bgText.spriteName = "fast";
			}
			
			if(labelSpeed != null) {
				labelSpeed.text = string.Empty;
			}
		}else{

			this.SpeedMode = 0;

			this.animationSpeed = 2;
			
			if(bgText != null){
				bgText.spriteName = "normal";
			}
			
			if(labelSpeed != null) {
				labelSpeed.text = string.Empty;
			}
		}
		
		
	}

	/// <summary>
	/// Destroys the current run and returns to STATE_INIT, so the next Update runs onStateInit with
	/// the dictionary already built, rereading the report and rebuilding every team and step.
	/// </summary>
	public void onBtnReplay() {
		Debug.Log("DEBUG:PkSoldierContainerControl.onBtnReplay");
		clear();

		_state = STATE_INIT;
		
		UnityEngine.AudioClip audioClip = (AudioClip)Resources.Load("zzpk_raw/att_8", typeof(AudioClip));
			
		if(audioClip != null) {
			AudioSource audio = this.gameObject.GetComponent<AudioSource>();
			audio.clip = audioClip;
			audio.Play();
		}
	}

	public void onBtnResult() {
		// Skips to the end: the STATE_END_PLAY handler does nothing, so animation stops advancing
		// and the dialog opens.
		_state = STATE_END_PLAY;

		displayResultDialog(true);
	}

	public void onBtnReturn() {
		// Acts only from the end state; moving on to STATE_WAIT_EXITING makes repeated presses
		// start no second load.
		if(_state == STATE_END_PLAY) {
			_state = STATE_WAIT_EXITING;

			if(dlgRotateProgress != null){
				dlgRotateProgress.SetActive(true);
			}
			
			StartCoroutine(loadZhenZhanDetailScene());
		}
	}
	
	public void onBtnCancel() {
		displayResultDialog (false);
	}
	
	/// <summary>
	/// Starts the asynchronous scene load and yields until it completes.
	/// </summary>
	IEnumerator loadZhenZhanDetailScene() {
		
		asyncOper = Application.LoadLevelAsync("s_zhenzhan_detail_11");
		yield return asyncOper;
	}
}
