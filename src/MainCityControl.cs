/*
 * Runs the main city screen's UI. On Start it caches a "seg" object and a tip dialog found by tag,
 * and hides both. Its public methods then open panels on request. Each panel opener shows the seg
 * object, writes the given item id into a static field on the panel's class, instantiates the
 * assigned prefab and parents it under the camera named by parentName, stopping at the first
 * camera that matches. Static helpers show tips, toasts and guide dialogs through the same tag
 * lookups and camera search, so callers need no instance. The last opened panel is kept in subui,
 * which setTask's hide branch destroys.
 */
using UnityEngine;
using System;

public class MainCityControl : MonoBehaviour
{
		/// <summary>
		/// The panel openers act only on these two values; any other int passes both branches and
		/// does nothing beyond the setSeg call and the prefab check.
		/// </summary>
		public const int V_VISBLE = 1;
		public const int V_GONE = 2;
		/// <summary>
		/// Static, so it is shared by all instances; each Start overwrites it with the active
		/// object tagged "seg", or with null if there is none.
		/// </summary>
		public static GameObject objectSEG;
		/// <summary>
		/// Holds either the active object tagged "tipdialog" or, if none was found at Start, the
		/// objTips field; the static tip methods search for the tag again whenever this is null.
		/// </summary>
		public static GameObject objCommonTips;

		/// <summary>
		/// Panels are parented under the first entry of Camera.allCameras whose GameObject has
		/// exactly this name; Camera.allCameras lists only enabled cameras.
		/// </summary>
		public static readonly string parentName = "CameraNGUI_Map";
		/// <summary>
		/// Toggled by showProgressBar and closeProgressBar, which do nothing while it is
		/// unassigned.
		/// </summary>
		public GameObject objRotateProgressbar;
		public GameObject objTips;
		public  GameObject prefabBox;
		public  GameObject prefabCD;
		public  GameObject prefabHomeOffice;
		public  GameObject prefabGeneral;
		public  GameObject prefabGood;
		public  GameObject prefabLegion0;
		public  GameObject prefabLegion1;
		public  GameObject prefabTask;
		public  GameObject prefabMail;
		public  GameObject prefabRankList;
		public  GameObject prefabChat;
		public GameObject prefabSettingUI;
		/// <summary>
		/// The panel instance most recently created by an opener. Openers set it to null and then
		/// reassign it, OnDestroy clears it, and setTask's hide branch destroys whatever it holds.
		/// </summary>
		private GameObject subui;

		/// <summary>
		/// Only drops the reference. The panel instance lives under the camera, not under this
		/// object, so it stays in the scene.
		/// </summary>
		void OnDestroy ()
		{
				Debug.LogWarning ("********MainCityControl-OnDestroy          state:" + GameSetting.state);
				subui = null;
		}

		void Start ()
		{
				Debug.LogWarning ("MainCityControl-Start \t\tstate:" + GameSetting.state);

				// The seg object is looked up before setSeg so that the call can hide it; with no
				// tagged object, setSeg finds objectSEG null and does nothing.
				objectSEG = GameObject.FindGameObjectWithTag ("seg");
				setSeg (V_GONE);
				// The fallback objTips is not deactivated here, unlike a dialog that was found by
				// tag.
				objCommonTips = GameObject.FindGameObjectWithTag ("tipdialog");
				if (null != objCommonTips) {
						objCommonTips.SetActive (false);
				} else {
						objCommonTips = objTips;
				}


		}

		/// <summary>
		/// Requires a CtrlChatSevice component on this same GameObject, because the result of
		/// GetComponent is used without a null check.
		/// </summary>
		public void setChatHandler ()
		{
				CtrlChatSevice chatSevice = gameObject.GetComponent<CtrlChatSevice> ();
				chatSevice.setChatCallBack ();
	
		}

		/// <summary>
		/// Both update methods forward to CSPlayerValue, so callers can refresh player info through
		/// this class.
		/// </summary>
		public static void updatePlayBaseInfo ()
		{
				CSPlayerValue.updatePlayerInfo ();
		}

		public static void updatePlayBaseInfoByCMD ()
		{
				CSPlayerValue.updatePlayerInfoByCMD ();
		}

		/// <summary>
		/// FindGameObjectWithTag returns only active objects, so a dialog that is already hidden
		/// and was never cached is not found, and the call then does nothing.
		/// </summary>
		public  static void closeTipsUI ()
		{
				if (objCommonTips == null) {
						objCommonTips = GameObject.FindGameObjectWithTag ("tipdialog");
				}
				if (null != objCommonTips) {
						objCommonTips.SetActive (false);
				}
		}

		public static void showTips (string msg)
		{
				showTips (msg, null);
		}

		/// <summary>
		/// The title is always empty. Concatenating msg with string.Empty turns a null msg into "",
		/// and listener may be null, as the one-argument overload passes. The message is logged
		/// whether or not the dialog could be shown.
		/// </summary>
		public static void showTips (string msg, UICommonListener listener)
		{
		
				if (objCommonTips == null) {
						objCommonTips = GameObject.FindGameObjectWithTag ("tipdialog");
				}
				if (null != objCommonTips) {
						UICommonTip obj = objCommonTips.GetComponent<UICommonTip> ();
						if (null != obj) {
								obj.setTipUIVisble (string.Empty, msg + string.Empty, listener);
						} else {
								Debug.LogWarning ("can not show tips:  UICommonTip == null ,showTips  in maincitycontrol.cs  ");
						}
				} else {
						Debug.LogWarning (" can not show tips: objCommonTips == null ,showTips in maincitycontrol.cs  ");
				}
				Debug.Log ("提示=" + msg);
		}

		/// <summary>
		/// Only V_VISBLE activates the object; every other value deactivates it, so setSeg(2) and
		/// setSeg(0) both hide it. When objectSEG is null, nothing happens.
		/// </summary>
		public static void setSeg (int visble)
		{
				Debug.Log (" 关闭SEG ");
		if (null != objectSEG) {
						objectSEG.SetActive (visble == V_VISBLE ? true : false);
				

				}
		}

		/// <summary>
		/// Searches for the "labeltoast" tag on every call, with no caching, and needs that object
		/// to be active and to carry a ToastLabel; 0 is passed as startToast's second argument.
		/// </summary>
		public static void setToast (string msg,Color c)
		{
				GameObject comfLabelToast = GameObject.FindGameObjectWithTag ("labeltoast");

				ToastLabel toastlabel = comfLabelToast.GetComponent<ToastLabel> ();
				toastlabel.startToast (msg, 0,c);
		}

		/// <summary>
		/// A linear scan that returns the first camera with the matching name, or null when none
		/// matches; it does the same as the static getCameraUI.
		/// </summary>
		Camera getParent ()
		{
				Camera[] cs = Camera.allCameras;
				foreach (Camera c in cs) {
							
						if (c.gameObject.name == parentName) {
								return c;
						}
				}
				return null;
		}

		/// <summary>
		/// Unlike the other openers, this one does not call setSeg, and it places the copy with
		/// scale (9.5, 6, 1) and offset (-1, 0.5, 0) instead of the origin at unit scale. When the
		/// prefab is missing, it shows a message through the uiCommTipPanel of a CSBuildingMenu on
		/// this GameObject.
		/// </summary>
		public void setHomeOffcie (int visble ,int itemid)
		{
				Debug.Log ("setHomeOffcie");
				if (null == prefabHomeOffice) {
						Debug.LogWarning (" null == anchorHomeOffice ,no prefabs ");

						CSBuildingMenu mmbtu = gameObject.GetComponent<CSBuildingMenu> ();
						UICommonTip uitip = mmbtu.uiCommTipPanel.GetComponent<UICommonTip> ();
						uitip.setTipUIVisble (string.Empty, "内政无法加载", null);
						
				
						return;
				}

				if (visble == V_GONE) {
						prefabHomeOffice.SetActive (false);
				} else if (visble == V_VISBLE) {
						
						// The id is written before Instantiate, so it is already set when the new
						// copy's components wake up.
						Homeoffice20.itemid=itemid;
						subui = null;
						subui = Instantiate (prefabHomeOffice) as GameObject;
						// If no camera matches, the copy stays at the scene root with the prefab's
						// transform, and subui still refers to it.
						Camera[] cs = Camera.allCameras;
						foreach (Camera c in cs) {
								
								if (c.gameObject.name == parentName) {
						
										subui.transform.parent = c.transform;
										subui.SetActive (true);
										subui.transform.localScale=new Vector3(9.5f,6,1);
										subui.transform.localPosition=new Vector3(-1,0.5f,0);
										Debug.Log(subui.transform.localScale.ToString());
										return;
								}
						}
				}
		
		}

		/// <summary>
		/// Loads the prefab from Resources on every call. The local subui hides the field, so this
		/// panel is not tracked and setTask cannot destroy it. If no camera matches, the copy is
		/// left unparented.
		/// </summary>
		public void setHomeOfficeZhenShou ()
		{
				String path = "ui/ui_zhenshou";
				GameObject prefab = Resources.Load (path) as GameObject;
				GameObject subui = Instantiate (prefab) as GameObject;
				Camera cameraUI = getParent ();
				if (null != cameraUI) {
						subui.transform.parent = cameraUI.transform;
						subui.SetActive (true);
						subui.transform.localPosition = new Vector3 (0, 0, 0);
						subui.transform.localScale = new Vector3 (1, 1, 1);
				}
		}

		/// <summary>
		/// setSeg runs before the prefab check, so the seg object is shown even when the method
		/// then returns early because the prefab is missing.
		/// </summary>
		public void setGeneral (int visble, int itemid)
		{
				Debug.Log ("setGeneral");
				setSeg(V_VISBLE);
				if (null == prefabGeneral) {
						Debug.LogWarning (" null == prefabGeneral ,no prefabs ");
						
						CSBuildingMenu mmbtu = gameObject.GetComponent<CSBuildingMenu> ();
						UICommonTip uitip = mmbtu.uiCommTipPanel.GetComponent<UICommonTip> ();
						uitip.setTipUIVisble (string.Empty, " general load failed", null);

						return;
				}
		
				if (visble == V_GONE) {
						prefabGeneral.SetActive (false);
				} else if (visble == V_VISBLE) {
			
						// The setGood, setLegion, setLegionJoined, setTask, setMail and
						// setRankList openers follow this same pattern, each writing the id to its
						// own panel's static field.
						General20.itemid=itemid;
						subui = null;
						subui = Instantiate (prefabGeneral) as GameObject;
						Camera[] cs = Camera.allCameras;
						foreach (Camera c in cs) {
			
								if (c.gameObject.name == parentName) {
			
				
										subui.transform.parent = c.transform;
										subui.SetActive (true);
										subui.transform.localPosition = new Vector3 (0, 0, 0);
										subui.transform.localScale = new Vector3 (1f, 1f, 1f);
										return;
								}
						}
				}
		
		}

		/// <summary>
		/// Same flow as setGeneral, with prefabGood and Good.itemid.
		/// </summary>
		public void setGood (int visble,int itemid)
		{
				Debug.Log ("setGood");
				setSeg (V_VISBLE);
				if (null == prefabGood) {
						Debug.LogWarning (" null == setGood ,no prefabs ");
						
						CSBuildingMenu mmbtu = gameObject.GetComponent<CSBuildingMenu> ();
						UICommonTip uitip = mmbtu.uiCommTipPanel.GetComponent<UICommonTip> ();
						uitip.setTipUIVisble (string.Empty, "内政无法加载", null);
						
					

						return;
				}
		
				if (visble == V_GONE) {
						prefabGood.SetActive (false);
				} else if (visble == V_VISBLE) {
			Good.itemid=itemid;
						subui = null;
						subui = Instantiate (prefabGood) as GameObject;
						Camera[] cs = Camera.allCameras;
						foreach (Camera c in cs) {
			
								if (c.gameObject.name == parentName) {
			
				
										subui.transform.parent = c.transform;
										subui.SetActive (true);
										subui.transform.localPosition = new Vector3 (0, 0, 0);
										subui.transform.localScale = new Vector3 (1f, 1f, 1f);
										return;
								}
						}
				}
		
		}

		/// <summary>
		/// This opener and setLegionJoined share the same code but use different prefabs
		/// (prefabLegion0 and prefabLegion1) and different static id fields, so the caller chooses
		/// which panel opens.
		/// </summary>
		public void setLegion (int visble,int itemid)
		{
				Debug.Log ("setLegion");
				setSeg (V_VISBLE);
				if (null == prefabLegion0) {
						Debug.LogWarning (" null == setLegion ,no prefabs ");
						CSBuildingMenu mmbtu = gameObject.GetComponent<CSBuildingMenu> ();
						UICommonTip uitip = mmbtu.uiCommTipPanel.GetComponent<UICommonTip> ();
						uitip.setTipUIVisble (string.Empty, " prefabLegion NULL", null);				

						return;
				}
		
				if (visble == V_GONE) {
						prefabLegion0.SetActive (false);
				} else if (visble == V_VISBLE) {
LegionCtrl.itemid=itemid;
						subui = null;
				

						subui = Instantiate (prefabLegion0) as GameObject;
						Camera[] cs = Camera.allCameras;
						foreach (Camera c in cs) {
			
								if (c.gameObject.name == parentName) {
			
				
										subui.transform.parent = c.transform;
										subui.SetActive (true);
										subui.transform.localPosition = new Vector3 (0, 0, 0);
										subui.transform.localScale = new Vector3 (1f, 1f, 1f);
										return;
								}
						}
				}
		
		}
		
		/// <summary>
		/// Same as setLegion, with prefabLegion1 and LegionCtrl1.itemid.
		/// </summary>
		public void setLegionJoined (int visble,int itemid)
		{
				Debug.Log ("setLegion");
				setSeg (V_VISBLE);
				if (null == prefabLegion1) {
						Debug.LogWarning (" null == setLegionJoined ,no prefabs ");
						CSBuildingMenu mmbtu = gameObject.GetComponent<CSBuildingMenu> ();
						UICommonTip uitip = mmbtu.uiCommTipPanel.GetComponent<UICommonTip> ();
						uitip.setTipUIVisble (string.Empty, " prefabLegion1 NULL", null);				
			
						return;
				}
		
				if (visble == V_GONE) {
						prefabLegion1.SetActive (false);
				} else if (visble == V_VISBLE) {
						LegionCtrl1.itemid=itemid;
						subui = null;
			 
						subui = Instantiate (prefabLegion1) as GameObject;
						Camera[] cs = Camera.allCameras;
						foreach (Camera c in cs) {
			
								if (c.gameObject.name == parentName) {
			
					
										subui.transform.parent = c.transform;
										subui.SetActive (true);
										subui.transform.localPosition = new Vector3 (0, 0, 0);
										subui.transform.localScale = new Vector3 (1f, 1f, 1f);
										return;
								}
						}
				}
				
		}

	
		/// <summary>
		/// The only opener whose hide branch removes an instance. Every opener overwrites subui, so
		/// this branch destroys whichever panel was opened last; it then resets Mission.itemid to 0
		/// and clears the reference.
		/// </summary>
		public void setTask (int visble,int itemid)
		{
				Debug.Log ("setTask");
				setSeg (V_VISBLE);
				if (null == prefabTask) {
						Debug.LogWarning (" null == setTask ,no prefabs ");
						
						CSBuildingMenu mmbtu = gameObject.GetComponent<CSBuildingMenu> ();
						UICommonTip uitip = mmbtu.uiCommTipPanel.GetComponent<UICommonTip> ();
						uitip.setTipUIVisble (string.Empty, " prefabTask NULL", null);
			
						return;
				}
		
				if (visble == V_GONE) {

						DestroyImmediate(subui);
					Mission.itemid=0;
						subui=null;
				} else if (visble == V_VISBLE) {
					Mission.itemid=itemid;
						subui = null;
				
								
						subui = Instantiate (prefabTask) as GameObject;
						Camera[] cs = Camera.allCameras;
						foreach (Camera c in cs) {
			
								if (c.gameObject.name == parentName) {
			
				
										subui.transform.parent = c.transform;
										subui.SetActive (true);
										subui.transform.localPosition = new Vector3 (0, 0, 0);
										subui.transform.localScale = new Vector3 (1f, 1f, 1f);
										return;
								}
						}
				}
		
		}

		/// <summary>
		/// Same flow as setGeneral, writing the id to Letter.itemid.
		/// </summary>
		public void setMail (int visble,int itemid)
		{
				Debug.Log ("setMail");
				setSeg(V_VISBLE);
				if (null == prefabMail) {
						Debug.LogWarning (" null == prefabMail ,no prefabs ");
						
						CSBuildingMenu mmbtu = gameObject.GetComponent<CSBuildingMenu> ();
						UICommonTip uitip = mmbtu.uiCommTipPanel.GetComponent<UICommonTip> ();
						uitip.setTipUIVisble (string.Empty, " prefabMail NULL", null);
			
						return;
				}
		
				if (visble == V_GONE) {
						prefabMail.SetActive (false);
				} else if (visble == V_VISBLE) {
			
						Letter.itemid = itemid;
						subui = null;
						subui = Instantiate (prefabMail) as GameObject;
						Camera[] cs = Camera.allCameras;
						foreach (Camera c in cs) {
			
								if (c.gameObject.name == parentName) {
			
				
										subui.transform.parent = c.transform;
										subui.SetActive (true);
										subui.transform.localPosition = new Vector3 (0, 0, 0);
										subui.transform.localScale = new Vector3 (1f, 1f, 1f);
										return;
								}
						}
				}
		
		}
		
		
		/// <summary>
		/// Same flow, writing the id to PaiMing.itemid.
		/// </summary>
		public void setRankList (int visble,int itemid)
		{
				Debug.Log ("prefabRankList");
				setSeg (V_VISBLE);
				if (null == prefabRankList) {
						Debug.LogWarning (" null == prefabRankList ,no prefabs ");
						CSBuildingMenu mmbtu = gameObject.GetComponent<CSBuildingMenu> ();
						UICommonTip uitip = mmbtu.uiCommTipPanel.GetComponent<UICommonTip> ();
						uitip.setTipUIVisble (string.Empty, " prefabRankList NULL", null);
			
						return;
				}
		
				if (visble == V_GONE) {
						prefabRankList.SetActive (false);
				} else if (visble == V_VISBLE) {
			
						PaiMing.itemid=itemid;
						subui = null;
						subui = Instantiate (prefabRankList) as GameObject;
						Camera[] cs = Camera.allCameras;
						foreach (Camera c in cs) {
			
								if (c.gameObject.name == parentName) {
			
				
										subui.transform.parent = c.transform;
										subui.SetActive (true);
										subui.transform.localPosition = new Vector3 (0, 0, 0);
										subui.transform.localScale = new Vector3 (1f, 1f, 1f);
										return;
								}
						}
				}
		
		}
		
		
		/// <summary>
		/// Also writes to PaiMing.itemid. It places its copy at local z -80.03905 instead of the
		/// origin used by most other openers.
		/// </summary>
		public void setBox (int visble,int itemid)
		{
				Debug.Log ("setBox");
				setSeg(V_VISBLE);
				if (null == prefabBox) {
						Debug.LogWarning (" null == setBox ,no prefabs ");
						CSBuildingMenu mmbtu = gameObject.GetComponent<CSBuildingMenu> ();
						UICommonTip uitip = mmbtu.uiCommTipPanel.GetComponent<UICommonTip> ();
						uitip.setTipUIVisble (string.Empty, " setBox NULL", null);
			
						return;
				}
		
				if (visble == V_GONE) {
						prefabBox.SetActive (false);
				} else if (visble == V_VISBLE) {
			
							PaiMing.itemid=itemid;
						subui = null;
						subui = Instantiate (prefabBox) as GameObject;
						Camera[] cs = Camera.allCameras;
						foreach (Camera c in cs) {
			
								if (c.gameObject.name == parentName) {
			
											
										subui.transform.parent = c.transform;
										subui.SetActive (true);
											subui.transform.localPosition = new Vector3 (0, 0,-80.03905f);
										subui.transform.localScale = new Vector3 (1f, 1f, 1f);
										return;
								}
						}
				}
		
		}
		
		/// <summary>
		/// Identical to setBox, including the PaiMing.itemid write and the z offset, but it uses
		/// prefabCD.
		/// </summary>
		public void setCDPanel (int visble, int itemid)
		{
				Debug.Log ("setCDPanel");
				setSeg(V_VISBLE);
				if (null == prefabCD) {
						Debug.LogWarning (" null == setCDPanel ,no prefabs ");
						CSBuildingMenu mmbtu = gameObject.GetComponent<CSBuildingMenu> ();
						UICommonTip uitip = mmbtu.uiCommTipPanel.GetComponent<UICommonTip> ();
						uitip.setTipUIVisble (string.Empty, " setCDPanel NULL", null);
			
						return;
				}
		
				if (visble == V_GONE) {
						prefabCD.SetActive (false);
				} else if (visble == V_VISBLE) {
			
							PaiMing.itemid=itemid;
						subui = null;
						subui = Instantiate (prefabCD) as GameObject;
						Camera[] cs = Camera.allCameras;
						foreach (Camera c in cs) {
			
								if (c.gameObject.name == parentName) {
			
				
										subui.transform.parent = c.transform;
										subui.SetActive (true);
									subui.transform.localPosition = new Vector3 (0, 0,-80.03905f);
										subui.transform.localScale = new Vector3 (1f, 1f, 1f);
										return;
								}
						}
				}
		
		}

		/// <summary>
		/// itemid is ignored here, because the chat panel has no static id field to set. The log
		/// and warning texts match those of setCDPanel.
		/// </summary>
		public void setChat (int visble, int itemid)
		{
				Debug.Log ("setCDPanel");
				setSeg(V_VISBLE);
				if (null == prefabChat) {
						Debug.LogWarning (" null == setCDPanel ,no prefabs ");
						CSBuildingMenu mmbtu = gameObject.GetComponent<CSBuildingMenu> ();
						UICommonTip uitip = mmbtu.uiCommTipPanel.GetComponent<UICommonTip> ();
						uitip.setTipUIVisble (string.Empty, " setCDPanel NULL", null);
			
						return;
				}
		
				if (visble == V_GONE) {
						prefabChat.SetActive (false);
				} else if (visble == V_VISBLE) {
			
						subui = null;
						subui = Instantiate (prefabChat) as GameObject;
						Camera[] cs = Camera.allCameras;
						foreach (Camera c in cs) {
			
								if (c.gameObject.name == parentName) {
			
				
										subui.transform.parent = c.transform;
										subui.SetActive (true);
										subui.transform.localPosition = new Vector3 (0, 0, 0);
										subui.transform.localScale = new Vector3 (1f, 1f, 1f);
										return;
								}
						}
				}
		
		}

		/// <summary>
		/// visble is ignored: whenever the prefab is assigned, a new copy opens. It is held in the
		/// local subui1, so subui is left unchanged. openSettingUI runs only when the named camera
		/// is found; otherwise the copy stays in the scene unopened.
		/// </summary>
		public void setSettingUI (int visble)
		{
				if (null != prefabSettingUI) {

						GameObject subui1 = Instantiate (prefabSettingUI) as GameObject;
						Camera[] cs = Camera.allCameras;
						foreach (Camera c in cs) {
				
								if (c.gameObject.name == parentName) {
				
					
										subui1.transform.parent = c.transform;
										subui1.SetActive (true);
										subui1.transform.localPosition = new Vector3 (0, 0, 0);
										subui1.transform.localScale = new Vector3 (1f, 1f, 1f);
										// The component is fetched from the subui1 copy just
										// created.
										CtrlSetttingUI c1 = subui1.GetComponent<CtrlSetttingUI> ();
										c1.openSettingUI ();
										return;
								}
						}
				}
		
		}

		/// <summary>
		/// Unlike setHomeOfficeZhenShou, this null-checks the loaded prefab before instantiating
		/// it; it also leaves subui untouched.
		/// </summary>
		public void setTianFu ()
		{
				GameObject prefab = Resources.Load (GameSetting.PATH_TIANFU) as GameObject;
				if (null != prefab) {
						GameObject subui = Instantiate (prefab) as GameObject;
						Camera cameraUI = getParent ();
						if (null != cameraUI) {
								subui.transform.parent = cameraUI.transform;
								subui.SetActive (true);
								subui.transform.localPosition = new Vector3 (0, 0, 0);
								subui.transform.localScale = new Vector3 (1, 1, 1);
						}
				}
		}
		
		/// <summary>
		/// Builds a panel at runtime instead of from a prefab. The new object gets the NGUI layer
		/// and a UIPanel sorted by depth, and it is parented to this object's parent rather than to
		/// the UI camera. The animation then starts with the given atlas path.
		/// </summary>
		public void setSimpleAnim (  string atalsPath)
		{
				GameObject simpleAnim=new GameObject();
				simpleAnim.layer=LayerMask.NameToLayer(GameSetting.LAYER_CONST_NGUIUI);
				UIPanel uiPanle= simpleAnim.AddComponent<UIPanel>();
				uiPanle.sortByDepth=true;
				simpleAnim.transform.parent=transform.parent;
				CtrlSimpleAnim ctrl=simpleAnim.AddComponent<CtrlSimpleAnim>();
				ctrl.startAnim(atalsPath);
		}
	

		public void showProgressBar ()
		{
				if (null != objRotateProgressbar) {
						objRotateProgressbar.SetActive (true);
				}
		}

		public void closeProgressBar ()
		{
				if (null != objRotateProgressbar) {
						objRotateProgressbar.SetActive (false);
				}
		}
		
		/// <summary>
		/// A static version of getParent, so static helpers such as setGuideDialog can find the UI
		/// camera without an instance.
		/// </summary>
		public  static Camera getCameraUI ()
		{
			Camera[] cs=Camera.allCameras;
			foreach (Camera c in cs) {
				
				if (c.gameObject.name == parentName) {
					return c;
				}
			}
			
			
			return null;
			
		}
				
		
		/// <summary>
		/// Both short overloads use the effect flag true and position (0, 0). This one also makes
		/// the dialog destroyable on click.
		/// </summary>
		public static CtrlGuideDialog setGuideDialog (string msg,GuideUIListener listener)
		{
			return setGuideDialog(msg,true,0,0,listener,true);
		}
		public static CtrlGuideDialog setGuideDialog (string msg,GuideUIListener listener,bool isdestroy)
		{
			return setGuideDialog(msg,true,0,0,listener,isdestroy);
		}
		
		/// <summary>
		/// Loads "guide/GuideDialog" on every call. If the named camera is missing, it falls back
		/// to the first enabled camera, which requires at least one such camera to exist. The
		/// dialog is placed at local z -250, and destroy-on-click is set before setData. The method
		/// returns null when the prefab fails to load, or when the copy has no CtrlGuideDialog; in
		/// that case the copy remains in the scene.
		/// </summary>
		public static CtrlGuideDialog setGuideDialog (string msg,bool isTypeEffice,int x,int y,GuideUIListener listener,bool isDestroy)
		{
			Debug.Log ("   \t\t设置引导UI  "+GuideDat.tolog());
			Debug.Log("   \t\t设置引导UI :"+msg);
						GameObject prefab = Resources.Load ("guide/GuideDialog") as GameObject;
						if (null != prefab) {
								GameObject subui = Instantiate (prefab) as GameObject;
								
								Camera camera = getCameraUI ();
								if (camera == null) {
										camera = Camera.allCameras [0];
								}
								
								subui.transform.parent = camera.transform;
								subui.SetActive (true);
						subui.transform.localPosition =new Vector3(0f,0f,-250f);
								subui.transform.localScale = new Vector3 (1f, 1f, 1f);
				
								CtrlGuideDialog ctrlGuide = subui.GetComponent<CtrlGuideDialog> ();
								if (null != ctrlGuide) {
									ctrlGuide.setDestroyAbleWhenClicked(isDestroy);
										ctrlGuide.setData (msg,isTypeEffice ,x,y,listener);
										return ctrlGuide;
								} else {
										Debug.LogWarning ( " ---------------obj null   ,setGuideDialog maincityctronol");
								}
				
						}
			return null;
		}
		
}
