/*
 * Starts the Android SDK and routes its login result to the login screen. Awake registers the
 * LoginControlMain on the "loginmain" tagged object as the listener, then initializes billing,
 * naming "loginResult" as the callback that later receives "name|code" strings. Success codes
 * write the name into User and notify the listener once, then drop it; failure codes show a tip
 * and close the progress bar. Initialization also sets both sound preferences from the SDK's music
 * setting.
 */
using UnityEngine;

public class SelmelinAndroidSdkInit : MonoBehaviour {
		
		/// <summary>
		/// When set to F_ZHUXIAO, the next successful login skips the listener; doSuccessLogin
		/// always resets it to F_NORMAL.
		/// </summary>
		public static int fromFlag=F_NORMAL;
		public const int F_NORMAL=0;
		public const int F_ZHUXIAO=1;
		
		void Awake(){
				
				if(Application.platform==RuntimePlatform.Android){
						Debug.Log("                                  android selmelin sdk  init ");
						GameObject jg=GameObject.FindGameObjectWithTag("loginmain");
						if(null!=jg)
						{
							LoginControlMain hv=jg.GetComponent<LoginControlMain>();
							// LoginControlMain must implement SelmelinLoginOKListener for this
							// call to compile.
							setAutoLoginCallBackBase(hv);
						}
						jg=null;
						initSelmelinBaseSdk();
				}
				
		}
		
		void Start(){
				Debug.Log ("                     Start             SelmelinAndroidSdkInit selmelin sdk   ");
				setLoginCallBack();
		}
		
		//初始声音
		private static void loadSound()
		{
			GameSound.loadSoundObject();
		}
		
		/**
		selmelin android base sdk  init
		*/
		public void initSelmelinBaseSdk(){
				if(Application.platform==RuntimePlatform.Android){
						Debug.Log("                                  android selmelin sdk  init ");
						Debug.Log("  init sdk  ");
						// The last argument matches the loginResult method below.
						CmBillingAndroid.Instance.InitializeApp("古罗传奇", "示例游戏工作室", "13800000000", logono, "cmccinit",
							"loginResult"); 
						CheckGameBackgroundMusic();
				}
		}
		
		private void setLoginCallBack(){
				Debug.Log(" 设置CMCC登录回调");
		}
		
		private string logono=string.Empty;
		
		/**
		设置登录回调接口
		*/
		public void setAutoLoginCallBackBase(SelmelinLoginOKListener lis){
				Debug.Log(" setAutoLoginCallBackBase  设置接口   ");
				this.mListener=lis;
		}
		
		
		
		
		private SelmelinLoginOKListener mListener=null;
		
		
		/**
		登录初始化回调
		*/
		void loginResult(string result){
				Debug.Log("登录结果："+result);
				// Field 0 is the name and field 1 the code: "abc|1" or "abc|2" log in as abc, 11
				// and 22 fail, 0 and unknown codes do nothing.
				string[]str=result.Split('|');
				int type=int.Parse(str[1]);
				string name=str[0];
				
				if(type==0){
						//登录 取消--- 啥也不能做，等去...
				}else if(type==1){
						//登录成功
						doSuccessLogin(name);
				}else if(type==11){
						//登录失败
						doFailLogin();
						
				}else if(type==2){
						//登录记录
						doSuccessLogin(name);
				}else if(type==22){
						//登录失败
						doFailLogin();
				}
		}
		
		/**
		登录校验成功
		*/
		private void doSuccessLogin(string name){
				// The name is used as both user name and password.
				User user=User.getUser();
				user.name=name;
				user.password=name;
			
				// If no listener was registered in Awake, the login screen is looked up again
				// here.
				if(null==this.mListener)
				{
						Debug.Log("   登录成功  ，回调接口NULL ");
						GameObject jg=GameObject.FindGameObjectWithTag("loginmain");
						if(null!=jg)
						{
							LoginControlMain hv=jg.GetComponent<LoginControlMain>();
							setAutoLoginCallBackBase(hv);
							hv=null;
						}
						jg=null;
				}
			
				if(null!=this.mListener&&SelmelinAndroidSdkInit.fromFlag==F_NORMAL)
				{
					this.mListener.selmelinBaseSdkLoginSuccessed(name);
					// Clearing the listener means a second success result for the same
					// registration notifies no one.
					this.mListener=null;//回调后,释放接口对象
				}
				
				fromFlag=SelmelinAndroidSdkInit.F_NORMAL;
		}
		
		/**
		登录校验失败
		*/
		private void doFailLogin(){
				// Does nothing when no "loginmain" object exists in the scene.
				GameObject ok=GameObject.FindGameObjectWithTag("loginmain");
				if(null!=ok){
						LoginControlMain login= ok.GetComponent<LoginControlMain>();
						login.showTipsUI("初始化失败",null,0);
						login.closeProgressbar ();
						login=null;
				}
				ok=null;
		}
		
		
    
		/**
		游戏背景音乐检查
		*/
		public static void CheckGameBackgroundMusic(){
				if (CmBillingAndroid.Instance.IsMusicEnabled ()){  
						Debug.Log ("                                  IsMusicEnabled=true");
					
						// When the SDK reports music enabled, both preferences become 0 and sounds
						// are loaded; otherwise both become 1 and no sounds are loaded.
						int flag=0;
						PlayerPrefs.SetInt("soundback", flag);
						PlayerPrefs.SetInt ("soundeff", flag);
						PlayerPrefs.Save();
					
						loadSound();//加载声音
				}
				else {
						Debug.Log ("                                 IsMusicEnabled=false");
					
						int flag=1;//有声     1 -1
						PlayerPrefs.SetInt("soundback", flag);
						PlayerPrefs.SetInt ("soundeff", flag);

						PlayerPrefs.Save();
				}
		
		}
}
