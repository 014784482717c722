/*
 * Shows and manages a reusable tip dialog built from NGUI widgets. setTipUIVisble stores a static
 * listener, finds or adopts the dialog object, scales it to the screen and picks a long-text or
 * normal layout. It then shows either the single OK button or the Confirm/Cancel pair, depending
 * on whether a listener was given, and fills in the title and content. The button handlers and the
 * back/escape key report the choice to the listener. When GameSetting.state is -1 they tear the
 * dialog down; otherwise they only deactivate it. The static fields are shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICommonTip : MonoBehaviour
{
	//对话框TIP
	public GameObject btnOKSingle;
	public GameObject btnConfirm;
	public GameObject btnCancel;
	public UILabel LabelContent;
	public UILabel LabelTitle;

	private const string LAB_CONTENT = "LabelContent";
	private const string LAB_TITLE = "LabelTitle";
	private const string LAB_BTNOK = "ButtonOK";
	private const string LAB_BTNCONFIRM = "ButtonConfirm";
    private const string LAB_BTNCANCEL = "ButtonClose";

	/// <summary>
	/// Found by the "tipdialog" tag, or set to this component's own GameObject as a fallback; gc
	/// resets it to null, so the next show searches again.
	/// </summary>
	public static GameObject panelTip = null;

	private static UICommonListener listener;
	/// <summary>
	/// Becomes true only when delay runs. Every button handler and the key handler clear it, so one
	/// showing reacts to the key at most once.
	/// </summary>
	private static bool isShowing;

	/// <summary>
	/// Passed unchanged to listener.doConfirm; within this class only gc writes it, resetting it to
	/// 0.
	/// </summary>
	public static int FLAG ; 
	
	void OnDestroy()
	{
		gc ();

		listener = null;
	}
	
	/// <summary>
	/// Strips references from every child button message, sprite and label, clearing targets,
	/// atlases, sprite names, texts and fonts, so that Resources.UnloadUnusedAssets in doClose can
	/// release those assets.
	/// </summary>
	public void gc()
	{
		Debug.Log ("UICommonTip--OnDestroy-GC");
		FLAG = 0 ; 
		// Unity's overloaded comparison also treats a destroyed object as null; in that case
		// nothing is cleared, and panelTip and the button fields keep their values.
		if (null == gameObject) {
			Debug.Log("UICommonTip--OnDestroy-GC   gameObject==NULL");
			return;
		}

		UIButtonMessage[] btns = gameObject.GetComponentsInChildren<UIButtonMessage>();
		foreach (UIButtonMessage b in btns) {
			if(null != b){
				b.target = null;
			}
		}
		btns = null;
		
		UISprite[] spirites = gameObject.GetComponentsInChildren<UISprite>();
		foreach (UISprite s in spirites) {
			if(null != s){
				s.atlas = null;
				s.spriteName = null;
			}
		}
		spirites = null;
		
		UILabel[] lbs = gameObject.GetComponentsInChildren<UILabel>();
		foreach (UILabel l in lbs) {
			if(null != l){
				l.text = null;
				l.font = null ;
			}
		}
		lbs = null;

		panelTip = null;
		
		btnOKSingle = null;
		btnConfirm = null;
		btnCancel = null;
	}

        private void findPanelTip()
        {
            if (null == panelTip)
            {
                panelTip = GameObject.FindGameObjectWithTag("tipdialog");
            }
        }

		private static float lcdw;

		private static float lcdh;

		private static float scalex;

		private static float scaley;
        
        /// <summary>
        /// Scales the panel relative to an 800x480 base; for example, 1280x720 gives scalex 1.6 and
        /// scaley 1.5. If neither dimension exceeds the base, the scale is left alone, and the
        /// static scalex and scaley keep their earlier values for the log.
        /// </summary>
        void adapterLcd()
        {
        	findPanelTip();

            lcdw = Screen.width;
            lcdh = Screen.height;

			if(Screen.width>800f ||Screen.height>480f){
				scalex = lcdw / 800f;
				scaley = lcdh / 480f;
				if(null != panelTip){
					// A panel parented under "Anchor" is not rescaled, unless GameSetting.state is
					// -1.
					if(panelTip.transform.parent.gameObject.name != "Anchor" || GameSetting.state == -1){
						panelTip.transform.localScale = new Vector3(scalex,scaley,1);
					}
				}
			}
			
			Debug.Log (" UICommonTip  screen scale:  "+ scalex +"     "+ scaley +"     Screen.width:"+Screen.width+"   parent:"+panelTip.transform.parent.gameObject.name);
        }

	

	/**
	 * 修复引导bug1 ， 对话框提示在引导时按钮失灵
	 */
		void fixGuide1()
		{
				// A guide step other than -1 means a guide is running; only the colliders of the
				// four named buttons, "close" included, are moved to z -320.
				if(GuideDat.guideStep != -1){
					Debug.Log("引导时 TIPS 调整");
					BoxCollider[] collider = gameObject.GetComponentsInChildren<BoxCollider>();
					foreach(BoxCollider col in collider){
						if(col.name == LAB_BTNCANCEL || col.name == LAB_BTNCONFIRM || col.name == LAB_BTNOK || col.name == "close"){
							Vector3 p = col.center;//深度-100 被引导箭头给挡住了
							col.center = new Vector3(p.x,p.y,-320);
						}
					}
					collider = null;
				}
	
		}
		
		/**
	 * 修复 较长文本修改子自适应文本内容尺寸调整  关于
	 */
		void fixAbout()
		{
			if(null != panelTip){
				UISprite[]  sp = panelTip.GetComponentsInChildren<UISprite>();
				foreach(UISprite s in sp){
					if(s.name == "ui_dialog_bk"){
						s.gameObject.transform.localScale = new Vector3(600,333,1);
				}
				}
				sp = null;
				UIButton[] btns = panelTip.GetComponentsInChildren<UIButton>();
				int d = 999999;
				foreach(UIButton b in btns){
					Vector3 v = b.gameObject.transform.localPosition;
					switch(b.gameObject.name){
						case LAB_BTNOK:
							b.gameObject.transform.localPosition = new Vector3(v.x,-140,v.z);
						break;
						case "close":
							b.gameObject.transform.localPosition = new Vector3(268,134,v.z);
							break;
					}
				}
				btns = null;
				UILabel[] lbs = panelTip.GetComponentsInChildren<UILabel>();
				foreach (UILabel lb in lbs) {
		            if (null != lb) {
		                if (lb.name.Equals(LAB_CONTENT)) {//标签内容
		                	lb.pivot = UIWidget.Pivot.Left;
							lb.lineWidth = 600;
		                	 lb.transform.localPosition = new Vector3(-270,25.99754f,0);
							 lb.transform.localScale = new Vector3 (22,22,0);
		                }else if (lb.name.Equals(LAB_TITLE)) {//标签标题
		                	lb.transform.localPosition = new Vector3(0,160.3286f,0);
		                	lb.text = "关于";
		                }
		            }
        		}
				lbs = null;
			}
		}
		
		/// <summary>
		/// Restores the default 450x270 layout, including the Confirm and Cancel positions that
		/// fixAbout never touches.
		/// </summary>
		void resetAbout()
		{
			if(null != panelTip){
				UISprite[]  sp = panelTip.GetComponentsInChildren<UISprite>();
				foreach(UISprite s in sp){
					if(s.name == "ui_dialog_bk"){
						s.gameObject.transform.localScale = new Vector3(450,270,1);
				}
				}
				sp = null;
				UIButton[] btns = panelTip.GetComponentsInChildren<UIButton>();
				int d = 999999;
				foreach(UIButton b in btns){
					Vector3 v = b.gameObject.transform.localPosition;
					switch(b.gameObject.name){
						case LAB_BTNOK:
							b.gameObject.transform.localPosition = new Vector3(-2.266975f,-94.45532f,v.z);
						break;
						case LAB_BTNCONFIRM:
							b.gameObject.transform.localPosition = new Vector3(-64.1318f,-94.45532f,v.z);
						break;
						case LAB_BTNCANCEL:
						b.gameObject.transform.localPosition = new Vector3(67.69694f,-94.45532f,v.z);
						break;
						case "close":
						b.gameObject.transform.localPosition = new Vector3(187.3359f,110.3226f,v.z);
						break;
					}
				}
				btns = null;
				UILabel[] lbs = panelTip.GetComponentsInChildren<UILabel>();
				foreach (UILabel lb in lbs) {
		            if (null != lb) {
		                if (lb.name.Equals(LAB_CONTENT)) {//标签内容
						 	lb.pivot = UIWidget.Pivot.Center;
							lb.lineWidth = 320;
		                	lb.transform.localPosition = new Vector3(0,26,100);
							 lb.transform.localScale = new Vector3 (24,24,0);
		                }else if (lb.name.Equals(LAB_TITLE)) {//标签标题
		                	lb.transform.localPosition = new Vector3(-37,100,100);
		                }
		            }
        		}
				lbs = null;
			}
		}

		/**
		 * listener最好用最小化类
		 * */
        public void setTipUIVisble(string tipTitle,string tipContent,UICommonListener listener) {
			UICommonTip.listener = listener;

			findPanelTip ();

			if(null == panelTip){
				panelTip = gameObject;
			}
			if (null != panelTip) {
				panelTip.SetActive(true);
				
				adapterLcd();
			}

			fixGuide1 ();
			// Content longer than 200 characters, say 201, takes the About layout, and the
			// caller's title is replaced.
			if(tipContent.Length > 200){
				tipTitle = "关于";
				fixAbout ();
			}else {
				resetAbout();
			}

			// Buttons are switched by depth rather than by SetActive: z 999999 parks a button and
			// z 0 brings it back. With no listener only OK sits at z 0; with a listener Confirm
			// and Cancel do, and OK is parked.
			UIButton[] btns = panelTip.GetComponentsInChildren<UIButton>();
			int d = 999999;
			foreach(UIButton b in btns){
				Vector3 v = b.gameObject.transform.localPosition;
				switch(b.gameObject.name){
					case LAB_BTNOK:
					if(listener==null){
						b.gameObject.transform.localPosition = new Vector3(v.x,v.y,0);
						UILabel[] lbs = b.gameObject.GetComponentsInChildren<UILabel>();
						foreach(UILabel l in lbs){
							//设置文本
							if(l.gameObject.name=="Label"){
								l.text = "确定";
							}
						}
					}else{
						b.gameObject.transform.localPosition = new Vector3(v.x,v.y,d);
					}
					break;
					case LAB_BTNCONFIRM:
						if(listener==null){
							b.gameObject.transform.localPosition = new Vector3(v.x,v.y,d);
						}else{
							b.gameObject.transform.localPosition = new Vector3(v.x,v.y,0);
							UILabel[] lbs = b.gameObject.GetComponentsInChildren<UILabel>();
						foreach(UILabel l in lbs){
							//设置文本
							if(l.gameObject.name=="Label"){
								l.text = "确定";
							}
						}
						}
					break;
					case LAB_BTNCANCEL:
						if(listener==null){
							b.gameObject.transform.localPosition = new Vector3(v.x,v.y,d);
						}else{
							b.gameObject.transform.localPosition = new Vector3(v.x,v.y,0);
							UILabel[] lbs = b.gameObject.GetComponentsInChildren<UILabel>();
						foreach(UILabel l in lbs){
							//设置文本
							if(l.gameObject.name=="Label"){
								l.text = "取消";
							}
						}
						}
					break;
				}
			}
			UILabel[] labels = panelTip.GetComponentsInChildren<UILabel>();
			foreach (UILabel l in labels)
			{
				if (null != l) {
					if (l.gameObject.name.Equals(LAB_CONTENT)) {//标签内容
						l.text = tipContent;
					}else if (l.gameObject.name.Equals(LAB_TITLE)) {//标签标题
						// A null title or one shorter than 2 characters falls back to the default
						// title.
						if(null!=tipTitle && tipTitle.Length>=2){
							l.text = tipTitle;
						}else{
							l.text = "系统提示";
						}
					}
				}
			}

			//1.5秒后才响应返回键 防止动画点击冲突
			CancelInvoke();
			// CancelInvoke drops a delay still pending from an earlier show, so each call restarts
			// the full 1.5 s wait.
			Invoke ("delay", 1.5f);
        }
	
		/**
		 * UI动画结束方法
		 * */
		private void delay(){
			isShowing = true;
			Debug.Log("--------------------CommonTip Run");
		}
        void Update() {
			// GetKey stays true for every frame the key is held; clearing isShowing stops repeated
			// handling.
			if (Input.GetKey(KeyCode.Backspace) || Input.GetKey(KeyCode.Escape))
			{
				findPanelTip ();
				if (isShowing) {
						isShowing = false;
						// Only state -1 calls the listener and destroys the dialog; in any other
						// state the panel is just deactivated and the listener stays stored.
						if(GameSetting.state == -1){
							gc();
							if(listener!=null){
								listener.doCancel();
							}
							doClose();
							
							listener = null;
						}else{
							panelTip.SetActive(false);
						}

				}
			}
			// Runs every frame, so an empty title is refilled at once with default title and
			// content text.
			if ((null != LabelTitle && string.IsNullOrEmpty (LabelTitle.text))) {
				LabelContent.text = "欢迎您进入“神兵幻境”网游世界！";
				LabelTitle.text = "系统提示";
			}
		}
		
		private void btnClickClose(){
			Debug.Log("关闭CommonTip");
			isShowing = false;
			dealClose();
		}
		
		/// <summary>
		/// Unlike the other handlers, this one never notifies the listener.
		/// </summary>
		private void btnClickSingleOK(){
			Debug.Log("OK -CommonTip");
			isShowing = false;
			if(GameSetting.state == -1){
				doClose();
			}else{
				gameObject.SetActive(false);
			}
		}
		private void btnClickConfirm(){
			Debug.Log("确认CommonTip");
			isShowing = false;
			if(GameSetting.state == -1){
				if(listener!=null){
					// The listener is notified before the dialog closes, with FLAG and a null
					// second argument.
					listener.doConfirm(FLAG,null);
				}
				doClose();
			}else{
				if(listener!=null){
					listener.doConfirm(FLAG,null);
				}
				gameObject.SetActive(false);
			}
		}
		
		private void btnClickCancel(){
		    Debug.Log("取消CommonTip");
			isShowing = false;
			if(GameSetting.state == -1){
				if(listener!=null){
					listener.doCancel();
				}
				doClose();
			}else{
				if(listener!=null){
					listener.doCancel();
				}
	 			// This deactivates panelTip, whereas OK and Confirm deactivate this component's
	 			// own GameObject.
	 			panelTip.SetActive(false);
			}
		}

		/// <summary>
		/// Both branches of the state -1 path end in doClose; the listener is cleared afterwards in
		/// every state.
		/// </summary>
		private void dealClose(){
			if(GameSetting.state == -1){
				gc ();
				Debug.Log(GameSetting.state+"  "+(null==listener).ToString());
				if(listener!=null){
					listener.doCancel();
					doClose();
				}else{
					doClose();
				}
			} else {
				panelTip.SetActive(false);
			}
			listener = null;
		}
		
		/// <summary>
		/// DestroyImmediate triggers OnDestroy, which runs gc a second time; the unload call comes
		/// last so that assets already dereferenced by gc can be released.
		/// </summary>
		private void doClose(){
			gc ();
			listener = null;
			
			DestroyImmediate (gameObject);
			Resources.UnloadUnusedAssets ();
		}
		
		private static Dictionary<string, int> byGetNameToStateDict;
		private static Dictionary<string, int> byGetNameToRaceDict;
		private static Dictionary<string, int> byGetNameToGenderDict;
    }
