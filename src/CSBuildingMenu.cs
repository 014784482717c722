/*
 * Drives the panel that opens when a main-city building is clicked. setVisble1 stores the building
 * index in static fields. Index 0 starts loading through ClickMainBtn. Indices 1 to 10 call
 * XianShi, which activates the panel and fills its labels, icon and button depths from Id. Update
 * maps Escape or X to the first open layer: close the panel, else animate the general menu, else
 * show exit tips. OnDestroy calls gc, which clears sprites and labels under the panel and drops
 * the reference to it.
 */
using UnityEngine;

public class CSBuildingMenu : MonoBehaviour
{
		//tips panel
		public GameObject panelObj;
		public GameObject uiCommTipPanel;
		public GameObject objButtonGroup;
		
		
		public static int buildingClickedId;
		/// <summary>
		/// This field is static, so every instance shares it. It holds whichever index setVisble or
		/// setVisble1 received last.
		/// </summary>
		public static int buildingIndex = 0;


		//LABEL
		private const string LabelTitle = "LabelTitle";
		private const string LabelInfo = "LabelInfo";
		private const string LabelCD = "LabelCD";
		//SPRITE
		private const string SpriteIcon = "icon";
        /// <summary>
        /// Only setVisble1 sets this field. XianShi reads it to choose the sprite bean, the icon
        /// name and the button layout, so opening the panel through setVisble leaves those based on
        /// the previous Id.
        /// </summary>
        public static int Id;
        private static float scalex;
        private static float scaley;

		/// <summary>
		/// A missing panelObj is logged as an error, but Start carries on.
		/// </summary>
		void Start ()
		{
				Debug.LogWarning ("CSBuildingMenu-Start");
				if (null == panelObj) {
						Debug.LogError ("  null == panelObj 主城建筑被点击后 出现的二级菜单NULL");
				}				
				adapterLcd ();
		}
		//领取每日奖励
		private void doDailyReward ()
		{
				DailyReward dr = DailyReward.getInstance ();
				
				// The reward opens only when today's award flag is set and day is between 1 and 5.
				// A day of 0 or 6 shows nothing.
				if (dr != null && dr.m!=null && dr.m.isTodayAwardbool && (dr.m.day >0 && dr.m.day <= 5)) {
						Debug.Log ("    加载登陆奖励");
						// The day is stored before the prefab is instantiated, so it is already in
						// place when the new object's components start.
						CtrlHDLoginDaily.mDay = dr.m.day;
						string path="huodong/logindaily/HD_LoginDaily";
						GameObject go1 = Resources.Load (path) as GameObject;
						GameObject go = Instantiate (go1)as GameObject;
						go.SetActive (true);
						Camera[] cs = Camera.allCameras;
						
						// The object goes under the first camera whose GameObject name matches
						// MainCityControl.parentName. If no camera matches, it stays at the scene
						// root with the prefab's own transform.
						foreach (Camera c in cs) {
								if (c.gameObject.name == MainCityControl.parentName) {//Camera
										go.transform.parent = c.transform;
										go.transform.localScale = new Vector3 (10, 6, 1);
										go.transform.localPosition = new Vector3 (0, 0, 0);
										break;
								}
						}
						cs = null;
						go1 = null;
						go = null;
						path = null;
				}				
		}		

	    void Update ()
		{
		// GetKeyDown is true only on the frame the key is pressed, so this branch runs once per
		// press.
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.X)) {
			Debug.Log ("eeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeeee");
				// The checks run in priority order, so one key press closes at most one layer.
				if (panelObj.activeSelf) {//2. if panel gone
						setGone ();
						Debug.Log ("KeyCode.Escape 1");
				} else if (GameObject.Find ("ui_general_menu") != null) {
						Animator ani = GameObject.Find ("ui_general_menu").GetComponent<Animator> ();
						ani.SetInteger ("animgeneralmenu", -999);
						Debug.Log (" ui_general_menu  true , KeyCode.Escape");

			   	}else if (GameSetting.state == 1) {//2. show exit tips
                        ExitGame.getInstance().showExitGameTips(MainCityControl.objCommonTips);
				} else {		
                    Debug.Log("KeyCode.Escape 2      STATE:" + GameSetting.state);          
				}
		}
	}

		/**适应LCD*/
		public void adapterLcd ()
		{
				if (null != panelObj) {
						if (panelObj.transform.localScale.x <= 1f) {
						} else {
						}
				}
		}
    /**隐藏*/
	public void setGone ()
	{
		// This does nothing when panelObj is null, so it can still run after gc has cleared the
		// field.
		if (null != panelObj) {
			panelObj.SetActive (false);
			Debug.Log ("  建筑子UI 关闭 ");
		}
	}
		
	public bool isShowing ()
	{
		// This returns false once gc has nulled panelObj.
		if (null != panelObj) {
			return panelObj.activeSelf;
		}
		return false;
	}

	/// <summary>
	/// Only buildingIndex is updated here, so the panel shows whatever XianShi last wrote into it.
	/// </summary>
	public void setVisble (int index)
	{
			Debug.Log ("  建筑子UI 打开  建筑ID："+index);
		buildingIndex = index;
		if (null != panelObj) {
						panelObj.SetActive (true);
							adapterLcd ();	
		}
	}
		
        public void setVisble1(int index)
       {
            Debug.Log(" setVisble1 建筑子UI 打开  建筑ID：" + index);
            Id = index;
            buildingIndex = index;
            // Index 0 never shows the panel. Other indices outside 1 to 10 only record the index.
            // XianShi reads only its third argument, the text for Label1.
            switch (index)
            {
                case 0:
                    ClickMainBtn.mMainCityControl.showProgressBar();                    
                    ClickMainBtn.loadZhenZhan();
                 break;
                case 1:
                    XianShi(null, null, "主线任务", "6-1");
                    break;
                case 2:
                    XianShi(null, null, "招募", "7-1");
                    break;
                case 3:
                    // The "3" passed here is never seen, because XianShi replaces Label1's text
                    // with "训练" when Id is 3.
                    XianShi(null, null, "3", "8-1");
                    break;
                case 4:
                    XianShi(null, null, "商铺", "9-1");

                    break;
                case 5:
                    XianShi(null, null, null, "a1-1");
                    break;
                case 6:
                    XianShi(null, null, null, "a2-1");
                    break;
                case 7:
                    XianShi(null, null, null, "a3-1");
                    break;
                case 8:
                    XianShi(null, null, "装备强化", "a4-1");
                    break;
                case 9:
                    XianShi(null, null, null, "a5-1");
                    break;
                case 10:
                    XianShi(null, null, "征兵", "a6-1");
                    break;
            }
        }
    
		//view

		private void XianShi (string a,string b,string c,string d)
		{
                // The panel is activated first because GetComponentsInChildren skips inactive
                // objects by default. A hidden panel would return no labels, sprites or buttons.
                panelObj.SetActive(true);
                adapterLcd();
                UILabel[] labs = panelObj.GetComponentsInChildren<UILabel>();
                UISprite[] spris = panelObj.GetComponentsInChildren<UISprite>();
                // If no bean exists for Id, the title and info labels keep their previous text.
                BuildingSpriteBean bd = SpriteDataList.getInstance().getSpriteBean(Id);
                foreach (UILabel lab in labs)
                {
                    if (null != lab)
                    {
                        switch (lab.name)
                        {
                            case LabelTitle:
                                if (bd != null) lab.text = bd.name;
                                break;
                            case LabelInfo:
                                if (bd != null) lab.text = bd.info;
                                break;
                            // Cases 5, 6, 7 and 9 pass null, so Label1 is left with null text for
                            // those buildings.
                            case "Label1":
                                lab.text = c;
                                if (Id == 3)
                                {
                                    lab.text = "训练";
                                }
                                break;
                            // This label reads "装备" for every building except Id 2, where it reads
                            // "征兵".
                            case "Label22":
                                lab.text = "装备";
                                if (Id == 2)
                                {
                                    lab.text = "征兵";
                                }
                                break;
                            case "Label33":
                                lab.text = "布阵";
                                break;
                            case "Label44":
                                lab.text = "";
                                break;
                        }
                    }
                }
                foreach (UISprite spri in spris)
                {
                    if (null != spri)
                    {
                        
                        switch (spri.name)
                        {
                            
                            case SpriteIcon:
                                // The icon name is "ghead" followed by Id, so Id 4 gives "ghead4".
                                // MakePixelPerfect then resizes the sprite to that sprite's native
                                // size.
                                spri.spriteName = "ghead"+Id;                                
                                spri.MakePixelPerfect();
                                break;
                        }                        
                   }
                }
		       string b1="Button11";
               string b2="Button22";
               string b3 = "Button33";
                UIButton[] buttons = panelObj.GetComponentsInChildren<UIButton>();
	        // Each button keeps its x and y, and its z is set to 0 or 999999. With Id 5, 6, 7 or
	        // 9, every button goes to 999999. With Id 3, every button goes to 0 except Button44.
	        // With Id 2, only Button11 and Button22 go to 0. With any other Id, only Button11 goes
	        // to 0.
	        foreach (UIButton button in buttons) {
				Vector3 vec=button.transform.localPosition;
					int pos = 999999;
                if(Id==9 ||Id==5 ||Id==6 ||Id==7 )
				{pos = 999999;}
					else if(Id==3)
					{pos=0;
                        if (button.name == "Button44")
							pos =999999;
				}
				else if(Id==2)
					{
                    // For a component, name returns its GameObject's name, so both checks compare
                    // the same kind of value.
                    if (button.gameObject.name == b1 || button.name == b2)
                            pos = 0;
						 else pos =999999;
				}
					else if(button.gameObject.name == b1)
					{pos=0;}
					else 
					{pos =999999;}
				 button.transform.localPosition = new Vector3(vec.x, vec.y, pos);
				}
				labs = null;
				spris = null;
				buttons= null;         
		}
	
	/// <summary>
	/// Indices up to 12, including negatives, map to their own text. Index 13 gives "24", 14 gives
	/// "88", 15 to 18 give "110", and 19 to 23 give "2345679". Anything higher gives "1", so index
	/// 16 yields "110".
	/// </summary>
	private string getSpriteNameByIndex (int index)
	{
		if (index <= 12) {
			return "" + index;
		} else if (index == 13) {
			return "24";
		} else if (index == 14) {
			return "88";
		} else if (index >= 15 && index <= 18) {
			return "110";
		} else if (index >= 19 && index <= 23) {
			return "2345679";
		}
		return "1";
	}
	
	void OnDestroy ()
	{
		gc();
		Debug.LogWarning ("主城二级UI--OnDestroy");
	}
			public void gc()
			{
		 if (null != panelObj) {
			// Activating the panel first lets the searches below include children that were hidden
			// only because the panel was inactive.
			panelObj.SetActive(true);
			UISprite[] spris = panelObj.GetComponentsInChildren<UISprite>();
			foreach (UISprite spri in spris) {
				if (null != spri) {
					Debug.Log (spri.gameObject.name);
					// Each sprite's atlas and sprite name are cleared, so the sprites no longer
					// point to their atlases.
					spri.atlas = null;
					spri.spriteName = null;
				}
								}						
			spris = null;
			UILabel[] labs = panelObj.GetComponentsInChildren<UILabel>();
			foreach (UILabel lab in labs) {
				Debug.Log (lab.gameObject.name);
				if (null != lab) {
					lab.text = null;
					// Only the label's font reference is cleared; the font asset may be shared
					// with other labels.
					lab.font = null;
					
				}
							}
			labs = null;
			
				}
				// After this, setGone does nothing and isShowing returns false, whether or not the
				// panel existed.
				panelObj = null;
			}
}
