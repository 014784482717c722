/*
 * Main mail window with five tabs: all, system, battle report, player and write. Each tab handler
 * highlights its Button_1..Button_5 sprite and switches the panels on and off. For the list tabs
 * it subscribes cmdCallBack and requests a page of mail by type. The callback stores the result
 * code in a static field, and Update then either redraws the current tab through showUI or shows
 * the error text. Start sets the captions, opens the tab given by itemid and adjusts the layout.
 */
using UnityEngine;

public class Letter : MonoBehaviour {
	public GameObject QuanBuPrefabs;
	public GameObject WanJiaPrefabs;
	public GameObject XieXinPrefabs;
	public GameObject QuanBu_List;
	public GameObject XinJian_List;
    /// <summary>
    /// Shared with other classes: 0 means the all list, 3 means the XinJian list used by the
    /// system, battle and player tabs, and 4 means the write tab. ClickXinJianItem reads it to
    /// choose which list to refresh.
    /// </summary>
    public static int itemid;

    static int rfalg = -1;

    static string reason = string.Empty;

    private void showTips(string msg)
    {
        // Does nothing when no common tip object or UICommonTip component exists.
        if (null != MainCityControl.objCommonTips)
        {
            UICommonTip cp = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
            if (null != cp)
            {
                cp.setTipUIVisble(string.Empty, msg + string.Empty, null);
            }
        }
    }

    void cmdCallBack(int h, int r, object obj)
    {
        // Unsubscribes so each request is handled once. Any r is stored, but Update only acts on 0
        // and 1, and other values stay until the next reply.
        DParserLetter.getInstance().handler -= cmdCallBack;
        Debug.Log("    cmdCallBack   " + h + "   r:" + r);
        rfalg = r;
        if (r == 1)
        {
            reason = (string)obj;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // 0 redraws the tab in itemid and 1 shows the stored reason. Both reset the flag so they
        // run once.
        if (rfalg == 0)
        {
            rfalg = -1;
            showUI(itemid);
        }
        else if (rfalg == 1)
        {
            rfalg = -1;
            showTips(string.Empty+reason);
        }
    }
    void Start()
    {
        setUiLabel();
        // Only 0 and 4 open a tab; any other itemid leaves the panels as they are.
        load(itemid);
        adapterLcd();
    }

    private void setUiLabel()
    {
        UILabel[] labelarray = this.gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel _l in labelarray)
        {
            switch (_l.gameObject.name)
            {
                case "Labelg1":
                    _l.text = "全部";
                    break;
                case "Labelg2":
                    _l.text = "系统";
                    break;
                case "Labelg3":
                    _l.text = "战报";
                    break;
                case "Labelg4":
                    _l.text = "玩家";
                    break;
                case "Labelg5":
                    _l.text = "写信";
                    break;
            }
        }
        labelarray = null;
    }

    /// <summary>
    /// 适配平板大概是这种方式  因为我的ui界面是基于800*480的
    /// </summary>
    public void adapterLcd()
    {
        float scalewidth = Screen.width / 800f;

        // The ratio is rounded to two decimals through text so exact comparisons work. For example
        // 960×640 gives 1.5, 1280×800 gives 1.6, and 1024×768 gives 1.33.
        float ratio = (float)Screen.width / (float)Screen.height;
        ratio = float.Parse(ratio.ToString("0.00"));
        if (ratio == 1.6f)
        {
        }
        else if (ratio == 1.5f)
        {
            // Only the 1.5 ratio changes the layout. It scales and lowers the window, moves the
            // list, narrows its clip area to 550×260 with the same centre, and shrinks the list
            // content to 0.8.
            this.transform.localScale = new Vector3(9f, 5f, 1f);
            this.transform.localPosition = new Vector3(0f, -40f, 0f);
            QuanBu_List.transform.localPosition = new Vector3(-65, 65f, 0f);
            UIPanel qbpanel = QuanBu_List.GetComponent<UIPanel>();
            qbpanel.clipRange = new Vector4(qbpanel.clipRange.x, qbpanel.clipRange.y, 550f, 260f);
            qbpanel = null;
            QuanBu qb = QuanBuPrefabs.GetComponent<QuanBu>();
            qb.objContainer.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            qb = null;
        }
        else if (ratio == 1.33f)
        {
         
         
        }
    } 

    private void load(int itemid) {
		// Only the all tab and the write tab can be opened this way.
		switch(itemid){
			case 0:
				QuanBuOnClicked();
				break;
			case 4:
				XieXinOnClicked();
				break;
			}
	}
	
		
	private void QuanBuOnClicked(){
        itemid = 0;
		// Finds the buttons by name, so Button_1 to Button_5 must exist in the scene or this
		// throws.
		for(int i=1;i<6;i++){
			if(i == 1){
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";	
			}else{
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
			}
		}
		QuanBuPrefabs.SetActive(true);
		WanJiaPrefabs.SetActive(false);
		XieXinPrefabs.SetActive(false);
		QuanBu_List.SetActive(true);
		XinJian_List.SetActive(false);
		// The list is cleared and filled from local data right away, then filled again by showUI
		// when the reply reports 0.
		QuanBu qb = QuanBuPrefabs.GetComponent<QuanBu>();
		qb.setPosition ();
        qb.clearListItems();
		qb.setData();
        DParserLetter.getInstance().handler += cmdCallBack;
        CMDMail.cmdMailInit(0, 1, 20);
	}
	
	private void XiTongOnClicked(){
		itemid = 3;
		for(int i=1;i<6;i++){
			if(i == 2){
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";	
			}else{
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
			}
		}
		QuanBuPrefabs.SetActive(false);
		WanJiaPrefabs.SetActive(true);
		XieXinPrefabs.SetActive(false);
		QuanBu_List.SetActive(false);
		XinJian_List.SetActive(true);
        // The system, battle report and player tabs share this pattern, each sending its own mail
        // type and storing the same type in XinJian.a.
        DParserLetter.getInstance().handler += cmdCallBack;
        CMDMail.cmdMailInit(1, 1, 20);
        XinJian.a = 1;
	}
	
	private void ZhanBaoOnClicked(){
		// itemid 3 makes showUI redraw the XinJian list once the reply arrives.
		itemid = 3;
		for(int i=1;i<6;i++){
			if(i == 3){
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";	
			}else{
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
			}
		}
		QuanBuPrefabs.SetActive(false);
		WanJiaPrefabs.SetActive(true);
		XieXinPrefabs.SetActive(false);
		QuanBu_List.SetActive(false);
		XinJian_List.SetActive(true);
        DParserLetter.getInstance().handler += cmdCallBack;
        CMDMail.cmdMailInit(3, 1, 20);
        XinJian.a = 3;
	}
	
	private void WanJiaOnClicked(){
		itemid = 3;
		for(int i=1;i<6;i++){
			if(i == 4){
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";	
			}else{
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
			}
		}
		QuanBuPrefabs.SetActive(false);
		WanJiaPrefabs.SetActive(true);
		XieXinPrefabs.SetActive(false);
		QuanBu_List.SetActive(false);
		XinJian_List.SetActive(true);
        DParserLetter.getInstance().handler += cmdCallBack;
        CMDMail.cmdMailInit(2, 1, 20);
        XinJian.a = 2;
	}

	
	private void XieXinOnClicked(){
		itemid = 4;
		for(int i=1;i<6;i++){
			if(i == 5){
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";	
			}else{
				GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
			}
		}
		// The write tab sends no request, so no reply or redraw follows.
		QuanBuPrefabs.SetActive(false);
		WanJiaPrefabs.SetActive(false);
		XieXinPrefabs.SetActive(true);
		QuanBu_List.SetActive(false);
		XinJian_List.SetActive(false);
	}
	
	private void showUI(int itemid)
	{
		// Case 4 and unknown values do nothing.
		switch (itemid)
		{
			case 0:
				if (null != QuanBuPrefabs)
				{
					QuanBu quanbu = QuanBuPrefabs.GetComponent<QuanBu>();
                    quanbu.clearListItems();
                    quanbu.setData();
				}
				break;
			case 3:
				if (null != WanJiaPrefabs)
				{
					XinJian xinjian = WanJiaPrefabs.GetComponent<XinJian>();
					xinjian.setData();
				}
				break;
			case 4:
				//写信的情况
				break;
			default:
				break;
		}
	}

}
