/*
 * Drives the main-city tutorial as a state machine keyed by the static GuideDat.guideStep (stage)
 * and GuideDat.guideCount (page within the stage). Start reads the player's saved guide step and
 * picks the starting stage. While GameSetting.ISRUN_GUIDE is on, Update calls the page builder for
 * the current stage each frame, but only when the static flag is 1. The builder shows or reshapes
 * the shared static dialog mCtrl for the current count and clears flag, so each page is built
 * once. The dialog reports back through doUIClose and doUIClickTarget, whose per-stage handlers
 * advance the count or stage, keep or destroy the dialog, and set flag to 1 so the next frame
 * builds the next page.
 */
using UnityEngine;

// 处理 主城引导
public class CtrlGuideMainCity : MonoBehaviour, GuideUIListener {
	/// <summary>
	/// The one guide dialog that every stage draws on. Builders create it with
	/// MainCityControl.setGuideDialog when it is null and otherwise reconfigure it. Handlers
	/// destroy and null it when the next page needs a fresh one. Being static, it outlives any
	/// single instance of this component.
	/// </summary>
	private static CtrlGuideDialog mCtrl;
	
	public CtrlGuideMainCity(){}
	
	//动作
	private static int flag = 1;
	
	
	
	/// <summary>
	/// Calls GuideDat.initGuideData first, then copies the saved player step into
	/// GuideDat.guideStep with count 0 and flag 1, so the first Update builds page 0 of that stage.
	/// With no PlayerGameData instance it returns after the reset and sets no stage.
	/// </summary>
	void Start(){
		DDebug.LogWarning ("CtrlGuideMainCity.Start主城引导00    "+GuideDat.tolog());
		GuideDat.initGuideData ();
		
		if(PlayerGameData.getInstance() == null){
			DDebug.LogWarning ("  PlayerGameData == null  "+GuideDat.tolog());
			return;
		}
		
		if(PlayerGameData.getInstance() != null){
			// Step 0 is read straight from m.player.guidestep, while steps 1, 2, 11 and 12 are
			// read through getGuideStep(). For any other saved value this method assigns neither
			// guideStep nor guideCount, so the values left by initGuideData stand.
			if(PlayerGameData.getInstance().m.player.guidestep == 0){
				GuideDat.guideStep = 0;
				GuideDat.guideCount = 0;
				flag = 1;
			}
			else if(PlayerGameData.getInstance().getGuideStep() == 1){
				GuideDat.guideStep = 1;
				GuideDat.guideCount = 0;
				flag = 1;
			}
			
			
			
			//征战场景
			if(PlayerGameData.getInstance().getGuideStep() == 2){
				GuideDat.guideStep = 2;
				GuideDat.guideCount = 0;
				flag = 1;
			}
			else if(PlayerGameData.getInstance().getGuideStep() == 11){
				GuideDat.guideStep = 11;
				GuideDat.guideCount = 0;
				flag = 1;
			}
			else if(PlayerGameData.getInstance().getGuideStep() == 12){
				GuideDat.guideStep = 12;
				GuideDat.guideCount = 0;
				flag = 1;
			}
			else{
				DDebug.LogWarning ("无法执行引导");
			}
			
			
			
			
		}
		else{
			DDebug.LogWarning ("CtrlGuideMainCity.Start主城引导11   PlayerGameData NULL ");
		}
		
		
		
		
		DDebug.LogWarning ("CtrlGuideMainCity.Start主城引导22    "+GuideDat.tolog());
	}//start
	
	void test(){
		PlayerGameData playerData = PlayerGameData.getInstance ();
		if (playerData == null) {
			playerData = new PlayerGameData ();
			playerData.m = new PlayerDataM ();
			playerData.m.player = new PlayerData ();
			PlayerGameData.setInstance (playerData);
		}
		playerData.m.player.guidestep = 0;
	}
	
	
	
	
	
	/// <summary>
	/// flag is a one-shot latch. At 1, the page for the current step and count still has to be
	/// built. Every builder branch that acts sets it to 0 at once, so the page is not rebuilt every
	/// frame, and only a callback or a jump branch sets it back to 1.
	/// </summary>
	void Update(){
		
		
		if (!GameSetting.ISRUN_GUIDE) {
			return;
		}
		
		
		//目前只有两种状态
		//位于home界面
		if(flag == 1){
			// The upper bounds on guideCount only limit which counts reach a builder. Inside the
			// builder, a count with no branch does nothing and leaves flag at 1, so nothing
			// happens until something else changes the count.
			if (GuideDat.guideStep == 0) {
				if (GuideDat.guideCount < 99) {
					doGuide0 ();
				} 
			}else if(GuideDat.guideStep == 1){
				// Stage 1 is split in two: counts below 16 go to doGuide1 and counts above 20 go
				// to doGuide1_20. Counts 16 to 20 run nothing. The split works because
				// doClickTarget1 jumps straight from 15 to 22.
				if(GuideDat.guideCount < 16){
					doGuide1 ();
				}
				else if(GuideDat.guideCount > 20){
					doGuide1_20();
				}
				
				
				
				//征战场景
			}else if(GuideDat.guideStep == 2){
				if(GuideDat.guideCount < 999){
					doGuide2();
				}
				
				//地图街机模式场景
			}else if(GuideDat.guideStep == 11){
				if(GuideDat.guideCount < 999){
					doGuide11();
				}
			}else if(GuideDat.guideStep == 12){
				if(GuideDat.guideCount < 999){
					doGuide12();
				}
			}
			
			
		}//flag ==1
		
	}//Update
	
	
	//---------------------------------------------------------------------
	
	
	//消息监听
	public void doUIClose(){
		
		// Routes a close event to the handler for the current stage. Stages with no handler here,
		// such as 10 or 13, only reach the log line.
		if (GuideDat.guideStep == 0) {
			doClickClose0 ();
		}	
		else if(GuideDat.guideStep == 1){
			doClickClose1 ();
		}else if(GuideDat.guideStep == 2){
			doClickClose_2 ();
		}
		else if(GuideDat.guideStep == 11){
			doClickClose_11();
		}else if(GuideDat.guideStep == 12){
			doClickClose_12();
		}
		
		DDebug.LogWarning ("CtrlGuideMainCity.doUIClose主城引导    "+GuideDat.tolog());
	}
	
	
	//消息监听
	public void doUIClickTarget(){
		
		// Routes a click on the highlighted target to the current stage's handler. As with
		// closing, any other stage only logs.
		if (GuideDat.guideStep == 0) {
			doClickTarget_0();
			
			
		}else if(GuideDat.guideStep == 1){
			doClickTarget1();
		}else if(GuideDat.guideStep == 2){
			doClickTarget_2();
		}else if(GuideDat.guideStep == 11){
			doClickTarget_11();
		}
		else if(GuideDat.guideStep == 12){
			doClickTarget_12();
		}
		
		
		DDebug.LogWarning ("CtrlGuideMainCity.doUIClickTarget主城引导    "+GuideDat.tolog());
	}

	
	
	
	
	
	
	
	//*************主城引导0********************************
	//*************主城引导0********************************
	private void doGuide0(){
		// Stage 0 has eight pages. Count 0 is text only; counts 1 to 7 each point the arrow at a
		// main-UI header element and make a box around it clickable. The dialog is created again
		// when null because doClickTarget_0 destroys it after every page. For example, count 2
		// shows "guide_0_102" with arrow direction 3 and a 3.4 by 0.6 click box.
		if (flag == 1 && GuideDat.guideStep == 0) {
			
			if(GuideDat.guideCount == 0){
				// Clearing flag before asking for the dialog means this page is attempted once per
				// advance, whether or not a dialog is obtained.
				flag = 0;
				string textStr = GuideDat.getValue ("guide_0_100");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setTextOnly ();
					mCtrl.setDialogPosition (0f, 0f);
				}
			}
			else if(GuideDat.guideCount == 1){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_0_101");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition(1,GuideHelper.getArrowMainUIHeader());
					mCtrl.setClickArea(1,GuideHelper.getBOXMainUIHeader(),new Vector3(2.4f,2.4f,0f));
					mCtrl.setDialogPosition (0f, 0f);
				}
			}
			else if(GuideDat.guideCount == 2){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_0_102");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition(3,GuideHelper.getArrowMainUICopper());
					mCtrl.setClickArea(0,GuideHelper.getBOXMainUICopper(),new Vector3(3.4f,0.6f,0f));
					mCtrl.setDialogPosition (0f, 0f);
				}
			}
			else if(GuideDat.guideCount == 3){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_0_103");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition(3,GuideHelper.getArrowMainUIFood());
					mCtrl.setClickArea(0,GuideHelper.getBOXMainUIFood(),new Vector3(3.4f,0.6f,0f));
					mCtrl.setDialogPosition (0f, 0f);
				}
			}
			else if(GuideDat.guideCount == 4){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_0_104");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition(3,GuideHelper.getArrowMainUIForce());
					mCtrl.setClickArea(0,GuideHelper.getBOXMainUIForce(),new Vector3(3.4f,0.6f,0f));
					mCtrl.setDialogPosition (0f, 0f);
				}
			}
			else if(GuideDat.guideCount == 5){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_0_105");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition(1,GuideHelper.getArrowMainUIGold());
					mCtrl.setClickArea(0,GuideHelper.getBOXMainUIGold(),new Vector3(2.8f,0.6f,0f));
					mCtrl.setDialogPosition (0f, 0f);
				}
			}
			else if(GuideDat.guideCount == 6){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_0_106");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition(1,GuideHelper.getArrowMainUIJunGong());
					mCtrl.setClickArea(0,GuideHelper.getBOXMainUIJunGong(),new Vector3(2.8f,0.6f,0f));
					mCtrl.setDialogPosition (0f, 0f);
				}
			}
			else if(GuideDat.guideCount == 7){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_0_107");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition(1,GuideHelper.getArrowMainUIWeiWang());
					mCtrl.setClickArea(0,GuideHelper.getBOXMainUIWeiWang(),new Vector3(2.8f,0.6f,0f));
					mCtrl.setDialogPosition (0f, 0f);
				}
			}
			
		}//guideStep
		
	}//doGuide00
	
	
	
	
	
	
	//关闭
	private void doClickClose0(){
		
		// Closing the text-only page 0 advances to page 1 and keeps the dialog. Closing any of
		// pages 1 to 7 counts as a target click, so the dialog is destroyed and the next page
		// starts from a new one.
		if(GuideDat.guideCount == 0){
			GuideDat.guideCount = 1;
			flag = 1;
		}
		else if(GuideDat.guideCount >= 1 && GuideDat.guideCount <= 7 ){
			doClickTarget_0();
		}
		else{
			DDebug.Log ("    无响应逻辑doClickClose0     "+GuideDat.tolog());
		}
		
		
	}//doClickClose0
	
	
	//目标动作
	private void doClickTarget_0(){
		 // Each click destroys the current dialog, moves to the next count and sets flag so the
		 // next frame builds that page. For example, a click at count 4 leads to count 5, which
		 // shows "guide_0_105" over the gold display.
		 if(GuideDat.guideCount == 1){
			mCtrl.destroyUI();
			mCtrl = null;
			GuideDat.guideCount = 2;
			flag = 1;
			
		}
		else if(GuideDat.guideCount == 2){
			mCtrl.destroyUI();
			mCtrl = null;
			GuideDat.guideCount = 3;
			flag = 1;
			
		}else if(GuideDat.guideCount == 3){
			
			mCtrl.destroyUI();
			mCtrl = null;
			GuideDat.guideCount = 4;
			flag = 1;
		}else if(GuideDat.guideCount == 4){
			
			mCtrl.destroyUI();
			mCtrl = null;
			GuideDat.guideCount = 5;
			flag = 1;
		}else if(GuideDat.guideCount == 5){
			
			mCtrl.destroyUI();
			mCtrl = null;
			GuideDat.guideCount = 6;
			flag = 1;
		}else if(GuideDat.guideCount == 6){
			
			mCtrl.destroyUI();
			mCtrl = null;
			GuideDat.guideCount = 7;
			flag = 1;
		}else if(GuideDat.guideCount == 7){
			// Finishing page 7 moves to stage 1, count 0, and writes 1 into the player's
			// guidestep. No CMDMainCity call is made here, unlike the end of stage 1.
			GuideDat.guideCount = 0;
			GuideDat.guideStep = 1;
			PlayerGameData.getInstance().m.player.guidestep = 1;
			mCtrl.destroyUI();
			mCtrl = null;
			flag = 1;
			
		}else{
			DDebug.Log ("    无响应逻辑doClickTarget_0     "+GuideDat.tolog());
		}
		
	}//
	//***********主城引导0*****************
	//***********主城引导0*****************
	
	
	
	
	
	
	
	
	
	//***********主城引导1***************
	//***********主城引导1***************
	
	private void doGuide1(){
		// The first half of stage 1 runs as follows. Count 0 opens a dialog. Closing it shows
		// count 1 (text only), and closing again shows count 2, which points at the main-UI task
		// button. Clicking that target leads to count 3, then 12, 13 and 14 inside the task panel,
		// and finally to count 15 at building 1.
		if (flag == 1 && GuideDat.guideStep == 1) {
			
			if(GuideDat.guideCount == 0){
				string textStr = GuideDat.getValue ("guide_1_0");
				// Unlike the other pages, count 0 always asks for a new dialog without checking
				// whether mCtrl is already set.
				mCtrl = MainCityControl.setGuideDialog (textStr, this,false);
				
				
				flag = 0;
			}
			else if(GuideDat.guideCount == 1){
				string textStr = GuideDat.getValue ("guide_1_1");
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setTextOnly ();
				}
				
				flag = 0;
			}
			else if(GuideDat.guideCount == 2){
				string textStr = GuideDat.getValue ("guide_1_2");
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition(2,GuideHelper.getMainUITaskBtnArrowPos());
					mCtrl.setClickArea (1, GuideHelper.getMainUITaskBtnBOXPos(), new Vector3(2f,2f,0f));
				}

				flag = 0;
			}else if(GuideDat.guideCount == 3){
				// Count 3 builds no page. It opens the task panel with setTask(1,0), jumps to
				// count 12 and leaves flag at 1, so the next frame builds page 12 on top of that
				// panel. Counts 4 to 11 are never visited.
				GuideDat.guideCount = 12;
				ClickMainBtn.mMainCityControl.setTask(1,0);
				flag = 1;
			
			} else if (GuideDat.guideCount == 12) {//11-领取任务      对话2    
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_12");
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					
					mCtrl.setArrowPosition (1, GuideHelper.getUITaskArrowItem1 ());
					
					mCtrl.setClickArea (0, GuideHelper.getUITaskBOXItem1 (), new Vector3 (4f, 1f, 0f));

					mCtrl.setDialogPosition (0f, -99f);
				}
			}else if(GuideDat.guideCount == 13){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_13");
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition(1,GuideHelper.getUITaskArrowBtn1());
					mCtrl.setClickArea(0,GuideHelper.getUITaskBOXBtn(),new Vector3(4f,1f,0f));
					// The vertical dialog offset works out to (960 - 920) / 2 = 20.
					mCtrl.setDialogPosition(0f, (960f - 920f) / 2f);
				}
			}else if(GuideDat.guideCount == 14){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_14");
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition (4, GuideHelper.getUITaskArrowBtnClose ());
					mCtrl.setClickArea (1, GuideHelper.getUITaskBOXBtnClose (), new Vector3 (2.5f, 2.5f, 0f));
					mCtrl.setDialogPosition (0f, 0);
				}
			} else if (GuideDat.guideCount == 15) {
				flag = 0;
				// Page 15 shows the text under key "guide_1_21". The dialog was destroyed at count
				// 14, so a new one is created here. setTask(2,-1) then runs once, when this page
				// is built.
				string textStr = GuideDat.getValue ("guide_1_21");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition(2,GuideHelper.getArrowPosBuilding1());
					mCtrl.setClickArea(1,GuideHelper.getBOXPosBuilding1(),new Vector3(2f,2f,0f));
					mCtrl.setDialogPosition(0f, -111f);
				}
				
				ClickMainBtn.mMainCityControl.setTask(2,-1);
				DDebug.Log("任务关闭了-去升级主城");
			}
		}
	}//do guide1
	
	private void doGuide1_20(){
		// The second half of stage 1 covers counts 22 to 29. The sequence is: the upgrade button;
		// the upgrade itself; two text pages; the task button; collecting the task reward; closing
		// the panel; and a final text page whose close ends the stage.
		if (flag == 1 && GuideDat.guideStep == 1) {

			if(GuideDat.guideCount == 22){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_22");
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition(2, GuideHelper.getArrowPosBuildingUpdateBtn());
					mCtrl.setClickArea (0, GuideHelper.getBOXPosBuildingUpdateBtn(), new Vector3(3.5f,1.0f,0f));
					mCtrl.setDialogPosition (0, -64.15333f);
				}

				// setTianFu is called after the dialog is set up, on the same frame that page 22
				// is built.
				ClickMainBtn.mMainCityControl.setTianFu();
				DDebug.Log("主城1-升级按钮");
			
			}
			else if(GuideDat.guideCount == 23){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_23");
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setTextOnly ();
					mCtrl.setDialogPosition (0, 0);
				}
				// Before upgrading, this hides the building menu on Panel_Map when that object and
				// its CSBuildingMenu are found. It then selects building index 1 and calls
				// CtrlTianFu.updateBuilding for buildings 1 and 6.
				GameObject goMap = GameObject.Find("Panel_Map");
				if(null != goMap){
					CSBuildingMenu menu = goMap.GetComponent<CSBuildingMenu>();
					if(null != menu){
						menu.setGone();
					}
					
				}
				
				
				CSBuildingMenu.buildingIndex = 1;
				//地块1
				
				
				
				CtrlTianFu.updateBuilding(1);
				CtrlTianFu.updateBuilding(6);
				DDebug.Log("主城-升级CMD");
			
			}else if(GuideDat.guideCount == 24){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_24");
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setTextOnly();
					mCtrl.setDialogPosition (0,0);
				}
			}else if(GuideDat.guideCount == 25){
				//顺便删除功法面板
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_25");
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setTextOnly();
					mCtrl.setDialogPosition (0,0);
				}
				
				// Finds the panel by the tag ui_tianfu and calls gc on its CtrlTianFu before
				// destroying the GameObject.
				GameObject tf = GameObject.FindGameObjectWithTag("ui_tianfu");
				CtrlTianFu ctrltf = tf.GetComponent<CtrlTianFu> ();
				ctrltf.gc ();
				GameObject.Destroy (tf);
				tf = null;
				ctrltf = null;
				
			}else if(GuideDat.guideCount == 26){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_26");
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition(2, GuideHelper.getMainUITaskBtnArrowPos());
					mCtrl.setClickArea (1, GuideHelper.getMainUITaskBtnBOXPos(), new Vector3(2f,2f,0f));
					mCtrl.setDialogPosition (0f, 0);
				}
			}else if(GuideDat.guideCount == 27){
				
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_27");
				// The dialog is created again if needed because jumpToGetRewardStep can destroy it
				// and jump straight to count 27.
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setArrowPosition (2, GuideHelper.getUITaskArrowBtn1());
					mCtrl.setClickArea (0, GuideHelper.getUITaskBOXBtn (), new Vector3 (4f, 1f, 0f));
					mCtrl.setDialogPosition (0f, 0f);
				}
				
				
				ClickMainBtn.mMainCityControl.setTask(1,0);
			} else if (GuideDat.guideCount == 28) {
				
				flag = 0;
				// Page 28 reuses the text key "guide_1_27". It is the only page that passes false
				// as the second argument to setData.
				string textStr = GuideDat.getValue ("guide_1_27");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, false, 0f, 0f, this);
					mCtrl.setArrowPosition (4, GuideHelper.getUITaskArrowBtnClose ());
					mCtrl.setClickArea (1, GuideHelper.getUITaskBOXBtnClose (), new Vector3 (2.5f, 2.5f, 0f));
					mCtrl.setDialogPosition (0f, 0);
				}
			}else if (GuideDat.guideCount == 29) {
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_28");
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f, this);
					mCtrl.setTextOnly();
					mCtrl.setDialogPosition (0f, 0);
				}
				
				ClickMainBtn.mMainCityControl.setTask(2,0);
			}
			
			
			

			
		}
	}//do guide1_20
	
	
	/// <summary>
	/// Asks Task_main.isTaskID1AcceptAble for a mode, using 0 when there is no Task_main. Only mode
	/// 2 does anything: it opens the task panel with setTask(2,0), destroys the dialog and jumps to
	/// count 27 with flag 1. The next Update then rebuilds the reward page with a new dialog.
	/// guideStep is not checked here.
	/// </summary>
	public static void jumpToGetRewardStep(){
		int mode = -1;
		if (Task_main.getInstance () != null) {
			mode = Task_main.getInstance ().isTaskID1AcceptAble ();
		} else {
			mode = 0; //没有该任务  不该发生
		}

		if(mode == 0){
			//不需要做
		}
		else if(mode == 1){
			return;
		}
		else if(mode == 2){
			ClickMainBtn.mMainCityControl.setTask(2,0);
			mCtrl.destroyUI ();
			mCtrl = null;
			GuideDat.guideCount = 27;
			flag = 1;
		}
		else{
			//不应该发生
		}
	}
	
	//关闭
	private void doClickClose1(){
		
		
		// Closing only advances the text pages: 0 to 1, 1 to 2, and 23 to 24 to 25 to 26. Any
		// count not listed only logs.
		if(GuideDat.guideCount == 0){
			GuideDat.guideCount = 1;
			flag = 1;
		}else if(GuideDat.guideCount == 1){
			GuideDat.guideCount = 2;
			flag = 1;
		}else if(GuideDat.guideCount == 23){
			GuideDat.guideCount = 24;
			flag = 1;
		}else if(GuideDat.guideCount == 24){
			GuideDat.guideCount = 25;
			flag = 1;
		}else if(GuideDat.guideCount == 25){
			GuideDat.guideCount = 26;
			flag = 1;
		}else if( GuideDat.guideCount == 28){
			// At count 28, closing only closes the tips UI. The count stays 28 and flag stays 0,
			// so the page remains until its target is clicked.
			MainCityControl.closeTipsUI();
		}else if(GuideDat.guideCount == 29){
			
			// This ends stage 1. It sets step 10 in GuideDat and in the player data, sends
			// cmdChangeGuideStep(10) and destroys the dialog. Update has no branch for step 10, so
			// although flag is 1, no further page is built.
			GuideDat.guideCount = 0;
			GuideDat.guideStep = 10;
			PlayerGameData.getInstance().m.player.guidestep = 10;
			CMDMainCity.cmdChangeGuideStep (10);
			mCtrl.destroyUI();
			mCtrl = null;
			flag = 1;
			//主界面征战按钮光圈
			MainCityControl.setSeg (2);
		}else{
			DDebug.Log ("    无响应逻辑doClickClose1     "+GuideDat.tolog());
		}
		
		
	}//
	
	//目标动作
	private void doClickTarget1(){
		
		// Target clicks advance the pages that have an arrow. Count 13 sends CMDAcceptTask(1)
		// before moving on. Count 14 closes the tips and destroys the dialog. Count 27 sends
		// CMDGetRewardTask(1).
		if(GuideDat.guideCount == 2){
			GuideDat.guideCount = 3;
			flag = 1;
		}
		
		else if(GuideDat.guideCount == 12){
			GuideDat.guideCount = 13;
			flag = 1;
		}
		else if(GuideDat.guideCount == 13){
			CtrlZhuXian.CMDAcceptTask (1);
			
			GuideDat.guideCount = 14;
			flag = 1;
		}else if(GuideDat.guideCount == 14){
			MainCityControl.closeTipsUI();
			mCtrl.destroyUI();
			mCtrl = null;
			GuideDat.guideCount = 15;
			flag = 1;
		}else if(GuideDat.guideCount == 15){
			// The jump from 15 to 22 keeps the dialog alive, so page 22 can reconfigure it;
			// doGuide1_20 only touches mCtrl when it is not null.
			GuideDat.guideCount = 22;
			flag = 1;
		}else if(GuideDat.guideCount == 22){
			GuideDat.guideCount = 23;
			flag = 1;
		}
		
		
		
		
		
		else if(GuideDat.guideCount == 26){
			GuideDat.guideCount = 27;
			flag = 1;
		}else if(GuideDat.guideCount == 27){
			CtrlZhuXian.CMDGetRewardTask (1);
			
			GuideDat.guideCount = 28;
			flag = 1;
		}else if(GuideDat.guideCount == 28){
			MainCityControl.closeTipsUI();
			GuideDat.guideCount = 29;
			flag = 1;
		}else{
			DDebug.Log ("    无响应逻辑doClickTarget1     "+GuideDat.tolog());
		}
		
	}//
	
	
	//***********主城引导1***************
	//***********主城引导1***************
	
	
	
	
	
	
	
	
	//***********征战引导2***************
	//***********征战引导2***************
	private void doGuide2(){
		// Stage 2 has two pages. Count 0 points at the main campaign button. After that target is
		// clicked, count 1 calls ZhenZhanControl.createGuideData and sets
		// ClickMainBtn.loadCategory to 3 and isLoaded to true. Both pages clear flag.
		if (flag == 1 && GuideDat.guideStep == 2) {
			
			if(GuideDat.guideCount == 0){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_29");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f,this);
					
					
					
					mCtrl.setArrowPosition(2,GuideHelper.getArrowMainZZBtn());
					mCtrl.setClickArea(1,GuideHelper.getBOXPosMainZZBtn(),new Vector3(2.2f,2.2f,0f));
					mCtrl.setDialogPosition(0,0);
				}
			}else if(GuideDat.guideCount == 1){
				//创建假数据
			    flag = 0;
				DDebug.Log("从主城跳到征战场景");
				ZhenZhanControl.createGuideData();
				ClickMainBtn.loadCategory = 3;
				ClickMainBtn.isLoaded = true;
			}
			
		}
	
	}//do guide2
	//关闭
	private void doClickClose_2(){
		
		// Only a count of 99999 is handled here; every other count just logs. doClickClose_11 and
		// doClickClose_12 work the same way.
		if(GuideDat.guideCount == 99999  ){
			GuideDat.guideCount = 1;
			flag = 1;
		}else{
			DDebug.Log ("    无响应逻辑doClickClose_2     "+GuideDat.tolog());
		}
		
		
	}//
	
	//目标动作
	private void doClickTarget_2(){
		// Clicking at count 0 moves to page 1, and clicking at count 1 moves to count 2, for which
		// doGuide2 has no branch.
		if(GuideDat.guideCount == 0){
			GuideDat.guideCount = 1;
			flag = 1;
		}else if(GuideDat.guideCount == 1){
			GuideDat.guideCount = 2;
			flag = 1;
		}else{
			DDebug.Log ("    无响应逻辑doClickTarget_2     "+GuideDat.tolog());
		}
		
	}//

	//--------------------------------
	//地图上建造完成，让玩家点击
	private void doGuide11(){
		// Stage 11 has two counts. Count 0 points at the building upgrade button, with the dialog
		// raised to y 150. After that target is clicked, count 1 selects building index 1 and
		// calls ClickBuilding.updateBuilding(1), then moves the guide to step 10, count 0.
		if (flag == 1 && GuideDat.guideStep == 11) {
			
			if(GuideDat.guideCount == 0){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_22");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f,this);
					mCtrl.setArrowPosition(2,GuideHelper.getArrowMainBtnUpdateBuilding());
					mCtrl.setClickArea(0,GuideHelper.getBOXPosMainBtnUpdateBuilding(),new Vector3(3f,1f,0f));
					mCtrl.setDialogPosition(0,150);
				}
			}else if(GuideDat.guideCount == 1){
				//执行升级
				flag = 0;
				CSBuildingMenu.buildingIndex = 1;
				ClickBuilding.updateBuilding(1);
				
				// The new step 10 is set in GuideDat only; it is not written to PlayerGameData
				// here. With flag left at 0 and no Update branch for step 10, no further page
				// follows.
				GuideDat.guideCount = 0;
				GuideDat.guideStep = 10;
				
				//隐藏 menu
				GameObject goMap = GameObject.Find("Panel_Map");
				// The menu is hidden only when Panel_Map is found. The dialog is destroyed and
				// GuideDat.gc is called only when mCtrl is set.
				if(null != goMap){
					CSBuildingMenu menu = goMap.GetComponent<CSBuildingMenu>();
					menu.setGone();
					menu = null;
				}
				goMap = null;
				
				if(null != mCtrl){
					mCtrl.destroyUI();
					GuideDat.gc();
				}
			}
			
		}
	}//
	
	
	//关闭
	private void doClickClose_11(){
		
		if(GuideDat.guideCount == 99999  ){
			GuideDat.guideCount = 1;
			flag = 1;
		}else{
			DDebug.Log ("    无响应逻辑 doClickClose_11     "+GuideDat.tolog());
		}
		
		
	}//
	
	//目标动作
	private void doClickTarget_11(){
		//msgbox 升级
		if(GuideDat.guideCount == 0){
			// A click at count 0 moves to count 1, and the next frame carries out the upgrade. Any
			// other count only logs.
			GuideDat.guideCount = 1;
			flag = 1;
		}else{
			DDebug.Log ("    无响应逻辑 doClickTarget_11     "+GuideDat.tolog());
		}
		
	}//
	
	//---------------广茂仓升级
	
	//--------------------------------
	//地图上建造完成，让玩家点击
	private void doGuide12(){
		// Stage 12 has three counts. Count 0 points at the upgrade button, using key
		// "guide_1_222". Count 1 selects building 6, calls ClickBuilding.updateBuilding(6) and
		// points at the buy button, using inline text rather than a GuideDat key. Count 2 leaves
		// the stage.
		if (flag == 1 && GuideDat.guideStep == 12) {
			
			if(GuideDat.guideCount == 0){
				flag = 0;
				string textStr = GuideDat.getValue ("guide_1_222");
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f,this);
					mCtrl.setArrowPosition(2,GuideHelper.getArrowMainBtnUpdateBuilding());
					mCtrl.setClickArea(0,GuideHelper.getBOXPosMainBtnUpdateBuilding(),new Vector3(3f,1f,0f));
					mCtrl.setDialogPosition(0,150);
				}
			}else if(GuideDat.guideCount == 1){
				//点商店
				flag = 0;
				// updateBuilding(6) runs every time this page is built. That happens only once per
				// advance, because flag has already been cleared.
				CSBuildingMenu.buildingIndex = 6;
				ClickBuilding.updateBuilding(6);
				string textStr = "点击购买按钮,打开商店界面";
				if(null == mCtrl){
					mCtrl = MainCityControl.setGuideDialog (textStr,this, false);
				}
				
				if(null != mCtrl){
					mCtrl.setData(textStr, true, 0f, 0f,this);
					mCtrl.setArrowPosition(2,GuideHelper.getArrowMainBtnBuy());
					mCtrl.setClickArea(0,GuideHelper.getBOXPosMainBtnBuy(),new Vector3(3f,1f,0f));
					mCtrl.setDialogPosition(0,0);
				}
			
			}else if(GuideDat.guideCount == 2){
				//购买商品
				
				
				flag = 0;
				
				// Moves to step 13, count 0, and calls setGood(1,1). Neither Update nor the two
				// callbacks have a branch for step 13, so the main-city guide goes no further
				// after this.
				GuideDat.guideStep = 13;
				GuideDat.guideCount = 0;
				
				ClickMainBtn.mMainCityControl.setGood(1,1);
				
				//隐藏 menu
				GameObject goMap = GameObject.Find("Panel_Map");
				CSBuildingMenu menu = goMap.GetComponent<CSBuildingMenu>();
				menu.setGone();
				menu = null;
				goMap = null;
				
				
			}
			
			
			
			
			
			
			
		}
	}//
	
	
	//关闭
	private void doClickClose_12(){
		
		if(GuideDat.guideCount == 99999  ){
			GuideDat.guideCount = 1;
			flag = 1;
		}else{
			DDebug.Log ("    无响应逻辑 doClickClose_11     "+GuideDat.tolog());
		}
		
		
	}//
	
	//目标动作
	private void doClickTarget_12(){
		//msgbox 升级
		if(GuideDat.guideCount == 0){
			
			// A click at count 0 moves to count 1 and keeps the dialog, so page 1 reconfigures it.
			// A click at count 1 moves to count 2 and destroys the dialog, because page 2 shows no
			// dialog.
			GuideDat.guideCount = 1;
			flag = 1;
		}else if(GuideDat.guideCount == 1){
			//购买商品
			GuideDat.guideCount = 2;
			flag = 1;
			
			
			mCtrl.destroyUI();
			mCtrl = null;
			
			
		}else{
			DDebug.Log ("    无响应逻辑 doClickTarget_11     "+GuideDat.tolog());
		}
		
	}//
}//class
