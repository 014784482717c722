/*
 * Runs the account login panel. On Start it scales the panel against an 800x480 layout and fills
 * the labels and both inputs from PlayerPrefs. The login button reads the inputs, shows a spinner,
 * resets the shared User and starts the login coroutine with this component as listener.
 * loginSucced and loginFailed close the spinner and then open the server UI, retry, or show a tip.
 * Escape, close and success all end in btnCloseUI, which runs gc before destroying the panel.
 */
using UnityEngine;

public class LoginUIControl : MonoBehaviour,WWWListener {
	public   GameObject panelSelectServer;
	public   GameObject pannelLoginMain;
	public GameObject panelTip;
	public   GameObject panelRotateProgressbar;
	public static bool isSetItem = false;

	public delegate void UIHandler();
	public static event UIHandler handler;
	/// <summary>
	/// These are static, so every instance shares the last screen size and scale. scalex and scaley
	/// stay 0 until a screen larger than 800x480 is seen.
	/// </summary>
	static float lcdw=0,lcdh=0;
	static float scalex=0,scaley=0;
	GameObject objProgressbar;
	int counter=0;

	static System.Collections.Generic.Dictionary<string,int> dl;

	void Start(){
		counter=0;
		adapterLcd();
		setItem();
	}
	 
	void OnDestroy(){
	}
	

	/// <summary>
	/// Drops the references the panel's widgets hold to targets, atlases and fonts, so
	/// Resources.UnloadUnusedAssets in btnCloseUI can release those assets. GetComponentsInChildren
	/// is called without includeInactive, so widgets on inactive children are left as they are.
	/// </summary>
	public void gc(){
		Debug.LogWarning("LoginUIControl--OnDestroy");
		if(null!=panelRotateProgressbar){
			RotateProgress t=panelRotateProgressbar.GetComponent<RotateProgress>();
			t.gc();
		}
		panelRotateProgressbar=null;
		panelSelectServer=null;
		pannelLoginMain=null;
		panelTip=null;

		UIButtonMessage[] findMsg=gameObject.GetComponentsInChildren<UIButtonMessage>();
		foreach(UIButtonMessage c in findMsg){
			if(null!=c){
				c.target=null;
			}
		}
		findMsg=null;

		UIButtonTween[] findTween=gameObject.GetComponentsInChildren<UIButtonTween>();
		foreach(UIButtonTween c in findTween){
			if(null!=c){
				c.tweenTarget=null;
			}
		}
		findTween=null;

		UIButtonOffset[] findOffset=gameObject.GetComponentsInChildren<UIButtonOffset>();
		foreach(UIButtonOffset c in findOffset){
			if(null!=c){
				c.tweenTarget=null;
			}
		}
		findOffset=null;


		UIButtonScale[] finsScale=gameObject.GetComponentsInChildren<UIButtonScale>();
		foreach(UIButtonScale c in finsScale){
			if(null!=c){
				c.tweenTarget=null;
			}
		}
		finsScale=null;

		UISprite[] sprites=gameObject.GetComponentsInChildren<UISprite>();
		foreach(UISprite c in sprites){
			if(null!=c){
				c.atlas=null;
				c.spriteName=null;
			}
		}
		sprites=null;

		UILabel[] labels=gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel c in labels){
			if(null!=c){
				c.text=null;
				c.font=null;

			}
		}
		labels=null;
	}

	/// <summary>
	/// Scales each axis by screen size over 800x480, so 1280x720 gives 1.6 and 1.5. A 1024x400
	/// screen also enters the branch because its width exceeds 800, which shrinks y to about 0.83.
	/// A screen within 800x480 keeps its current local scale.
	/// </summary>
	public void adapterLcd(){
		lcdw=Screen.width;
		lcdh=Screen.height;

		if(lcdw>800||lcdh>480){
			scalex=lcdw/800;
			scaley=lcdh/480;
			if(null!=gameObject){
				gameObject.transform.localScale= new Vector3(scalex,scaley,1f);
			}

		}else{
		}
		Debug.Log ("screen scale:  "+scalex +"     "+scaley);
	}
	void getLcdDip(){
		lcdw=Screen.width;
		lcdh=Screen.height;
		GameSetting.LCDW=lcdw;
		GameSetting.LCDH=lcdh;	
	}

	void Update () {

		if(Input.GetKey(KeyCode.Escape)&&gameObject.activeSelf){
			btnCloseUI();
		}else{
		}
	}
	/// <summary>
	/// PlayerPrefs.GetString returns an empty string for a missing key, so on first run this writes
	/// empty username and password entries and saves them. An existing username leaves both keys
	/// untouched.
	/// </summary>
	public static void setDefultUserInfo(){

		string username = PlayerPrefs.GetString("username");
		string pwd = PlayerPrefs.GetString("password");
		if(username==string.Empty||username==null||username.Length<=0){
			PlayerPrefs.SetString("username",string.Empty);
			PlayerPrefs.SetString("password",string.Empty);
			PlayerPrefs.Save();
		}
	}

	//登录界面初始默认设置密码和用户名
	public void setItem(){

		//设置label
		UILabel[] labels=GetComponentsInChildren<UILabel>();
		foreach(UILabel c in labels){
			if(c.name=="Labelaccount"){
				c.text="帐号"+":";
			}else if(c.name=="Labelpwd"){
				c.text="密码"+":";
			}
		}
		labels=null;



		string username =PlayerPrefs.GetString("username");
		string pwd = PlayerPrefs.GetString("password");
		Debug.Log("读取到的 用户名："+username);
		if(username==string.Empty||username==null||username=="null"||username.Length<=2){

			Debug.Log("没有读取到存的 信息，DEBUG时用HUI100    userName:"+username);

		}

		//设置默认的用户名 密码
		UIInput[] inputs=gameObject.GetComponentsInChildren<UIInput>();
		foreach(UIInput c in inputs){
			switch(c.gameObject.name){
			case "Input2":
				c.isPassword=true;
				if(pwd!=null&&pwd.Length>0){
					c.text=pwd;
				}else{
					c.defaultText="密码";
				}
				break;
			case "Input1":
				// A stored username is shown only if it has more than two characters, so "ab"
				// falls back to the placeholder.
				if(username!=null&&username.Length>2){
					c.text=username;
				}else{
					c.defaultText="账号";
				}
				break;
			}
		}
		isSetItem=true;
	}
	
	void btnLoginGame(){
		GameObject itemAccount =GameObject.Find("itemAccount");
		GameObject itemAccountpwd =GameObject.Find("itemPassword");
		UIInput  itemAccountUi =itemAccount.GetComponentInChildren<UIInput>();
		UIInput  itemAccountpwdUi =itemAccountpwd.GetComponentInChildren<UIInput>();
		string userName=itemAccountUi.text;
		string pwd=itemAccountpwdUi.text;
		Debug.Log("用户名："+userName);
		// Closing the spinner first keeps at most one on screen, because retries from loginFailed
		// call this method again while a spinner is still showing.
		closeProgressbar();
		showProgressbar();
		User.getUser().resetUser();
		string t=SDKHelper.getSDKVenderLable();
		StartCoroutine(LoginRegHttpRequest.getInstance().loginRequest(userName,pwd,t,this));
		// The typed credentials are saved as soon as the request starts, whatever its result, so
		// setItem prefills them next time.
		PlayerPrefs.SetString("username",userName);
		PlayerPrefs.SetString("password",pwd);
		PlayerPrefs.Save();
	}
	void btnCloseUI(){
		closeProgressbar();
		gc();
		// gc must run while the children still exist. Unloading comes after destruction so that
		// the assets gc released are no longer referenced.
		DestroyImmediate(gameObject);
		Resources.UnloadUnusedAssets();
	}

	//加载缓冲图
	void showProgressbar(){
		GameObject pp=Resources.Load("login/Panel_RotateBar") as GameObject;
		objProgressbar= Instantiate(pp) as GameObject;
		objProgressbar.SetActive(true);
		// The spinner is parented under InitCover.mParent rather than this panel, so destroying
		// the panel does not remove it; closeProgressbar does.
		objProgressbar.transform.parent=InitCover.mParent.transform;
		objProgressbar.transform.localPosition=new Vector3(0,0,0);
		objProgressbar.transform.localScale=new Vector3(1,1,1);
		pp=null;
	}

	//登录界面关闭缓冲图
	void closeProgressbar(){
		if(null!=objProgressbar){
			RotateProgress pc=objProgressbar.GetComponent<RotateProgress>();
			if(null!=pc){
				pc.gc();
			}
			pc=null;
			DestroyImmediate(objProgressbar);
			objProgressbar=null;
		}
	}

	void showTipsUI(string msg,UICommonListener listener){
		GameObject pp=Resources.Load("login/Panel_Tips") as GameObject;
		GameObject obj= Instantiate(pp) as GameObject;
		obj.SetActive(true);
		obj.transform.parent=gameObject.transform.parent;
		obj.transform.localPosition=new Vector3(0,0,0);
		obj.transform.localScale=new Vector3(1,1,1);
		
		UICommonTip con=obj.GetComponent<UICommonTip>();
		
		UICommonTip.FLAG=-1;
		con.setTipUIVisble(null,msg,listener);
		pp=null;
	}

	public void loginSucced(int flag){
		Debug.Log ("成功  接口调 用  flag="+flag);
		switch(flag){
		 
		// Only flag 1 is handled; other flags are only logged. The server UI is opened before this
		// panel is destroyed.
		case 1:
			Debug.Log ("*********************************************登陆成功 loginuicontrol.cs");
			counter=0;
			closeProgressbar();
			
			InitCover.showServerUI();
			btnCloseUI();
			break;
		 
		}
	}
	public void loginFailed(int flag,int code,string reason){
		Debug.Log ("flag="+flag+"       "+code+"       失败  接口调 用      resson:"+reason);
		switch(flag){
		 
		case 1:
			Debug.LogWarning("*********************************************登陆失败");	 
			// A retry happens only when code is -1. Over four retries counter goes from 0 to 4,
			// and the fifth such failure closes the spinner and shows the reason.
			if(counter<=3&&code==-1){
				counter++;
				btnLoginGame();
			}else{
				counter=0;
				closeProgressbar();
				showTipsUI(reason,null);

			}
			break;
		 
		}
	}
}
