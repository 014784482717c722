/*
 * Runs the hero selection and naming screen: the player picks one of up to eight heroes, the
 * choice is highlighted, and a random name fills the input. Confirming validates the name with the
 * server, then sends the selection, then requests user data; Update starts each step when the
 * previous callback sets the static rflag. Failures close the rotating progress bar and show the
 * server reason as a tip. After user data arrives, it sets CtrlLoading.stateToLoading to 1 and
 * loads the loading scene, destroying this UI when that load finishes. Escape instead returns to
 * the cover and closes the socket.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CtrlSelectGeneral : MonoBehaviour
{
	
		private const string format = "属性:   [ff0000]统{0}[-]    [00c0ff]勇{1}[-]    [cc00ff]智{2}[-]\n战力:  {3}\n兵种:  {4}";
	
		private GameObject KuangKuang;
		private GameObject panelLoading;
		private GameObject panelMain;
		private GameObject objCommonTip;
		private GameObject objSubUI;
		public GameObject detail;
		public UILabel labelTips;
		/// <summary>
		/// Key of the selected hero in InitGeneralInfo, 1 to 8, matching the ButtonN object names.
		/// </summary>
		private int selectdGeneralIndex = 1;
		UIInput minput;
		private string sentName = "";
	
		GameObject objProgressbar;
		private AsyncOperation asynOper;
		
		/// <summary>
		/// Static result flag written by server callbacks and consumed by Update. 11100, 11101 and
		/// 11102 mark the three successful steps, the same code times 100 marks each failure, and 1
		/// marks a local error.
		/// </summary>
		private static int rflag = -1;
		private static string reason = string.Empty;
	
		/// <summary>
		/// Loads hero data first so that later lookups by key in confirm and Update can find
		/// entries.
		/// </summary>
		void Start ()
		{
				InitGeneralInfo.getInstance ().loadGeneralData ();
				initWidgets ();
				updateHighLight (1);			
		}
	
		private void initWidgets ()
		{
				if (null != labelTips) {
						labelTips.text = "请选择一个英雄!";
				}
				if (null != objSubUI) {
						objSubUI.SetActive (false);
				}
			
				// Keeps the last UIInput found; clickBtnRandomName fills it next, so an input
				// child must exist.
				UIInput[] inputs = this.GetComponentsInChildren<UIInput> ();
				foreach (UIInput input in inputs) {
						minput = input;
				}
				inputs = null;
				clickBtnRandomName ();
		}
	
	
		void OnDestroy ()
		{
				gc ();
		}
	
		/// <summary>
		/// Releases textures and destroys their objects, and clears sprite and label resources on
		/// active children. It runs from OnDestroy and from destroyUI, whose DestroyImmediate
		/// triggers OnDestroy, so it can run twice.
		/// </summary>
		public void gc ()
		{
				Debug.LogWarning ("CtrlSelectGeneral--OnDestroy");
				objCommonTip = null;
				panelMain = null;
				panelLoading = null;
				KuangKuang = null;
				
				UITexture[] uitexs = this.GetComponentsInChildren<UITexture> ();
				for (int i = 0, imax = uitexs.Length; i < imax; i++) {
						UITexture uitex = uitexs [i];
						if (null != uitex) {
								uitex.mainTexture = null;
								uitex.material = null;
								uitex.shader = null;
								DestroyObject (uitex.gameObject);
						}
						uitex = null;
				}
				uitexs = null;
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
				
				detail = null;
		}
	
		private void Button1OnClick ()
		{
				updateHighLight (1);
		}
	
		private void Button2OnClick ()
		{
				updateHighLight (2);
		}
	
		private void Button3OnClick ()
		{
				updateHighLight (3);
		}
	
		private void Button4OnClick ()
		{
				updateHighLight (4);
		}
	
		private void Button5OnClick ()
		{
				updateHighLight (5);
		}
	
		private void Button6OnClick ()
		{
				updateHighLight (6);
		}
		
		private void Button7OnClick ()
		{
				updateHighLight (7);
		}
		private void Button8OnClick ()
		{
				updateHighLight (8);
		}
	
		private void backClicked ()
		{
				Debug.Log ("background clicked .............................");
				objSubUI.SetActive (false);
		}
		
		private void clickBtnRandomName ()
		{
				minput.text = RandomName.getRandomFullName ();	
		}
	
		private void showProgressbar ()
		{
		
				// Parents the rotating bar under InitCover.mParent at its origin with unit scale;
				// closeProgressbar releases it.
				GameObject objAsset = Resources.Load ("login/Panel_RotateBar") as GameObject;
				objProgressbar = GameObject.Instantiate (objAsset) as GameObject;
				objProgressbar.SetActive (true);
				objProgressbar.transform.parent = InitCover.mParent.transform;
				objProgressbar.transform.localPosition = new Vector3 (0, 0, 0);
				objProgressbar.transform.localScale = new Vector3 (1f, 1f, 1f);
				objAsset = null;
		}
	
		/// <summary>
		/// Null-checked so that every failure branch in Update can call it even when no bar is
		/// showing.
		/// </summary>
		private void closeProgressbar ()
		{
				if (null != objProgressbar) {
						objProgressbar.GetComponent<RotateProgress>().gc();
						GameObject.DestroyImmediate (objProgressbar);
						objProgressbar = null;
				}
		}
	
	
		/// <summary>
		/// Shows the "sp" highlight sprite only on the button named Button plus the id, and sets
		/// the detail sprite to the id repeated three times; for example, 3 gives "333".
		/// </summary>
		private void updateHighLight (int clickedid)
		{
				selectdGeneralIndex = clickedid;
				string sbutton = "Button";
				selectdGeneralIndex = clickedid;

				UIButton[] uibts = this.gameObject.GetComponentsInChildren<UIButton> ();
				foreach (UIButton uibt in uibts) {
						// Only names of up to seven characters, such as Button1, are considered;
						// buttons with longer names are skipped.
						if (null != uibt && uibt.gameObject.name.Length <= sbutton.Length + 1) {
								UISprite[] uiHighLights =  uibt.GetComponentsInChildren<UISprite> ();
								bool isSelected = false;
								if (uibt.name == "Button" + clickedid) {
										isSelected = true;
										UISprite uisp = detail.GetComponent<UISprite> ();
										uisp.spriteName = string.Empty + clickedid + clickedid + clickedid;
								} else {
										isSelected = false;
								}
								foreach (UISprite uis in uiHighLights) {
										if (uis.name == "sp") {
												if (isSelected) {
														uis.alpha = 1f;
												} else {
														uis.alpha = 0f;
												}
										}
								}
								uiHighLights = null;
						}
				}
				uibts = null;
		}
	
		/// <summary>
		/// Reloads hero data if missing, then positions and fills the detail popup for the selected
		/// hero; ids 7 and 8 keep its previous position.
		/// </summary>
		private void setGeneralDetail ()
		{
				InitGeneralInfo iginfo = InitGeneralInfo.getInstance ();
				if (null == iginfo || null == iginfo.list) {
						InitGeneralInfo.getInstance ().loadGeneralData ();
				}
				InitGeneralItem generalItem =  InitGeneralInfo.getInstance ().getGeneralByKey (selectdGeneralIndex);
				if (null != generalItem && null != objSubUI) {
						objSubUI.SetActive (true);
						switch (selectdGeneralIndex) {
						case 1:
								objSubUI.transform.localPosition = new Vector3 (-2.61345f, 12.30642f, 0f);
								break;
						case 2:
								objSubUI.transform.localPosition = new Vector3 (16f + 0.35185f, 12.30642f, 0f);
								break;
						case 3:
								objSubUI.transform.localPosition = new Vector3 (30f, 12.30642f, 0f);
								break;
						case 4:
								objSubUI.transform.localPosition = new Vector3 (-12.61345f, 12.30642f, 0f);
								break;
						case 5:
								objSubUI.transform.localPosition = new Vector3 (8f, 5.30642f, 0f);
								break;
						case 6:
								objSubUI.transform.localPosition = new Vector3 (21f, 5.30642f, 0f);
								break;
						default:
								break;
						}
						UILabel[] uils = objSubUI.GetComponentsInChildren<UILabel> ();
						foreach (UILabel uil in uils) {
								if (null != uil) {
										string name = uil.gameObject.name;
										// Maps label object names to the field each one shows;
										// labels with other names are left unchanged.
										Dictionary<string,int> dics = new Dictionary<string, int> (7);
										dics.Add ("LabelBtnStart", 0);
										dics.Add ("Label1", 1);
										dics.Add ("Label2", 2);
										dics.Add ("Label3", 3);
										dics.Add ("Label4", 4);
										dics.Add ("Label5", 5);
										dics.Add ("Label6", 6);
										int i;
										if(dics.TryGetValue(name,out i)){
											switch(i){
												case 0:
													uil.text = "确定";
													break;
												case 1:
													uil.text ="[ffff00]英雄名字:[-][ffffff]" + generalItem.name;
													break;
												case 2:
													uil.text = "[ffff00]伤害:[-][ffffff]" + generalItem.s_tong;
													break;
												case 3:
													uil.text = "[ffff00]战力:[-][ffffff]" + generalItem.s_yong;
													break;
												case 4:
													uil.text = "[ffff00]魔法:[-][ffffff]" + generalItem.s_zhi;
													break;
												case 5:
													uil.text = "[ffff00]兵种:[-][ffffff]" + generalItem.soiderType;
													break;
												case 6:
													uil.text = "[ffff00]战力说明:[-][ffffff]" + generalItem.zf;
													break;
											}
										}
								} 
						}
						uils = null;
				}

		}
		
		private void destroyUI(){
				gc ();
				GameObject.DestroyImmediate(this.gameObject); 
				Resources.UnloadUnusedAssets ();
		}
	
		/// <summary>
		/// Starts the confirm chain: shows the bar, subscribes cmdNameVadCallBack, and sends the
		/// name for validation. An empty name instead sets rflag to 1, so Update shows an error
		/// tip.
		/// </summary>
		private void clickBtnConfirm ()
		{
				InitGeneralItem item = InitGeneralInfo.getInstance ().getGeneralByKey (selectdGeneralIndex);
				Debug.Log ("选将 ："+ selectdGeneralIndex+"   validatedName:"+User.getUser().validatedName +"\t\t\titem:"+item.tolog());
				string generalName = minput.text;
				if (null != item && null != generalName && generalName.Length > 0) {		
						showProgressbar ();
						DParserSys.getInstance ().handler += new DParserSys.DParserHandler (cmdNameVadCallBack);
						// Stored so that the later select command sends the name that was
						// validated, even if the input changes meanwhile.
						sentName = generalName;
						CMDMainCity.cmdVadNickName (generalName);		
				} else {
						reason = " error ";
						rflag = 1;
				}
		}
	
		private void btnCloseDetailUI ()
		{
				if (objSubUI != null) {
						objSubUI.SetActive (false);
				}
		}
	
	
		/// <summary>
		/// Any reply counts as passed unless r is 1, which sets the failure flag and keeps the
		/// server reason.
		/// </summary>
		private void cmdNameVadCallBack (int h, int r, object obj)
		{
				DParserSys.getInstance ().handler -= new DParserSys.DParserHandler (cmdNameVadCallBack);
				Debug.Log ("    cmdNameVadCallBack   " + h + "   r:" + r);
				rflag = 11100;
				if (r == 1) {					
						rflag = 1110000;	
						reason = (string)obj;					
				}
		}
	
		/// <summary>
		/// Same pattern for the selection reply: any reply passes unless r is 1.
		/// </summary>
		private void cmdCallBack (int h, int r, object obj)
		{
				DParserSys.getInstance ().handler -= new DParserSys.DParserHandler (cmdCallBack);
				Debug.Log ("    cmdCallBack   " + h + "   r:" + r);		
				rflag = 11101;						
				if (r == 1) {	
						rflag = 1110100;
						reason = (string)obj;
				}
		}
	
		/// <summary>
		/// Unlike the two callbacks above, success here needs header 11102 and r of 0; other
		/// replies without r of 1 leave rflag unchanged, and the progress bar stays up.
		/// </summary>
		private void cmdUserInfoCallBack (int h, int r, object obj)
		{
				DParserUser.getInstance ().handler -= new DParserUser.DParserHandler (cmdUserInfoCallBack);
				Debug.Log ("    cmdCallBack   " + h + "   r:" + r); 
				if (h == 11102 && r == 0) {
						rflag = 11102;
				}
				if (r == 1) {
						rflag = 1110200;
						reason = (string)obj;
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Escape abandons selection: closes the bar, shows the cover, destroys this UI and
				// closes the socket.
				if ((Input.GetKey (KeyCode.Escape))) {
						closeProgressbar ();
						InitCover.showMainCover ();
						destroyUI ();
						NIOSocket.getInstance ().close ();					
				}
				// Name accepted: subscribes for the next reply, then sends the selected hero's
				// sid, its index and the stored name.
				if (rflag == 11100) {
						rflag = -1;
						DParserSys.getInstance ().handler += new DParserSys.DParserHandler (cmdCallBack);
						InitGeneralItem item = InitGeneralInfo.getInstance ().getGeneralByKey (selectdGeneralIndex);
						string generalName = sentName;
						Debug.Log (item.tolog()+"       "+generalName);
						CMDMainCity.cmdSelectGeneral (item.sid, selectdGeneralIndex, generalName);
				}
				if (rflag == 1110000) {
						rflag = -1;
						closeProgressbar ();
						InitCover.showTipsUI (string.Empty + reason, null);		
				}
				// Selection accepted: requests user data, whose reply leads on to the loading
				// scene.
				if (rflag == 11101) {
						rflag = -1;
						DParserUser.getInstance ().handler += new DParserUser.DParserHandler (cmdUserInfoCallBack);
						CMDMainCity.cmd11102 ();
				}
				if (rflag == 1110100) {
						rflag = -1;
						closeProgressbar ();
						string rwhy = reason;
						// Falls back to a fixed message when the server gave no reason.
						if (null == reason || reason.Length <= 0) {
								rwhy = "创建角色失败";
						}
						InitCover.showTipsUI (string.Empty + rwhy, null);		
				}				
				if (rflag == 11102) {
						rflag = -1;
						closeProgressbar ();

						// Tells the loading screen to fetch building data and then enter the main
						// city.
						CtrlLoading.stateToLoading = 1;
						StartCoroutine (loadLoadingScene ());
 
				}
				if (rflag == 1110200) {
						rflag = -1;
						closeProgressbar ();
						string rwhy = reason;
						if (null == reason || reason.Length <= 0) {
								rwhy = "玩家信息更新失败 或者 创建角色失败";
						}
						InitCover.showTipsUI (string.Empty + rwhy, null);		
				}
				if (rflag == 1) {
						rflag = -1;
						closeProgressbar ();
						InitCover.showTipsUI (string.Empty + reason, null);
				}
				// Once the loading scene is ready, this selection UI is destroyed.
				if (null != asynOper) {
						if (asynOper.isDone) {
								destroyUI ();
						}
				} 
		}
		
		private IEnumerator loadLoadingScene ()
		{
				asynOper = Application.LoadLevelAsync ("s_loading");
				yield return asynOper; 
		}
}
