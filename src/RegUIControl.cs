/*
 * Runs the registration panel, which offers normal and fast registration. Start scales it and sets
 * its labels and placeholders. The register button reads three inputs by object name and checks
 * them with isInputLegal; on an error it shows a tip, otherwise it shows a spinner and starts the
 * registration coroutine. The fast button sends only the vendor label. Results arrive by flag in
 * loginSucced and loginFailed: flag 1 calls doConfirm, which opens the server UI, while flags 2
 * and 4 first show a confirm tip with this component as its listener (flag 4 only while
 * IS_SHOW_AUTOREG_TIPS is set).
 */
using UnityEngine;
using System.Text;



public class RegUIControl:MonoBehaviour ,WWWListener,UICommonListener
{
	
	public delegate void UIHandler();
	public static event UIHandler handler;
	
	static float  lcdw=0,lcdh=0;
	static float scalex=0,scaley=0;
	
	public  GameObject objCommonTips;
	public  GameObject panelRotateProgressbar;
	
	public  GameObject panelSelectServer;
	
	public  GameObject pannelLoginMain;
	
	int counter=0;
	
	GameObject objProgressbar;
	static System.Collections.Generic.Dictionary<string,int> dm;
	static System.Collections.Generic.Dictionary<string,int> dn;
	static System.Collections.Generic.Dictionary<string,int> dp;
	void Start(){
		counter=0;
		
		adapterLcd();
		setUI();
		
	}
	
	void OnDestroy(){
		// btnClose already calls gc before DestroyImmediate, so gc runs a second time here. By
		// then the reference fields are null and the progress-bar branch is skipped.
		gc();
	}
	
	public void gc(){
		Debug.LogWarning("RegUIControl--OnDestroy");
		if(null!=panelRotateProgressbar){
			RotateProgress t=panelRotateProgressbar.GetComponent<RotateProgress>();
			t.gc();
		}
		panelRotateProgressbar=null;
		panelSelectServer=null;
		pannelLoginMain=null;
		objCommonTips=null;
		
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
		
		
		objCommonTips=null;
		panelRotateProgressbar=null;
		panelSelectServer=null;
		pannelLoginMain=null;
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
	
	public void adapterLcd(){
		lcdw=Screen.width;
		lcdh=Screen.height;
		
		// Uses the same 800x480 rule as the login panel, so 960x540 gives scales of 1.2 and 1.125.
		// A screen within 800x480 keeps its scale, and the log shows whatever static values an
		// earlier call left.
		if(lcdw>800||lcdh>480){
			scalex=lcdw/800;
			scaley=lcdh/480;
			gameObject.transform.localScale=new Vector3(scalex,scaley,1f);
			
		}else{}
		
		
		
		Debug.Log (" REG ui screen scale:  "+scalex +"     "+scaley);
	}
	
	void showTips(string msg){
		// Prepending string.Empty turns a null message into an empty string before it reaches the
		// tip.
		InitCover.showTipsUI(string.Empty+msg,null);
	}	
	void showTips(string msg,UICommonListener listener){
		InitCover.showTipsUI(string.Empty+msg,listener);
	}
	
	
	void btnClose(){
		gc();
		DestroyImmediate(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	void btnRegFast(){
		fastStartGame();
	}
	
	/// <summary>
	/// loginFailed also calls this handler to retry, so the inputs are read again each time. An
	/// input that is not found leaves its value empty, which isInputLegal reports as -1.
	/// </summary>
	void btnReg(){
		Debug.Log ("  注册按钮");
		string userName=string.Empty;
		string pwd=string.Empty;
		string pwdConfirm=string.Empty;
		UIInput[] inputs=gameObject.GetComponentsInChildren<UIInput>();
		foreach(UIInput c in inputs){
			switch(c.gameObject.name){
			case "Input1":
				userName=c.text;
				break;
			case "Input2":
				pwd=c.text;
				break;
			case "Input3":
				pwdConfirm=c.text;
				break;
			}
		}
		int legalInput=isInputLegal(userName, pwd, pwdConfirm,string.Empty);
		string lang=string.Empty;
		Debug.Log ("\tname:"+userName+"    isLegal:"+legalInput);
		
		if(-1==legalInput){
			lang="注册用户名不能为空,请输入用户名";
		}else if(-2==legalInput){
			lang="注册密码不能为空,请输入密码";
		}else if(-3==legalInput){
			lang="请再次输入密码";
		}else if(-5==legalInput){
			lang="您输入的密码长度必须为6个或6个以上字符";
		}else if(-10==legalInput){
			lang="您二次输入的密码不一致,请检查您的密码输入是否有误";
		}else{
			lang=string.Empty;
			legalInput=0;
		}
		
		if(legalInput<0 &&lang.Length>0){
			showTips(lang);
			setUI();
			
		}else if(legalInput==0){
			string venderLabel=SDKHelper.getSDKVenderLable();
			
			showProgressbar();
			StartCoroutine(LoginRegHttpRequest.getInstance().regRequest(false,userName, pwd,"-1","-1","-1","-1",venderLabel,this));
		}
		
	}
	
	
	
	/// <summary>
	/// The checks run in a fixed order, and the first one that fails decides the code: empty name
	/// -1, empty password -2, empty confirmation -3, either password under 6 characters -5,
	/// mismatch -10, otherwise 0. So "abc12" typed twice gives -5 even though both match, and
	/// "abcdef" with "abcdeg" gives -10.
	/// </summary>
	public static int isInputLegal(string userName,string password,string passwordConfirm,string email) {
		if (null==userName||userName.Length<=0) {
			return -1;
		}
		if (null==password||password.Length<=0) {
			return -2;
		}
		if (null==passwordConfirm||passwordConfirm.Length<=0) {
			return -3;
		}
		if (password.Length<6 ||passwordConfirm.Length<6) {
			return -5;
		}
		if (!password.Equals(passwordConfirm)) {
			return -10;
		}
		
		return 0;
	}

	public void setUI(){
		setLabel ();
	}
	private void setLabel(){
		
		UILabel[] labels=gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel c in labels){
			switch(c.gameObject.name){
			case "Label11":
				c.text="账号"+":";
				break;
			case "Label22":
				c.text="密码"+":";
				break;
			case "Label33":
				c.text="确认密码"+":";
				break;
			}
		}
		
		UIInput[] inputs=gameObject.GetComponentsInChildren<UIInput>();
		foreach(UIInput c in inputs){
			Debug.Log("\t\t\t\t\t"+c.gameObject.name);
			switch(c.gameObject.name){
			case "Input1":
				c.defaultText="账号";
				
				break;
			case "Input2":
				c.defaultText="密码";
				break;
			case "Input3":
				c.defaultText="请再次输入密码";
				break;

			}
		}
		
		
		UISprite[] sprites=gameObject.GetComponentsInChildren<UISprite>();
		foreach(UISprite c in sprites){
			if(c.gameObject.name=="btnRegBackground"){
				c.spriteName="login_register";
			}
		}
		
	}
	
	//加载缓冲图
	void showProgressbar(){
		GameObject  pp=Resources.Load("login/Panel_RotateBar") as GameObject;
		objProgressbar= Instantiate(pp) as GameObject;
		objProgressbar.SetActive(true);
		objProgressbar.transform.parent=InitCover.mParent.transform;
		objProgressbar.transform.localPosition=new Vector3(0,0,0);
		objProgressbar.transform.localScale=new Vector3(1,1,1);
		
		pp=null;
	}
	
	//登录界面关闭缓冲图
	void closeProgressbar(){
		if(null!=objProgressbar){
			objProgressbar.GetComponent<RotateProgress>().gc();
			DestroyImmediate(objProgressbar);
			objProgressbar=null;
		}
	}
	
	/**
	 * 点击快速注册
	 * 自动登陆reg到服务器
	 */
	void fastStartGame(){
		
		
		// The stored credentials are only logged; the fast request sends just the vendor label.
		string username = PlayerPrefs.GetString("username");
		string pwd = PlayerPrefs.GetString("password");
		Debug.Log("fastStartGame 读取到的 用户名："+username);
		
		User.getUser().resetUser();
		showProgressbar();
		// Setting this makes a fast-registration success (flag 4) show the generated account in a
		// tip.
		GameSetting.IS_SHOW_AUTOREG_TIPS=true;
		string venderLabel=SDKHelper.getSDKVenderLable();
		StartCoroutine(LoginRegHttpRequest.getInstance().regFastRequest(venderLabel,this));
	}
	/// <summary>
	/// This is the confirm callback of the tips opened in loginSucced, and flag 1 also calls it
	/// directly. On the tip paths the spinner is already gone, so closeProgressbar does nothing.
	/// </summary>
	public void doConfirm(int flag,object obj){//快捷注册中时智能生成的密码，用户点击确认选择登陆服务器
		Debug.Log("*********************************************现在进入游戏");
		closeProgressbar();
		InitCover.showServerUI();
		
	}
	public void doCancel(){
		Debug.Log("*********************************************doCancel");
		closeProgressbar();
	}

	public void loginSucced(int flag){
		Debug.Log ("注册 成功  接口调 用  flag="+flag);
		counter=0;
		switch(flag){
		case 1:
			doConfirm(0,null);
			break;
		case 2:
			
			Debug.Log ("*********************************************注册成功");	
			// Saves the new account under the keys that the login panel's setItem reads, so it is
			// prefilled there.
			PlayerPrefs.SetString("username",User.getUser().name);
			PlayerPrefs.SetString("password",User.getUser().password);
			PlayerPrefs.Save();
			closeProgressbar();
			InitCover.showTipsUILogin("注册成功 现在进入游戏?" ,this);
			break;
		case 4://快速注册成功
			Debug.Log ("*********************************************快速进入游戏");	
			closeProgressbar();
			if(GameSetting.IS_SHOW_AUTOREG_TIPS){
				// The name and password come from the shared User and are wrapped in colour markup
				// so they stand out in the tip.
				string autoRegTips =string.Format("亲,已为您自动生成账号:\n[ff0000]用户名:{0}[-] \n[ff0000]密码:{1}[-]\n现在进入游戏",User.getUser().name,User.getUser().password);
				InitCover.showTipsUILogin(autoRegTips ,this);
			}else{}
			break;
		}
	}
	
	public void loginFailed(int flag,int code,string reason){
		Debug.Log ("RegUIControl.cs   flag="+flag+"       "+code+"       注册失败  接口调 用      resson:"+reason);
		switch(flag){
		case 1:
		case 2:
			Debug.LogWarning("*********************************************注册失败");
			// Up to four automatic retries happen when code is -1, and each one re-runs validation
			// and the request. A fifth such failure, or any other code, stops retrying, and a null
			// or empty reason then shows no tip.
			if(counter<=3&&code==-1){
				counter++;
				btnReg();
			}else{
				counter=0;
				closeProgressbar();
				if(null!=reason&&reason.Length>0){
					InitCover.showTipsUI(reason,null);
				}
				
			}
			break;
		// Fast registration never retries and shows the reason even when it is empty.
		case 4://快速注册登录用的
			Debug.LogWarning("*********************************************fast登陆失败");	
			counter=0;
			closeProgressbar();
			
			Debug.LogWarning("失败-----------------------------------------------");
			InitCover.showTipsUI(reason,null);
			break;
		}
	}
	
}
