/*
 * Drives an in-game purchase screen. It holds a fixed table of items, lays them out as a
 * two-column grid of prefab instances, opens a confirmation dialog for the picked item and sends
 * that item's fee code to a billing backend chosen by platform. One instance is kept in the static
 * play field, set in Start or found by tag, and static helpers reach it through getInstance. A
 * clicked cell's index is stored in daojuClickedIndex by showDauJUDetailUI and read by daojuBuy,
 * so the dialog must be opened before buying. It also runs a two-step exit dialog and tears down
 * its own UI objects.
 */
using System.Text;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GZPayControl : MonoBehaviour {
	#region Define
	/// <summary>
	/// Tag searched by findInstance when no instance is registered.
	/// </summary>
	public const string TAG = "cmccpayui";
	/// <summary>
	/// Prefix of each grid cell's name; playItemButton strips it to recover the item index.
	/// </summary>
	public const string TAG_ITEM = "djitem";

    public static string appName = string.Empty;
	public string gid = string.Empty;
	/// <summary>
	/// gid left-padded with zeros to 16 characters by setGid; sent as the pass-through parameter in
	/// daojuBuy.
	/// </summary>
	public string gid16 = string.Empty;
    /// <summary>
    /// Debug text drawn by OnGUI when IOSPayTrigger.debug is on; many paths overwrite it with a
    /// status message.
    /// </summary>
    public static string tips = "play.cs";
	// Need to assigned
	public GameObject playItem;
	public GameObject playItemGrid;
	// 充值档次
	public string[][] paylistArray = null;
	public float PlayItemCellHeight = 150f;
	
	// 当前单例
	protected static GZPayControl play = null;
	// 充值档次成员滑动列表区域
    public UIPanel playList;
	public UIPanel PanelMobileExit;
	public UIPanel PanelMobileExitIsLink;
	public GameObject panelDaujuDetail;
	
	public static CMCCVSImpl impl;
	/// <summary>
	/// Index into paylistArray of the item in the open confirmation dialog, or -1 when none is
	/// selected.
	/// </summary>
	private int daojuClickedIndex = -1;
	//道具确认打开
	private GameObject detailUI;
	/// <summary>
	/// Set by showExitGameUI after it builds the exit dialog, and blocks any further exit dialog
	/// while true.
	/// </summary>
	public static bool isLocked;
	private static Dictionary<string,int> dd;
    private static Dictionary<string, int> de;
	#endregion
	
	#region MonoBehaivor methods
	// Use this for initialization
	private void Start () {
		// Registers this as the shared instance before setGid, which writes through getInstance.
		play = this;
		adapterlcd();
		setGid(User.getUser().gid);
		initData();
	}
	
	private void adapterlcd(){
		
		int width = Screen.width;
		int height = Screen.height;

		float floscale = (float)Screen.width /  (float)800;//800 * 480

		float ss = (float)Screen.width /  (float)Screen.height;
		// Rounds the aspect ratio to two decimals so the equality tests below can match; e.g.
		// 1280x720 gives 1.7778, rounded to 1.78, which takes the wide branch.
		ss = float.Parse (ss.ToString ("0.00"));//phone 1.66
		
		Camera camera = GetComponent<Camera>();

		if (ss == 1.6f) {
			//15:9
		} else 	if (ss == 1.50f) {
			//3:2
		} else 	if (ss == 1.33f) {
			//4:3
		} else 	if (ss > 1.7f) {
			// Wider than 1.7: the background is stretched to 860x480 and the back button is
			// repositioned.
			GameObject dd = GameObject.Find("bgMainBack");
			dd.transform.localScale = new Vector3(860f,480f,1f);
			
			GameObject mDD = GameObject.Find("BackBtnMain");
			mDD.transform.localPosition = new Vector3(396.4964f,207.9384f,-1f);
			mDD=null;
			dd=null;
		}
	}
	
	/// <summary>
	/// Destroys every child sprite, label and texture object after dropping its atlas, font or
	/// texture reference, then the two exit panels, then this object.
	/// </summary>
	public void gc ()
	{
		UISprite[] sprites = this.GetComponentsInChildren<UISprite>();
		foreach (UISprite s in sprites) {
			s.atlas = null;
			s.spriteName=null;
			UnityEngine.Object.Destroy(s.gameObject);
		}
		sprites = null;
		
		UILabel[] labels = this.GetComponentsInChildren<UILabel>();
		foreach (UILabel l in labels) {
			l.font=null;
			UnityEngine.Object.Destroy(l.gameObject);
		}
		labels=null;
		
		UITexture[] textures=this.GetComponentsInChildren<UITexture>();
		for(int j=textures.Length,i=0;i<j;i++){
			UITexture t=textures[i];
			if(null!=t){
				t.mainTexture=null;
				t.material=null;
				t.shader=null;
				Destroy(t.gameObject);
			}
			t=null;
		}
		textures=null;
		
		UnityEngine.Object.Destroy(PanelMobileExit);
		UnityEngine.Object.Destroy(PanelMobileExitIsLink);
		
		playItem = null;
		playItemGrid = null;
		playList = null;
		paylistArray = null;
		panelDaujuDetail = null;
		PanelMobileExit = null;
		PanelMobileExitIsLink=null;
		
		Destroy(this.gameObject);
	}
	
	public void setGid (string gid)
	{
		// Concatenation turns a null gid into an empty string, which pads to sixteen zeros; e.g.
		// "12345" becomes "0000000000012345". Values of 16 or more characters are kept as they
		// are.
		string _gid16 = string.Empty + gid;
		while (_gid16.Trim().Length < 16) {
			_gid16 = "0".Trim() + _gid16.Trim();
		}

		// Values go to the registered instance, which may not be this one if another was
		// registered earlier.
		findInstance ();
		if (null != getInstance ()) {
			getInstance ().gid = gid;
			getInstance ().gid16 = _gid16;
		}
		else
		{
			tips="can not set gid , instance is NULL";
		}
	}
	
	public void initData ()
	{
		// Fills the table only when it is null, so a list assigned beforehand is kept; column 3 is
		// the fee code sent by daojuBuy and column 1 the price in points.
		if (paylistArray == null) {//无需知道玩家
			/**
			 * 0道具名称
			 * 1道具价格
			 * 2道具说明
			 * 3计费档位
			 * 4道具类型:0 物品计费 1 月租计费
			 * 5显示名称
			 * 6显示编号
			 */
			paylistArray = new string[][] {
				new string[] {"天驱银","10","可以一次性获得1000银币","001","0","天驱银","1"},
				new string[] {"小钻石","100","可一次性获得100钻石","002","0","小钻石","2"},
				new string[] {"风之天使徽章","100","可一次性获得100点威望","003","0","风之天使徽章","3"},
				new string[] {"战士令牌","200","可一次性获得200点军功","004","0","战士令牌","4"},
				new string[] {"苍月银","300","可一次性获得30000银币","005","0","苍月银","5"},
				new string[] {"魅天使徽章","400","可一次性获得400威望","006","0","魅天使徽章","6"},
				new string[] {"司祭令牌","500","可一次性获得500军功","007","0","司祭令牌","7"},
				new string[] {"神谕银","600","可一次性获得60000银币","008","0","神谕银","8"},
				new string[] {"华沙钻石","800","可一次性获得1000钻石","009","0","华沙钻石","9"},
				new string[] {"六翼天使徽章","900","可一次性获得1100威望","010","0","六翼天使徽章","10"},
				new string[] {"贤者令牌","1000","可一次性获得1200军功","011","0","贤者令牌","11"},
				new string[] {"斯巴钻石","1200","可一次性获得1400钻石","012","0","斯巴钻石","12"},
				new string[] {"晨曦银","1500","可一次性获得180000银币","013","0","晨曦银","13"},
				new string[] {"古马钻石","2000","可一次性获得3000钻石","014","0","古马钻石","14"},
				new string[] {"炽天使徽章","2500","可一次性获得4000威望","015","0","炽天使徽章","15"},
				new string[] {"王者令牌","3000","可一次性获得5000军功","016","0","王者令牌","16"}
			};
		}
	}
	
	void OnGUI()
	{ 
		if (IOSPayTrigger.debug) {
			GUI.Label (new Rect (10, 200, 300, 200), tips);
		}
	}
	#endregion
	
	#region 工具
	/// <summary>
	/// Searches the scene only when no instance is registered; on failure play stays null and the
	/// reason goes to tips.
	/// </summary>
	private static void findInstance ()
	{
		if (null == play) {
			GameObject g = GameObject.FindGameObjectWithTag (TAG);
			if (g) {
				play = g.GetComponent<GZPayControl> ();
				g = null;
			}
            else
            {
                tips="findInstance TAG  "+TAG+" not exits  ";
            }
		}
	}
	#endregion

	/// <summary>
	/// Stores the backend used by daojuBuy on WP8 and by setIexplore; both skip their call while it
	/// is null.
	/// </summary>
	public static void setSELMELINImpl( string appname,CMCCVSImpl impl){
		GZPayControl.impl = impl;
		
		GZPayControl.appName = appname;

	}

	public static GZPayControl getInstance ()
	{
		return play;
	}

	public void addView ()
	{
		// Clears previous cells first; Unity destroys them at the end of the frame, so old and new
		// cells coexist until then.
		delPlayItemData ();

		playItemGrid.SetActive (true);//确保显示
		/**
		 * 排放规则在一行显示两个，固定正常流程
		 */			
		float x_start = 0f;
		float x_end = 0f;
		float y_start = -21.22198f ;
		float y_end =  -156.1965f ;
		// Cells step 376.436 units right per column and spaceY (about -134.97, i.e. downward) per
		// row.
		float spaceX = 376.436f - x_end;
		float spaceY = y_end - y_start;
		
		int spacecount = 2; // 每一行的列数
		//初使话
		GameObject itemTemp = Resources.Load("SELMELIN/Prefab/daojuItem") as GameObject;
		if (null == itemTemp) {
			Debug.LogError("  item is NULL ");
			return;
		}
		
		for (int idx = 0; idx < paylistArray.Length; idx++) {
			
			GameObject item = (GameObject)GameObject.Instantiate(itemTemp) as GameObject;
			item.SetActive(true);
			item.transform.parent = playItemGrid.transform;
			// The name carries the index that playItemButton parses back.
			item.gameObject.name=TAG_ITEM+idx;
			
			// Here row holds the column (0 or 1) and col the row; e.g. idx 3 gives x 376.436 and y
			// -21.22198 + -134.97452 = -156.1965.
			int row = idx % spacecount;//一行有多少列
			int col = idx/spacecount;	//下移第n行
				
			item.transform.localPosition = new Vector3 (x_start + row * spaceX, y_start + spaceY * col, 0);
			item.transform.localScale = new Vector3(1f, 1f, 1f);
				
			UILabel[] labels =item.transform.GetComponentsInChildren<UILabel>();
			foreach(UILabel ll in labels ){
				// Labels are matched by object name in the prefab; any other label keeps its
				// prefab text.
				switch(ll.name){
					case "labelName": //道具名称
					ll.text= paylistArray[idx][6]+",道具名称:"+paylistArray[idx][0];
					break;
				case "labelPrice": // 134元
					ll.text= "价格:" + paylistArray[idx][1] +"点";
					break;
				case "labelCnt": // 快捷获得1钻石；
					ll.text= "道具说明:"+paylistArray[idx][2];
					break;	
				}			 
			}
			
			labels=null;
			item = null;
		}

		itemTemp=null;
	}
	
	public void closeDauJuDetailUI(){
		// Also clears the selection, so a later daojuBuy only sets tips.
		Destroy(detailUI);
		detailUI = null;
		daojuClickedIndex = -1;
	}
	
	public void canelDaojuDetailUI ()
	{
		closeDauJuDetailUI ();
		daojuClickedIndex=-1;
	}
	
	public void daojuBuy() {
		bool ios=false;
		bool android=false;
		
		// With these fixed flags, the impl path runs only on WP8Player and every other platform
		// takes the Android billing call.
		android=true;ios=false;
		if (daojuClickedIndex >= 0) {
			tips="daojuBuy:"+daojuClickedIndex;
			if ((!ios && !android) || Application.platform == RuntimePlatform.WP8Player ) {
				
				if(impl!=null){
					// Sends the padded gid and the selected item's fee code from column 3.
					impl.daojuBuy (getInstance ().gid16, getInstance ().paylistArray[daojuClickedIndex][3]);
				}else{
					tips="impl is NULL      daojuClickedIndex:"+daojuClickedIndex;
					Debug.LogWarning ("   impl is null !       "+daojuClickedIndex);
				}
				
			} else {
				if(ios){
					CMCCIOSImpl.iosCallPay (User.getUser ().gid, getInstance ().paylistArray[daojuClickedIndex][3]);
				}else if (android) {
					
					string feecode = getInstance ().paylistArray[daojuClickedIndex][3];
					string payParams = getInstance ().gid16;
					
					// A malformed pass-through value is only logged; billing is still requested.
					if (payParams == null || payParams.Length != 16) {
						Debug.LogWarning ("透传参数 不正确");
					}
					CmBillingAndroid.Instance.DoBilling (true, true, feecode, payParams, "cmccpay", "OnBillingResult");
					
				}
			}
		} else {
			tips=" daojuBuy  , "+daojuClickedIndex;
		}
	}
	
	/**
	 * 显示什么道具
	 */ 
	public void showDauJUDetailUI (int daujuIndex)
	{
		// Loads the dialog prefab once and reuses it on later calls.
		if(null==panelDaujuDetail){
			panelDaujuDetail= Resources.Load("SELMELIN/Prefab/payDaojuDetail") as GameObject;	
		}
		
		if(null!=panelDaujuDetail){
			detailUI=Instantiate(panelDaujuDetail) as GameObject;			
			
			detailUI.SetActive(true);
			Camera[] cameras= Camera.allCameras;
			foreach( Camera c in cameras){
				// Attaches the dialog under the camera named by ShopClicked.parentName; if none
				// matches, it stays at the scene root.
				if(c.gameObject.name==ShopClicked.parentName){
					detailUI.transform.parent=c.transform;
					detailUI.SetActive(true);
					detailUI.transform.localPosition = Vector3.zero;
					detailUI.transform.localScale = Vector3.one;
					break;
				}
			}
			cameras=null;
			
			UIButtonMessage[] buttons =detailUI.GetComponentsInChildren<UIButtonMessage>();
			foreach( UIButtonMessage btn in buttons){
				// Points each dialog button's message target at this controller, so the button
				// handlers run here.
				btn.target=this.gameObject;
			}
			buttons=null;
			Debug.Log("                                                       daujuIndex= "+daujuIndex);
			// Recorded here and read by daojuBuy when the purchase is confirmed.
			daojuClickedIndex = daujuIndex;
			int i=daujuIndex;
			
			UILabel[] labels =detailUI.GetComponentsInChildren<UILabel>();
			foreach( UILabel l in labels){
				switch(l.name){
				case "Labelcancel":
					l.text="取消";
					break;
				case "LabelOK":
					l.text="确定";
					break;
				case "neirong":
					string t1="尊敬的用户,您即将购买的是:\n";
					string t2="游  戏  名:古罗传奇\n";
					string t3="道  具  名:"+paylistArray[i][0]+"\n";
					string t4="服务提供商:示例游戏工作室 \n";
					float cnt = int.Parse(paylistArray[i][1]);
					// Points convert at 100 per yuan, rounded to one decimal; e.g. 10 points shows
					// 0.1 and 2500 shows 25.
					float fl= cnt/100;
				    fl= float.Parse(fl.ToString("0.0"));
					string t5="资 费 说 明:"+paylistArray[i][1]+"点"+string.Format("[即消费{0}元人民币].",fl)+"\n";
					StringBuilder mBulder=new StringBuilder();
					mBulder.Append(t1);
					mBulder.Append(t2);
					mBulder.Append(t3);
					mBulder.Append(t4);
					mBulder.Append(t5);
					mBulder.Append("\n点击[确定]按钮确认购买,[中国移动].");
					l.text=mBulder.ToString();
					mBulder=null;
					break;
				}
			}
			labels=null;
		}
	}
	
	/**
	 * 显示退出界面
	 */ 
	public static void showExitGameUI ()
	{
		// No exit dialog while the more-games UI exists or while isLocked is set.
		GameObject moreUI = GameObject.Find("gamemoreui");
		if(null!=moreUI){
			return;
		}
		moreUI=null;
		if(	GZPayControl.isLocked){
			return;
		}
		GameObject objRes = Resources.Load("SELMELIN/Prefab/payExitGameUI") as GameObject;
		GameObject ui = Instantiate(objRes) as GameObject;
		ui.name="exitgameui";
		
		int state = GameSetting.state ;
		Camera[] cameras= Camera.allCameras;
		foreach( Camera c in cameras){
			// When GameSetting.state is -1, the first camera listed takes the dialog whatever its
			// name.
			if(c.gameObject.name==ShopClicked.parentName || state==-1){
				ui.transform.parent=c.transform;
				ui.SetActive(true);
				ui.transform.localPosition = Vector3.zero;
				ui.transform.localScale = Vector3.one;
				break;
			}
		}
		cameras=null;
		ui=null;
		objRes=null;
		isLocked=true;
	}
	
	//退出游戏界面叉叉按钮
	public void btnCloseSDKUI ()
	{
		// Unloads assets left unreferenced after the teardown.
		gc();
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	public void  setIexplore(){
		
		if(impl!=null){
			impl.ShowIexplore("http://g.10086.cn/a/");
		}
	}
	
	//显示退出界面1
	public void showExitGame ()
	{
		// First step of the exit flow; exitGameOk swaps this panel for the link panel, exitGameNo
		// just hides it.
		PanelMobileExit.gameObject.SetActive (true);
	}
	
	//退出游戏窗口中的确定按钮触发
	public void exitGameOk ()
	{
		PanelMobileExit.gameObject.SetActive (false);
		PanelMobileExitIsLink.gameObject.SetActive (true);
	}
	//退出游戏窗口中的取消按钮触发
	public void exitGameNo ()
	{
		PanelMobileExit.gameObject.SetActive (false);
	}
	public void exitGameLinkOk ()
	{
		// Opens the page through impl, skipped when impl is unset, before quitting.
		setIexplore();
		Application.Quit ();
	}
	//退出游戏窗口中的取消按钮触发
	public void exitGameLinkNo ()
	{
		Application.Quit ();
	}
	
	public void setBackBtn ()
	{
		// The back button clears the grid cells and hides the list panel.
		delData();
	}
	
	public void setPayListAdapter ()
	{
		addView ();
	}

	/**
	 * 删除列表显示 
	 */ 
	public void delData ()
	{
        delPlayItemData();
        playList.gameObject.SetActive(false);
        
	}

    /**
     * 删除列表中各项
     */
    public void delPlayItemData()
    {
        // Each grid cell is found through its UIButton; its sprite and label children are
        // destroyed along with the cell.
        UIButton[] daoju = playItemGrid.transform.GetComponentsInChildren<UIButton>();
        if (daoju != null)
        {
            for (int i = 0; i < daoju.Length; i++)
            {
                UISprite[] sprites = daoju[i].gameObject.GetComponentsInChildren<UISprite>();
                foreach (UISprite s in sprites)
                {
                    s.atlas = null;
                    s.spriteName = null;
                    UnityEngine.Object.Destroy(s.gameObject);
                }
                sprites = null;

                UILabel[] labels =daoju[i].gameObject.GetComponentsInChildren<UILabel>();
                foreach (UILabel l in labels)
                {
                    l.font = null;
                    UnityEngine.Object.Destroy(l.gameObject);
                }
                labels = null;

                UnityEngine.Object.Destroy(daoju[i].gameObject);

                daoju[i] = null;

            }
        }
        daoju = null;
    }
}
