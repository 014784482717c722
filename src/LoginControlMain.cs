/*
 * Drives the login main panel: it sets defaults on Start, hides some buttons per platform, routes
 * the panel's buttons to registration, login, settings or a quick start, and handles the HTTP
 * results in loginSucced and loginFailed. Quick start logs in with saved credentials or requests a
 * new account. The static UICommonTip.FLAG, with commonTipUI and isCommonTipShow, tells doConfirm
 * whether a confirmed tip means going on to the server list (4) or exiting. The static handlers of
 * the login and register screens are used to destroy this panel.
 */
using UnityEngine;

public class LoginControlMain : MonoBehaviour,WWWListener,UICommonListener,SelmelinLoginOKListener{
	public const string BTN_CLOSE 		="close";
	public const string BTN_LOGIN 	= "btn";
	public const string BTN_OK 		= "ButtonOK";
	public const string BTN_START 	= "ButtonStart";
	private const string BTN_REG 	= "ButtonReg";
	private const string BTN_LOGINGAME="ButtonLogin";
	private const string BTN_SETTING 	= "ButtonSetting";
	
	private GameObject commonTipUI;
	/// <summary>
	/// Static, so it stays set across instances until doConfirm or doCancel clears it; while set it
	/// blocks a second exit prompt.
	/// </summary>
	private static bool isCommonTipShow = false;


	private const string nLoginUIName = "Panel_LoginUI";
	
	private GameObject objProgressbar;
	// Use this for initialization
	void Start () {
		
		GameSound.setDefault();
		LoginUIControl.setDefultUserInfo();
		Resources.UnloadUnusedAssets();
		GameSetting.state = -1;//状态置空
		Debug.Log("屏幕DPI:" + Screen.width + "   " + Screen.height);
		GameSetting.LCDW = Screen.width;
		GameSetting.LCDH = Screen.height;



		// On Android the register button is moved off screen to (1111,1111) rather than disabled;
		// the spinner shows at start only when the init flag read here is 0.
		if ( Application.platform == RuntimePlatform.Android ){
			GameObject objReg = GameObject.Find(BTN_REG);
			objReg.transform.localPosition = new Vector3(1111f,1111f,1f);
			objReg = null;
            
            if (SelmelinAndroidSdkInit.fromFlag == 0)
            {
			    showProgressbar();
            }
		}

		// On WP8 three more buttons are moved off screen the same way; GameObject.Find returns
		// only active objects, so each must be active at this point.
		if( Application.platform == RuntimePlatform.WP8Player ){
			GameObject objReg = GameObject.Find("ButtonGamemore");
			objReg.transform.localPosition = new Vector3(1111f,1111f,1f);       
			objReg = null;

			objReg = GameObject.Find("ButtonAbout");
			
			objReg.transform.localPosition = new Vector3(1111f,1111f,1f);       
			
			objReg = null;

			objReg = GameObject.Find("ButtonHelp");
			objReg.transform.localPosition = new Vector3(1111f,1111f,1f);       
			
			objReg = null;
		}

		// Resets the exit guard so the first Escape can request the exit dialog.
		ExitGame.getInstance().exitFlag = 0;
	}
	
	void OnDestroy(){
		Debug.LogWarning("LoginControlMain--OnDestroy");
		gc();
	}
	
	/// <summary>
	/// Unlinks sprite atlases, label text and fonts in every child; exceptions are logged instead
	/// of thrown so the destroy paths can go on.
	/// </summary>
	public void gc(){

		if(null == this.gameObject ){
			return ;
		}
		try{
			UISprite[] sprites = this.gameObject.GetComponentsInChildren<UISprite>();
			if( sprites != null ){
				foreach( UISprite sp in sprites ){
					if( null != sp ){
						sp.atlas = null;
						sp.spriteName = null;
					}
				}
			}
			sprites = null;
			UILabel[] labels  = this.gameObject.GetComponentsInChildren<UILabel>();
			if( labels != null ){
				foreach( UILabel lab in labels ){
					if( null != lab ){
						lab.text = null;
						lab.font = null;
					}
				}
			}
			labels = null;
		}catch( System.Exception e){
			Debug.LogWarning(" ------------- " + e.Message + "\n" + e.StackTrace);
		}
	}
	
	// Update is called once per frame
	void Update () {
			// GetKey is true on every frame the key is held, so the guards below stop repeated
			// frames from opening more dialogs: exitFlag on Android, isCommonTipShow and
			// commonTipUI elsewhere.
			if(Input.GetKey(KeyCode.Escape)){ 

				
				Debug.Log("      Escape    " + ExitGame.getInstance().exitFlag + "      " + isCommonTipShow );
				if( Application.platform == RuntimePlatform.Android ){
			
					

					if( ExitGame.getInstance().exitFlag == 0 ){
						ExitGame.getInstance().exitFlag = 1;
						CmBillingAndroid.Instance.ExitWithUICallBack();
					}else{

						Debug.Log(" 退出UI 已经激活");
					}
				}else{
					if( !isCommonTipShow && null == commonTipUI ){

						showTipsUI("亲,您确定要退出游戏么?",this,-1);
					}else{

					}
				}
			}
	}

	/// <summary>
	/// Button message handlers; each forwards a button name to doButtonClickInPanelRoot.
	/// </summary>
	private void btnLogin(){
		doButtonClickInPanelRoot(BTN_LOGINGAME);
	}

	private void btnReg(){
		doButtonClickInPanelRoot(BTN_REG);
	}

	private void btnStart(){
		doButtonClickInPanelRoot(BTN_START);
	}


	private void btnSetting(){
		doButtonClickInPanelRoot(BTN_SETTING);
	}

	private void btnCloseSetting(){
		Debug.Log("----------btnCloseSetting");
	}
	
	private void btnHelp(){
		SelmelinUIManager.showHelpUI(-1);
	}

	private void btnAbout(){
		string ss = ConstUIText.getAbout();
		InitCover.showTipsUI(ss,null);
		ss = null;
	}

	/// <summary>
	/// Android uses the billing helper's more-games screen; elsewhere a page opens through the
	/// payment implementation if one is set, otherwise through Application.OpenURL.
	/// </summary>
	private void btnGamemore(){

        if (Application.platform == RuntimePlatform.Android) {
            CmBillingAndroid.Instance.ShowMoreGames();
            return;
        }

		if( GZPayControl.impl != null ){
			GZPayControl.impl.ShowIexplore("http://g.10086.cn/a/");
		}else{
			Application.OpenURL("http://g.10086.cn/a/");
		}
	}
	//Panel_Tips
	public void showTipsUI(string msg,UICommonListener listener,int flag){
		
		GameObject objCover = Resources.Load("login/Panel_Tips") as GameObject;
		commonTipUI = Instantiate(objCover) as GameObject;
		commonTipUI.SetActive(true);
		commonTipUI.transform.parent =  base.gameObject.transform.parent ;
		commonTipUI.transform.localPosition = new Vector3(0f,0f,0f);
		commonTipUI.transform.localScale = new Vector3(1f,1f,1f);
		UICommonTip ut = commonTipUI.GetComponent<UICommonTip>();
		UICommonTip.FLAG= flag;
		ut.setTipUIVisble(null,msg,listener);
		
		objCover = null;
		
		isCommonTipShow = true;
	}


	/// <summary>
	/// Unsubscribes itself first, so one handler call tears the panel down once. Each step is
	/// wrapped so a failure in gc does not stop the destroy or the asset unload.
	/// </summary>
	private void destroyUI(){
		LoginUIControl.handler-=destroyUI;
		try{
			gc();
		}catch( System.Exception e ){
			DDebug.LogWarning(" error " + e.Message + "   \n"+ e.StackTrace);
		}
		
		try{
			if( null != this.gameObject ){
				DestroyImmediate( this.gameObject );
			}
		}catch( System.Exception ){
			
		}
		
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Same teardown, run when the registration screen signals through its handler.
	/// </summary>
	private void destroyUIFromSServer(){
		RegUIControl.handler-=destroyUIFromSServer;
		try{
			gc();
		}catch( System.Exception ){
			
		}
		
		try{
			DestroyImmediate( this.gameObject );
		}catch( System.Exception  ){
			
		}
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Registration swaps subscriptions: this panel starts listening to the register screen's
	/// handler and stops listening to the login screen's. On Android the login button skips the
	/// login panel and sends a request directly, passing the stored user name as both the name and
	/// the password argument.
	/// </summary>
	private void doButtonClickInPanelRoot(string name){
		if( name.Equals(BTN_START) ){
			fastStartGame();
		}else if( name.Equals(BTN_REG) ){
			InitCover.showRegUI();
			RegUIControl.handler+=destroyUIFromSServer;
			LoginUIControl.handler-=destroyUI;
		}else if( name.Equals(BTN_LOGINGAME) ){
			if (Application.platform == RuntimePlatform.Android) {
                string tag_s = SDKHelper.getSDKVenderLable();
                StartCoroutine(LoginRegHttpRequest.getInstance().loginRequest(User.getUser().name, 
                    User.getUser().name, tag_s, this));
            }else{
			    InitCover.showLoginUI();
			    RegUIControl.handler-=destroyUIFromSServer;
            }
		}else if( name.Equals(BTN_SETTING) ){
			InitCover.showSetting();
		}
	}

	/// <summary>
	/// Callback after the external login; sends the same request as the Android login button.
	/// </summary>
	public void selmelinBaseSdkLoginSuccessed(string name){
        Debug.Log(" 登录 " + name);
        string tag_name = SDKHelper.getSDKVenderLable();
        StartCoroutine(LoginRegHttpRequest.getInstance().loginRequest(User.getUser().name,
            User.getUser().name, tag_name, this));
	}


	
	/// <summary>
	/// PlayerPrefs.GetString returns an empty string for a missing key. With no saved name, fast
	/// registration runs with IS_SHOW_AUTOREG_TIPS set; with a saved name, login runs with the
	/// saved password and no account tip.
	/// </summary>
	private void fastStartGame(){
		string  name = PlayerPrefs.GetString("username");
		string  password = PlayerPrefs.GetString("password");
		Debug.Log("fastStartGame 读取到的 用户名：" + name);
		if( name == string. Empty || name ==null || name.Length <= 0 ){
			Debug.Log("fastStartGame 没有读取到存的 信息");
			showProgressbar();
			GameSetting.IS_SHOW_AUTOREG_TIPS = true;
			string tag_s= SDKHelper.getSDKVenderLable();
			StartCoroutine( LoginRegHttpRequest.getInstance().regFastRequest(tag_s,this) );
		}else{
			GameSetting.IS_SHOW_AUTOREG_TIPS = false;
			showProgressbar();
			string tag_s= SDKHelper.getSDKVenderLable();
			StartCoroutine(LoginRegHttpRequest.getInstance().loginRequest(name,password ,tag_s,this));
		}
	}

	public void showProgressbar(){
		GameObject objp = Resources.Load("login/Panel_RotateBar") as GameObject;
		objProgressbar = Instantiate(objp) as GameObject;
		objProgressbar.SetActive(true);
		objProgressbar.transform.parent = InitCover.mParent.transform;
		objProgressbar.transform.localPosition = new Vector3(0f,0f,0f);
		objProgressbar.transform.localScale = new Vector3(1f,1f,1f);
		
		objp = null;
	}
	
	/// <summary>
	/// Does nothing when no spinner is open, for example when a result arrives after Start skipped
	/// the spinner.
	/// </summary>
	public void closeProgressbar(){
		if( null != objProgressbar ){
			objProgressbar.GetComponent<RotateProgress>().gc();
			DestroyImmediate(objProgressbar);
			objProgressbar = null;
		}
	}

	private void openSettingUI(){
	}

	/// <summary>
	/// Returns the first camera whose object is named Camera, or null.
	/// </summary>
	private Camera getSoundCamera( ){//Panel_LoginUI
		
		Camera[] cameras = Camera.allCameras;
		foreach( Camera ca in cameras ){
			if( ca.gameObject.name == "Camera" ){
				return ca;
			}
		}
		
		return null;
	}

	private void loginOK(){
		closeProgressbar();

		InitCover.showServerUI();
	}

	/// <summary>
	/// Only flags 1 and 4 are handled; others are ignored. With the auto-registration flag set, the
	/// new name and password are shown in a tip with FLAG 4, so confirming it reaches loginOK
	/// through doConfirm; otherwise the server panel opens at once.
	/// </summary>
	public void loginSucced( int flag ){
		Debug.Log("    LoginControlMian.cs  fast 成功  接口调 用  flag=" + flag );
		switch( flag ){
			case 1:
			case 4:
					Debug.Log("*********************************************快速进入游戏");
					closeProgressbar();
					if( GameSetting.IS_SHOW_AUTOREG_TIPS ){
						string ss = string.Format("亲,已为您自动生成账号:\n[ff0000]用户名:{0}[-] \n[ff0000]密码:{1}[-]\n现在进入游戏",User.getUser().name,User.getUser().password);
						UICommonTip.FLAG= 4;
						showTipsUI( ss ,this,UICommonTip.FLAG );
					}else{
						loginOK();
					}
				break;
		}
	}
	
	/// <summary>
	/// For flags 1 and 4 the spinner closes and the reason is shown in a tip with no listener and
	/// flag -1.
	/// </summary>
	public void loginFailed( int flag,int code,string reason ){
		Debug.Log("flag=" + flag + "       " +code + "       失败  接口调 用      resson:"+reason );
		switch( flag ){
			case 1:
			case 4:
				Debug.LogWarning("*********************************************fast登陆失败");
				closeProgressbar();
				showTipsUI(reason,null,-1);

				break;
		}
	}

	/// <summary>
	/// FLAG 4 means the account tip was confirmed: go on to the server panel and remove the tip.
	/// Any other flag comes from the exit prompt and quits. The flag and tip state are cleared
	/// afterwards so Escape can prompt again.
	/// </summary>
	public void doConfirm(int flag,object obj){
		Debug.Log("       doConfirm      " +flag + "              " +isCommonTipShow);
		if( UICommonTip.FLAG == 4 ){
			UICommonTip.FLAG = 0;
			loginOK();
			if( null != commonTipUI ){
				Destroy(commonTipUI);
			}
		}else{			
			ExitGame.getInstance().exitGame();
		}
		UICommonTip.FLAG = 0;
		commonTipUI  = null;
		isCommonTipShow = false;
		
	}
	
	/// <summary>
	/// Clears the shared flag and tip state without acting on them.
	/// </summary>
	public void doCancel(){
		UICommonTip.FLAG = 0;
		commonTipUI  = null;
		isCommonTipShow = false;
		
	}
	

}
