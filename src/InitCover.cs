/*
 * Root of the login flow: on Start it records its own object as the shared parent mParent and
 * opens the main cover. Each static show method loads a prefab from the login/ resource folder,
 * instantiates and activates it, and parents it under mParent with zero local position and unit
 * scale, so mParent must be set before any of them runs. The tip methods also reset the shared
 * UICommonTip.FLAG to -1 before passing on the message.
 */
using UnityEngine;
 
public class InitCover : MonoBehaviour {
	
	/// <summary>
	/// Folder prefix; each panel path is this plus one of the names below, for example
	/// login/Panel_VadName.
	/// </summary>
	public const string nPrefabFolder 	= "login/";
	public const string nCoverName 		= "Panel_Main";
	public const string nLoginUIName 	= "Panel_LoginUI";
	public const string nRegUIName 		=  "Panel_RegUI";
	public const string nServerName 	=  "Panel_Server";
	public const string nVadName		=  "Panel_VadName";
	public const string nSSGeneral		=  "Panel_SGeneral";
	public const string nSettingUIName 	= "UI_Setting";
	public const string nCommonTip 		="Panel_Tips";
	public const string nCommonTipLogin ="Panel_Tips_Login";
	public const string nRotateProgress = "Panel_RotateBar";

	/// <summary>
	/// Static parent for every panel, spinner and tip; null until Start runs.
	/// </summary>
	public static GameObject mParent = null;
	void Awake(){
		Debug.LogWarning("InitCover.Awake                "+Application.platform);
		GameSound.loadSoundObject();
	}
	// Use this for initialization
	void Start () {
		// Unloads assets no longer referenced before the cover is built.
		Resources.UnloadUnusedAssets();
		mParent = this.gameObject;
		showMainCover();
	}

	/// <summary>
	/// Shared by the panel openers; showMainCover and the tip methods repeat the same steps inline.
	/// </summary>
	private static void loadPrefab( string prefabPath ){
		GameObject objCover = Resources.Load(prefabPath) as GameObject;
		GameObject objloadCover = Instantiate(objCover) as GameObject;
		objloadCover.SetActive(true);
		// Assigning parent keeps the world transform, so local position and scale are reset
		// afterwards to put the panel at the parent's origin at size 1.
		objloadCover.transform.parent = mParent.transform;
		objloadCover.transform.localPosition = new Vector3(0f,0f,0f);
		objloadCover.transform.localScale = new Vector3(1f,1f,1f);
		
		objCover = null;
	}
	
	public static void showMainCover(){
	
		GameObject objCover = Resources.Load(nPrefabFolder+nCoverName) as GameObject;
		GameObject objloadCover = Instantiate(objCover) as GameObject;
		objloadCover.SetActive(true);
		objloadCover.transform.parent = mParent.transform;
		objloadCover.transform.localPosition = new Vector3(0f,0f,0f);
		objloadCover.transform.localScale = new Vector3(1f,1f,1f);
		
		objCover = null;
		
	}

	public static void showSetting(){
		loadPrefab(nPrefabFolder + nSettingUIName);
	}

	public static void showLoginUI(){
		loadPrefab(nPrefabFolder + nLoginUIName);
	}

	public static void showRegUI(){
		 
		loadPrefab(nPrefabFolder + nRegUIName);
	}

	public static void showServerUI(){
		 
		loadPrefab(nPrefabFolder + nServerName);
	}

	public static void showVadName(){
		 
		loadPrefab(nPrefabFolder + nVadName);
	}
	public static void showSelectGeneral(){
		
		loadPrefab(nPrefabFolder + nSSGeneral);
	}
		
	public static void showTipsUI(string msg,UICommonListener listener){
		
		GameObject objCover = Resources.Load(nPrefabFolder+nCommonTip) as GameObject;
		GameObject objloadCover = Instantiate(objCover) as GameObject;
		objloadCover.SetActive(true);
		objloadCover.transform.parent = mParent.transform;
		objloadCover.transform.localPosition = new Vector3(0f,0f,0f);
		objloadCover.transform.localScale = new Vector3(1f,1f,1f);
		UICommonTip ut = objloadCover.GetComponent<UICommonTip>();
		// Resets the shared flag to -1 before showing, clearing any value a previous tip left.
		UICommonTip.FLAG= -1;
		ut.setTipUIVisble(null,msg,listener);
		
		objCover = null;
	}


		
	/// <summary>
	/// Same steps as showTipsUI, but with the Panel_Tips_Login prefab.
	/// </summary>
	public static void showTipsUILogin(string msg,UICommonListener listener){
		
		GameObject objCover = Resources.Load(nPrefabFolder+nCommonTipLogin) as GameObject;
		GameObject objloadCover = Instantiate(objCover) as GameObject;
		objloadCover.SetActive(true);
		objloadCover.transform.parent = mParent.transform;
		objloadCover.transform.localPosition = new Vector3(0f,0f,0f);
		objloadCover.transform.localScale = new Vector3(1f,1f,1f);
		UICommonTip ut = objloadCover.GetComponent<UICommonTip>();
		UICommonTip.FLAG= -1;
		ut.setTipUIVisble(null,msg,listener);
		
		objCover = null;
	}
}
