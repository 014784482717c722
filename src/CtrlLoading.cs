/*
 * Runs a loading screen that picks a target scene from the static stateToLoading code set by other
 * screens, shows progress on a label and slider, and loads the scene asynchronously before
 * destroying itself. Start calls loadWidgets, which either sends the first-battle tutorial request
 * or, for state 1, requests building data; for the other listed states it sets rflag to
 * F_START_LOAD directly. Network callbacks record their results in the static rflag and reason.
 * Update polls rflag each frame and calls loadScene, whose coroutine stores the AsyncOperation
 * that Update then follows until done. OnDestroy resets the static state for the next loading
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public  class CtrlLoading : MonoBehaviour
{
		
		/// <summary>
		/// Scene code read by loadWidgets and loadScene: -1 login, 1 main city, 2 campaign detail,
		/// 3 campaign map, 5 PK, 16 area, 32 world; -999 means unset.
		/// </summary>
		public static int stateToLoading = -999;
		
		private const int F_START_LOAD = 120;
		private const int F_11102 = 11102;
		private const int F_11102_FAIL = 1110200;
		private const int F_12200 = 12200;
		
		private UILabel labelInfo;
		private UISlider slider;
		
		private AsyncOperation asynOper;
		private string text = string.Empty;

		/// <summary>
		/// Static so that callbacks and Update share it. -1 means nothing is pending, 120 asks
		/// Update to load the scene, and other values are server command results.
		/// </summary>
		private static int rflag = -1;
		private static string reason = string.Empty;
		
		void Start ()
		{
				Resources.UnloadUnusedAssets ();
				Debug.LogWarning (" LOADING 场景  stateToLoading:" + stateToLoading);
				loadWidgets ();
				
		}
			
		/// <summary>
		/// Called from Update once the async load is done; destroying this object runs OnDestroy,
		/// which resets the shared static state.
		/// </summary>
		private void closeUI(){
					//关闭loading
					gc ();

					GameObject.DestroyImmediate (this.gameObject);
						
					Resources.UnloadUnusedAssets ();
		}
				
		void OnDestroy ()
		{
				stateToLoading = -999;
				rflag = -1;
				gc ();
				asynOper = null;
				Resources.UnloadUnusedAssets ();
		}
		
		/// <summary>
		/// Clears button targets, sprite atlases and names, and label text and fonts on active
		/// child widgets so they drop their references; it runs from both closeUI and OnDestroy.
		/// </summary>
		public void gc ()
		{
				Debug.LogWarning ("OnDestroy-CtrlLoading-1");
				
				UIButtonMessage[] uibms = this.gameObject.GetComponentsInChildren<UIButtonMessage> ();
				foreach (UIButtonMessage uibm in uibms) {
						if (null != uibm) {
								uibm.target = null;
						}
				}
				uibms = null;
				UISprite[] uis = this.gameObject.GetComponentsInChildren<UISprite> ();
				foreach (UISprite uisp in uis) {
						if (null != uisp) {
								uisp.atlas = null;
								uisp.spriteName = null;
						}
				}
				uis = null;
				UILabel[] uils = this.gameObject.GetComponentsInChildren<UILabel> ();
				foreach (UILabel uil in uils) {
						if (null != uil) {
								uil.text = null;

								uil.font = null;
						}
				}
				uils = null;
		}
		
		public void loadWidgets ()
		{
				this.gameObject.SetActive (true);
				// Keeps the last label and slider found; a slider child must exist, because
				// slider.sliderValue is set right after.
				UILabel[] uils = this.gameObject.GetComponentsInChildren<UILabel> ();
				foreach (UILabel uil in uils) {
						labelInfo = uil;
				}
				UISlider[] uis = this.gameObject.GetComponentsInChildren<UISlider> ();
				foreach (UISlider uisl in uis) {
						slider = uisl;
				}				
				slider.sliderValue = 0;
				updateProgresss (0);
				// The tutorial check runs before the state branch; when the guide starts, the state
				// request is skipped.
				if (triggerGuide ()) {	
						Debug.LogWarning ("要去征战执行引导");	
						loadZZBattleScene (1);//征战的第一副本
						return;
				}

				string sInfo = string.Empty;
				// State 1 waits for building data before loading, and the other listed states load
				// on the next Update. An unlisted state leaves rflag unchanged, so the label shows
				// only "0%".
				if (1 == CtrlLoading.stateToLoading) {
						sInfo = "正在加载玩家信息...";
						initBuilding ();
				} else if (32 == CtrlLoading.stateToLoading) {
						sInfo = "正在加载世界场景...";
						rflag = F_START_LOAD;
				} else if (16 == CtrlLoading.stateToLoading) {
						sInfo = "正在加载地区场景...";
						rflag = F_START_LOAD;
				} else if (3 == CtrlLoading.stateToLoading) {
						sInfo = "正在加载征战地图...";
						rflag = F_START_LOAD;
				} else if (2 == CtrlLoading.stateToLoading) {
						sInfo = "正在加载征战场景...";
						rflag = F_START_LOAD;
				} else if (5 == CtrlLoading.stateToLoading) {
						sInfo = "正在加载PK场景...";
						rflag = F_START_LOAD;
				}else if (-1 == CtrlLoading.stateToLoading) {
						sInfo = "正在加载...";
						rflag = F_START_LOAD;
				}
				text = sInfo;
				updateLabel (sInfo);	
		}
		
		//检查新手引导
		//判断是否新手引导状态并且没有参加过引导,有则去征战执行引导
		private bool  triggerGuide ()
		{		
				PlayerGameData pgd = PlayerGameData.getInstance ();			
				if (pgd != null && pgd.m != null && pgd.m.player != null) {
						if (pgd.getGuideStep () == 0 && GuideDat.guideCount < 0) {
								pgd.m.player.guidestep = 2; //防止后面走完主场景流程去征战场景三星不弹成就和升级自动加注关闭per
								GuideDat.guideStep = 2;
								GuideDat.guideCount = 2;
								GuideDat.initGuideData ();
								return  true;
						} else {
								Debug.LogWarning ("不引导guidestep=" + pgd.getGuideStep ());
						}
				}
				return false;
		}
		
		/// <summary>
		/// Subscribes before sending the enter command so that the reply reaches powerInfoCallBack.
		/// </summary>
		private void loadZZBattleScene (int powerid)
		{
				DParserZhenZhang.getInstance ().handler += new DParserZhenZhang.DParserHandler (powerInfoCallBack);
				CSUIZZMapControl.powerid = 1;
				CMDZhenZhanMap.cmdEnterPower (1);
		}
		
		/// <summary>
		/// On success (r is 0) this switches the target to state 2 and flags a load, so Update
		/// loads the campaign detail scene; the handler removes itself, so it handles one reply.
		/// </summary>
		private void powerInfoCallBack (int h, int r, object obj)
		{
				DParserZhenZhang.getInstance ().handler -= new DParserZhenZhang.DParserHandler (powerInfoCallBack);
				Debug.Log ("33100 CALLBACK回调 " + obj);
				if (r == 0) {
						stateToLoading = 2;
						rflag = F_START_LOAD;
				} else {
				}
		}
		
		
		
		
		
		
		
		
		//加载玩家信息
		private void initUserInfo ()
		{
				// Subscribes first so that userInfoCallBack receives the 11102 reply.
				DParserUser.getInstance ().handler += new DParserUser.DParserHandler (userInfoCallBack);			
				CMDMainCity.cmd11102 ();
		}
		
		//加载建筑信息
		private void initBuilding ()
		{
				// Subscribes first so that buildInfoCallBack receives the 12200 reply, which lets
				// Update load the main city.
				DParserBuilding.getInstance ().handler += new DParserBuilding.DParserHandler (buildInfoCallBack);
				CMDMainCity.cmdUpdate12200 ();
		}
		
		private void updateLabel (string msg)
		{
				//当labelInfo为空时(加载没完成),不允许更新label
				if (null != labelInfo) {
						// Appends the slider percentage; for example, a value of 0.2 gives msg
						// followed by 20%.
						labelInfo.text = msg + (int)(slider.sliderValue * 100) + "%";
				}
		}
		
		private void updateProgresss (float value)
		{
				if (slider != null) {
						slider.sliderValue = value;
						updateLabel (text);
				}
		}
		
		
		
		/// <summary>
		/// Header 11102 sets the progress flag; r of 1 overrides it with the failure flag and keeps
		/// the reason, and Update then only clears that flag.
		/// </summary>
		private void userInfoCallBack (int h, int r, object obj)
		{
				DParserUser.getInstance ().handler -= new DParserUser.DParserHandler (userInfoCallBack);
				Debug.Log ("    userInfoCallBack   " + h + "   r:" + r);
				if (h == F_11102) {	
						rflag = F_11102;
				}
				if (r == 1) {
						rflag = F_11102_FAIL;
						reason = (string)obj;
				}
		}
		
		/// <summary>
		/// Only header 12200 with r of 0 counts as success. r of 1 sets rflag to 1, which Update
		/// just resets, so no scene is loaded.
		/// </summary>
		private void buildInfoCallBack (int h, int r, object obj)
		{
				DParserBuilding.getInstance ().handler -= new DParserBuilding.DParserHandler (buildInfoCallBack);
				Debug.Log ("    buildInfoCallBack   " + h + "   r:" + r);
				if (h == F_12200 && r == 0) {
						rflag = F_12200;
				} 
				if (r == 1) {
						rflag = 1;
						reason = (string)obj;
				}
		}
		
		/// <summary>
		/// Each branch resets rflag before acting, so each callback result is handled once.
		/// </summary>
		void Update ()
		{
				if (rflag == F_11102) {
						rflag = -1;
						updateLabel ("正在加载主城信息...");	
						updateProgresss (0.2f);								
				}
				if (rflag == F_11102_FAIL) {
						rflag = -1;					
				}
				// The building reply loads a scene only while the target is the main city.
				// F_START_LOAD loads any state above -10, so the unset value -999 never loads.
				if (rflag == F_12200 && 1 == stateToLoading) {
						rflag = -1;
						Resources.UnloadUnusedAssets ();
						updateLabel ("正在加载主场景...");
						loadScene (CtrlLoading.stateToLoading);
				} else if (rflag == F_START_LOAD && stateToLoading > -10) {
						rflag = -1;
						loadScene (CtrlLoading.stateToLoading);
				}
				
				
				// Escape opens the exit confirmation only while UICommonTip.FLAG is 0.
				if ((Input.GetKey (KeyCode.Escape))) {
						if (UICommonTip.FLAG == 0) {
								ExitGame.getInstance ().showExitGameTips (MainCityControl.objCommonTips);
						}
				}
				// The load coroutines set asynOper. While loading, the slider follows its
				// progress; once it is done, the loading UI is destroyed.
				if (null != asynOper) {
						if (!asynOper.isDone) {
								Debug.Log ("    场景   progress:" + asynOper.progress);
								updateProgresss (asynOper.progress);
						} else {		
								closeUI ();
						} 
				} 
				if (rflag == 1) {
						rflag = -1;
				}		
		} 
		
		private void loadScene (int whichtoloading)
		{
				// Unlisted codes start no load, leaving asynOper null and the screen in place.
				switch (whichtoloading) {
				case -1:
						StartCoroutine (loadCover ());//加载场景
						break;
				case 32:
						StartCoroutine (loadWorldScene ());//加载场景
						break;
				case 16:
						AreaControl.isFrom = GameSetting.state;
						StartCoroutine (loadAreaScene ());//加载场景
						break;
				case 1:
						StartCoroutine (loadMainScene ());//加载场景
						break;
				case 3:
						StartCoroutine (loadZZScene ());//加载场景
						break;
				case 2:
						StartCoroutine (loadZhenZhanDetailScene ());//加载场景
						break;
				case 5:
						StartCoroutine (loadZZpkScene ());//加载场景
						break;
						
				}
		}
		
		/// <summary>
		/// Each loader stores its AsyncOperation in asynOper before yielding, so Update can poll
		/// it.
		/// </summary>
		private IEnumerator loadCover ()
		{		
				asynOper = Application.LoadLevelAsync ("s_login");
				yield return asynOper; 			
		}
		
		private IEnumerator loadMainScene ()
		{		
				asynOper = Application.LoadLevelAsync ("s_maincity");
				yield return asynOper; 			
		}
		private IEnumerator loadWorldScene ()
		{
				asynOper = Application.LoadLevelAsync ("s_world");
				yield return asynOper; 			
		}
		
		private IEnumerator loadAreaScene ()
		{
				asynOper = Application.LoadLevelAsync ("s_area");
				yield return asynOper; 			
		}
		
		private IEnumerator loadZZScene ()
		{		
				asynOper = Application.LoadLevelAsync ("s_zhenzhan");
				yield return asynOper; 			
		}
		private IEnumerator loadZhenZhanDetailScene ()
		{		
				asynOper = Application.LoadLevelAsync ("s_zhenzhan_detail_11");
				yield return asynOper; 			
		}
		private IEnumerator loadZZpkScene ()
		{		
				asynOper = Application.LoadLevelAsync ("s_zzpk");
				yield return asynOper; 			
		}
}
