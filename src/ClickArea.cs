/*
 * Handles a click on one city icon of the area map. The icon grows by a fifth for 0.2 seconds,
 * then asks the server for that city's details using the area and scope ids from AreaKuanInfo. The
 * reply is written into static fields shared by every icon, and the Update of whichever icon runs
 * first consumes them. On success it hides the progress bar and opens CSAreaDetail for
 * clickedIndex; on failure it clears the selection and shows the error.
 */
using System;
using UnityEngine;
using System.IO.Compression;

/// <summary>
/// 
/// 地区地图
/// 
/// 地区中的一个城
/// 
/// </summary>
public class ClickArea : MonoBehaviour {

    //对应的 数据
	public int index;
	
	/// <summary>
	/// Set by the callback on success; static because the reply may be handled by any icon's
	/// Update.
	/// </summary>
	private static bool isLoaded = false;
	
	private Vector3 orginLocalScale;
	
	private static string PANEL_NAME = "Panel_AreaMap";
	
	
	void Start() {
	}
	
	/// <summary>
	/// Index of the selected city, or -1 when none; CSAreaDetail and ClickAreaButton read it, and
	/// CSAreaDetail also resets it.
	/// </summary>
	public static int clickedIndex = -1;
	/// <summary>
	/// int.MaxValue marks no pending error.
	/// </summary>
	private static int rflag = int.MaxValue ;
	private static string reason = string.Empty;
	
	void Update () {
		if (isLoaded) {
			isLoaded = false;
			GameObject  panelAreaDetail = GameObject.Find(PANEL_NAME);
            AreaControl c = panelAreaDetail.GetComponent<AreaControl>() ;
            c.panelProgressbar .SetActive(false);
			
			int id = int.Parse(gameObject.transform.parent.gameObject.name.Substring(4));
			City city = AreaKuanInfo.getInstance().getCityByIndex(clickedIndex);
			Debug.Log ( clickedIndex + "      " + city.tolog() );
			CSAreaDetail ca = panelAreaDetail.GetComponent<CSAreaDetail>();
			ca.setVisble(clickedIndex) ;
		} else {
			if (rflag == 1) {
				clickedIndex = -1;
				GameObject  panelAreaDetail = GameObject.Find(PANEL_NAME);
	            AreaControl ac = panelAreaDetail.GetComponent<AreaControl>() ;
	            ac.panelProgressbar .SetActive(false);
				// Reasons of two characters or fewer only hide the progress bar, without showing a
				// tip.
				if (reason != null && reason.Length > 2) {
		            
		            UICommonTip c = ac.panelCommonTip.GetComponent<UICommonTip>() ;
		            c.setTipUIVisble(string.Empty, "error : " + reason, null);
				}
				rflag = int.MaxValue ;
				reason = string.Empty;
			}
		}
	}
	
	private void OnClick () {
        Debug.Log("  地区:" + gameObject.name + "  index:" + index);
        clickedIndex = index;
        //切到按下的界面
        orginLocalScale  = gameObject.transform.localScale;
		// The scale is saved before enlarging so ClickRelease can restore it after 0.2 seconds.
		gameObject.transform.localScale = new Vector3(orginLocalScale.x * 1.2f, orginLocalScale.y * 1.2f, 1);
        //0.2秒之后 再弹出
        Invoke("ClickRelease", 0.2f);
    }
    private void ClickRelease()
    {
        //放开
        gameObject.transform.localScale = orginLocalScale; 
        doButtonClick();
    }
	private void doButtonClick () {
        GameObject panelAreaDetail = GameObject.Find(PANEL_NAME);
        AreaControl areaControl = panelAreaDetail.GetComponent<AreaControl>();
        if (gameObject.name == "close")
        {
			//点击的是 打开的二级地区地图界面
            CSAreaDetail csAreaDlg = panelAreaDetail.GetComponent<CSAreaDetail>();
            csAreaDlg.setGone();
        }
        else if (index >= 1 && index <= 16)
        {
			// Only indexes 1 to 16 request data, matching the sixteen item slots of AreaControl.
			areaControl.panelProgressbar .SetActive(true);
			try {
				City city = AreaKuanInfo.getInstance().getCityByIndex(index);
				
				int areaid = AreaKuanInfo.getInstance().m.area.areaid;
				int suishu = AreaKuanInfo.getInstance().m.area.scopeid;
				
				DParserWorld.areaOrFarmFlag = -2 ; //当为-2的时候  4楼DParserWorld  不处理
	        	DParserWorld.getInstance().handler += new DParserWorld.DParserHandler(clickAreaCallBack);
	        	CMDWorld.cmdGetAreaDetail(areaid, suishu, index);
			} catch (Exception e) {
				// A failure while reading the area data or sending the request hides the progress
				// bar, shows the message and clears the selection.
				Debug.LogWarning("点击地区ICON时ERROR：" + e.StackTrace);
				areaControl.panelProgressbar .SetActive(false);
				
				UICommonTip c = areaControl.panelCommonTip.GetComponent<UICommonTip>() ;
		        c.setTipUIVisble (string.Empty , "ERROR:" + e.Message  ,null);
		        
				clickedIndex = -1;
			}
        }
    }
	
    /// <summary>
    /// 点击的时候 需要从服务器拿 服务器拿初始化界面
    /// </summary>
    /// <param name="h">主命令</param>
    /// <param name="r">操作结果</param>
    /// <param name="obj">说明</param>
    private void clickAreaCallBack(int h, int r, object obj) {
		Debug.Log (" clickAreaCallBack " + r);
        DParserWorld.getInstance().handler -= new DParserWorld.DParserHandler(clickAreaCallBack); 
        	// Result 0 is success; any other code is stored with its text for Update.
        	if (r == 0) {
        		isLoaded = true;
        		reason = string.Empty ;
				rflag = int.MaxValue;
        	} else {
        		isLoaded = false;
        		rflag = r ;
				reason = (string) obj ;
        	}
    }
}
