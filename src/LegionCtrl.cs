/*
 * Runs the legion entry window, which has a join tab and a create tab. Start and the join tab
 * request legion data through CMDLegion with cmdCallBack hooked onto DParserArmy; the callback
 * stores the outcome in static fields and Update acts on it. Depending on legionkey, the join list
 * is shown or this window gives way to the joined-legion view, which a successful creation also
 * opens.
 */
using UnityEngine;

public class LegionCtrl : MonoBehaviour {
	
	private const int F_CREATE_LEGION_OK=32102;
	private const int F_CREATE_LEGION_FAIL=3210200;
	
	public GameObject objBtnClose;
	
	public GameObject JiaRuJunTuanPrefabs;
	public GameObject ChuangJianPrefabs;
	
	public GameObject JunTuan_List;
	/// <summary>
	/// Static tab index read by showUI when a load reply arrives: 0 for join, 1 for create.
	/// </summary>
	public static int itemid=0;
	
	void Start () {
		itemid=0;
		cmdInitLegion();
		setUiLabel();
		adapterLcd();
	}
	
	private void setUiLabel(){
		UILabel[] objTxts =this.gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel obj in objTxts){
			switch(obj.gameObject.name){
				case "Label_g1":{obj.text="加入军团";break;}
				case "Label_g2":{obj.text="创建军团";break;}
				
				default:break;
				}
			}
		}
	
	private void adapterLcd(){
		float ledH=(Screen.width*1f/800f);
		float ledW=Screen.width*1f/Screen.height;
		// The ratio is rounded to two decimals before the exact compares: 1024x768 gives 1.333...,
		// stored as 1.33, which takes the 4:3 branch.
		ledW=float.Parse(ledW.ToString("0.00"));
		if(ledW==1.6f){
			//16:10
			}else if(ledW==1.5f){
				//3:2
			this.transform.localScale=new Vector3(9f,5f,1);
			this.transform.localPosition=new Vector3(0,-40,0);
			JunTuan_List.transform.localPosition=new Vector3(11.70584f,33f,0);
			UIPanel jtpanel=JunTuan_List.GetComponent<UIPanel>();
			jtpanel.clipRange=new Vector4(-5.0f, -87f, 630f, 230f);
			CtrlJiaRuJunTuan ctrlJRJT=JiaRuJunTuanPrefabs.GetComponent<CtrlJiaRuJunTuan>();
			ctrlJRJT.objListContainer.transform.localScale=new Vector3(0.9f,0.9f,1);
			
			}else if(ledW==1.33f){
				//4:3
			this.transform.localScale=new Vector3(8f,5f,1);
			this.transform.localPosition=new Vector3(0,-40.67081f,0);
			}
		}
	
	private void cmdInitLegion(){
		DParserArmy.getInstance().handler+=new DParserArmy.DParserHandler(cmdCallBack);
		CMDLegion.cmdAddLegionInit(0);
		}
	
	private void showTips(string msg){
		if(null!=MainCityControl.objCommonTips){
			UICommonTip ctrlTips=MainCityControl.objCommonTips.GetComponent<UICommonTip>();
			if(null!=ctrlTips){
				ctrlTips.setTipUIVisble(string.Empty,msg+string.Empty,null);
				}
			}
		}
	
	private void closeLegion0(){
		if(null!=objBtnClose){
			ClickBtnHomeoffice ctrl=objBtnClose.GetComponent<ClickBtnHomeoffice>();
			ClickBtnHomeoffice.m=1;
			}
		}
	
	public void load(int itemID){ 
		// This switches on the itemID parameter, so the requested tab is opened.
		switch(itemID){
			case 0:{
				JiaRuJunTuanOnClicked();
				break;
				}
			case 1:{
				ChuangJianOnClicked();
				break;
				}
			default:break;
			}
		}
	
	private void showUI(int itemid){
		switch(itemid){
			case 0:{
				LegionDtoJoinInInfo info=LegionDtoJoinInInfo.getInstance();
				// A legionkey of 1 or below shows and fills the join list; 2 to 8 destroys this
				// window and its parent and opens the joined view; any other value does nothing.
				int lkey=info.m.legionkey;
				if(lkey<=1){
					//申请加入
					loadJiaRuJunTuanUI();
					if(null!=JiaRuJunTuanPrefabs){
						CtrlJiaRuJunTuan ctrl=JiaRuJunTuanPrefabs.GetComponent<CtrlJiaRuJunTuan>();
						ctrl.setAdapter();
						ctrl.setData();
						}
					}else if(lkey>1 && lkey<=8){
						//直接成为会员
						Debug.Log(" 打开legion1");
						Destroy(this.gameObject);
						//打开legion1
						Destroy(this.transform.parent.gameObject);
						ClickMainBtn.mMainCityControl.setLegionJoined(1,0);
						}
				break;
				}
			case 1:{
				break;
				}
			default:break;
			}
		}
	
	// Update is called once per frame
	void Update () {
		// An r of 0 from any reply other than a successful creation reloads the tab held in
		// itemid.
		if(rfalg ==0){
			//加载legion--init
			rfalg=-1;
			showUI(itemid);
			}else if(rfalg==1){
			//失败提示
			rfalg=-1;
			showTips(string.Empty+reason);
				}
		if(rfalg ==F_CREATE_LEGION_OK){
			//创建成功
			rfalg=-1;
			LegionDtoJoinInInfo info=LegionDtoJoinInInfo.getInstance();
			// After a successful creation, legionkey is set to 8 locally before switching to the
			// joined view.
			info.m.legionkey=8;
					Destroy(this.gameObject);
					//打开legion1
					Destroy(this.transform.parent.gameObject);
					ClickMainBtn.mMainCityControl.setLegionJoined(1,0);
			}
		}
	
	private static int rfalg=-1;
	private static string reason=string.Empty;
	
	private void cmdCallBack(int h,int r,object obj){
		DParserArmy.getInstance().handler-=new DParserArmy.DParserHandler(cmdCallBack);
		Debug.Log("    cmdCallBack   "  +h+"   r:"+r);
		// rfalg starts as r, then the creation code or a failure replaces it: h=32102 with r=0
		// gives 32102, and r=1 stores obj as the tip text.
		rfalg=r;
		if(r==0 && h==F_CREATE_LEGION_OK){
			rfalg=F_CREATE_LEGION_OK;
			}
		if(r==1){
			rfalg=1;
			reason=(string)obj;
			}
		}
	
	private void loadJiaRuJunTuanUI(){
		// GameObject.Find searches the whole scene by name and returns only active objects, so
		// both tab buttons must be active.
		GameObject obj=GameObject.Find("Button_1");
		UISprite spr1=obj.GetComponentInChildren<UISprite>();
		spr1.spriteName="subui_btn_tag_f";
		GameObject obj2=GameObject.Find("Button_2");
		UISprite spr2=obj2.GetComponentInChildren<UISprite>();
		spr2.spriteName="subui_btn_tag_n";
		JiaRuJunTuanPrefabs.SetActive(true);
		ChuangJianPrefabs.SetActive(false);
		JunTuan_List.SetActive(true);
		}
	
	/// <summary>
	/// The join tab is not shown here; it appears once the load reply reaches showUI through
	/// Update.
	/// </summary>
	private void JiaRuJunTuanOnClicked(){
		itemid=0;
		cmdInitLegion();
		}
	
	private void ChuangJianOnClicked(){
		itemid=1;
		GameObject obj=GameObject.Find("Button_2");
		UISprite spr1=obj.GetComponentInChildren<UISprite>();
		spr1.spriteName="subui_btn_tag_f";
		GameObject obj2=GameObject.Find("Button_1");
		UISprite spr2=obj2.GetComponentInChildren<UISprite>();
		spr2.spriteName="subui_btn_tag_n";
		JiaRuJunTuanPrefabs.SetActive(false);
		ChuangJianPrefabs.SetActive(true);
		JunTuan_List.SetActive(false);
	}
	
	private void clickBtnCreateLegion(){
		Debug.Log("    clickBtnCreateLegion   ");
		
		string lname=string.Empty;
		string lhui=string.Empty;
		string lsing=string.Empty;
		UIInput[] objTxts =ChuangJianPrefabs.GetComponentsInChildren<UIInput>();
		foreach(UIInput obj in objTxts){
			switch(obj.gameObject.name){
				case "Input_MingCheng":{
					lname=obj.text;
					break;
					}
				case "Input_JunCalteno":{
					lhui=obj.text;
					break;
					}
				case "Input_QianMing":{
					lsing=obj.text;
					break;
					}
				default:break;
				}
			}
		Debug.Log("lname:"+lname+"      lhui:"+lhui+"      lsing:"+lsing);
		// Checks run in order and only the first failure is shown: name 1 to 4 characters, badge
		// exactly 1, signature 1 to 16. An input missing from the form stays empty and fails its
		// check.
		if(lname ==null || lname.Length<=0 || lname.Length>4){
			showTips("军团名称不合法!");
			}else if(lhui==null || lhui.Length<=0 || lhui.Length>1){
				showTips("盟章不合法!");
				}else if(lsing==null || lsing.Length<=0 || lsing.Length>16){
					showTips("军团签名不合法!");
					}else{
						DParserArmy.getInstance().handler+=new DParserArmy.DParserHandler(cmdCallBack);
						CMDLegion.cmdCreateLegion(lname,lhui,lsing);
						}
		}
	
	
	}
