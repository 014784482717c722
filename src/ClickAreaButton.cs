/*
 * Routes clicks on the detail panel's buttons, chosen by object name btn1 to btn9, to CSAreaDetail
 * or MainCityControl, and ignores all of them while no city is selected. Both targets are looked
 * up once on the object tagged areamaptag and cached in static fields. Refusals are not shown
 * here: they are posted as CSAreaDetail.rflag 1 with a reason, which CSAreaDetail.Update displays
 * on a later frame.
 */
using UnityEngine;
using System.IO.Compression;

/// <summary>
/// 
/// 地区地图 2级UI中的按钮点击事件
/// 
/// 
/// </summary>
public class ClickAreaButton : MonoBehaviour {

	
	private static int rflag = -1 ;
	private static string reason = string.Empty ;
	private static CSAreaDetail mCSAreaDetail;
	private static MainCityControl mMainCity;
	public static string playerNameMailTo = string.Empty;
	void OnClick () {
		Debug.Log("---------" + gameObject.name + "    clickedIndex:" + ClickArea.clickedIndex );
		if (ClickArea.clickedIndex <= 0) {
			return;
		}
		dealClick();
	}
	private void dealClick () {
		switch (gameObject.name)
        {
            case "btn1": click1MianZhan(); break;
            case "btn2": click2EnterArea(); break;
            case "btn3": break;
            case "btn4": click4ModifySing(); break;
            case "btn5": click5ShuCheng() ; break;
            case "btn6": click6WriteMail(); break;
            case "btn7": click7ShangDui() ; break;
            case "btn8": click8ZhenFu(); break;
            case "btn9": click9GongJi() ; break;
		}
	}
	
	private void findCSAreaDetail() {
		// Unity's overloaded null check also treats a destroyed component as null, so a cached
		// reference left from an earlier scene is looked up again.
		if (null == mCSAreaDetail) {
			GameObject  panelAreaDetail = GameObject.FindGameObjectWithTag("areamaptag");
			 mCSAreaDetail = panelAreaDetail.GetComponent<CSAreaDetail>();
		}
	}
	private void findMainCity() {
		if (null == mMainCity) {
			GameObject  panelAreaDetail = GameObject.FindGameObjectWithTag("areamaptag");
			 mMainCity = panelAreaDetail.GetComponent<MainCityControl>();
		}
	}
	//功击
	private void click9GongJi() {
		//伺机操作:1是城池增其他玩家的 2是我拥有的 3是任命的  4是被任命的
		AreaOperation ao = AreaOperation.getInstance();
        // AreaOperation's gongji value decides: 1 opens the attack panel, while anything else
        // posts a refusal.
        if (ao != null && ao.m.operation.gongji == 1) {
        	
        	findCSAreaDetail() ;
        	mCSAreaDetail.areaGongJiUI () ;
        } else {
            CSAreaDetail.rflag = 1;
            CSAreaDetail.reason = "不能攻击!";
        }
	}
    
	//征服
	private void click8ZhenFu() {
		AreaOperation ao = AreaOperation.getInstance();
        if (ao != null && ao.m.operation.zhengfu == 1) {
        	// Needs a selected city with a positive player id; otherwise nothing happens and no
        	// message is posted.
        	if (ClickArea.clickedIndex > 0) {
				
				City city = AreaKuanInfo.getInstance().getCityByIndex(ClickArea.clickedIndex);
				if (city != null && city.playerid > 0)  {
					 findCSAreaDetail() ;
                	 mCSAreaDetail.areaZhenFu(city.playerid);
				}
        	}
        } else {
            CSAreaDetail.rflag = 1;
            CSAreaDetail.reason = "不能征服!";
        }
	}
	//商队
	private void click7ShangDui() {
		AreaOperation ao = AreaOperation.getInstance();
        // Unlike attack and conquest, an unavailable caravan posts no refusal.
        if (ao != null && ao.m.operation.shangdui == 1) {
        	if (ClickArea.clickedIndex > 0) {
				
				City city = AreaKuanInfo.getInstance().getCityByIndex(ClickArea.clickedIndex);
				if (city != null && city.playerid > 0)  {
					findCSAreaDetail() ;
					mCSAreaDetail.areaShangDui(city.playerid);
				}
        	}
		}
	}
	//写信
	private void click6WriteMail() {
		
		//有仇人，盟友，主公，参拜，陌生人等关系以下按钮才会点亮
		if (ClickArea.clickedIndex > 0) {
			
			findMainCity() ;
			
			City city = AreaKuanInfo.getInstance().getCityByIndex(ClickArea.clickedIndex);
			if ( null != mMainCity && city != null && city.playername != null) {
                // The recipient name is stored in the public static playerNameMailTo before
                // setMail is called.
                playerNameMailTo = city.playername;
				//打开写邮件界面
				mMainCity.setMail (1,4);
			}
		}
	}
	//属城
	private void click5ShuCheng() {
		//属臣
        findMainCity();
        if (null != mMainCity)
        {
            mMainCity.setHomeOffcie(1, 2);
        }
	}
	//修改签名
	private void click4ModifySing() {
		//可以修改的情况 ：
		//premiseShenJi是伺机操作:1是城池增其他玩家的 2是我拥有的 3是任命的  4是被任命的
		//operation.qiehaoerror 旗号是否被占用  1占用 0 没占用
		
        //显示修改旗号或签名的操作界面
        findCSAreaDetail();
        mCSAreaDetail.areaModifySign();
	}
	//进入
	private void click2EnterArea() {
		
		//有仇人，盟友，主公，参拜，陌生人等关系以下按钮才会点亮
		//时机操作:1是城池增其他玩家的 2是我拥有的 3是任命的  4是被任命的
		
		findCSAreaDetail () ;
		mCSAreaDetail.areaEnter () ;
		
	}
	
    /// <summary>
    /// 点击免战按钮
    /// </summary>
	private void click1MianZhan() {
		AreaOperation ao = AreaOperation.getInstance();
        if (ao != null && ao.m.operation.mianzhan == 1) {}
		//mianzhan可用字段，是能否有免战功能
		findCSAreaDetail () ;
		// Sends the mianzhan init request; its reply text comes back as a confirmation tip, and
		// confirming it sends the actual request.
		mCSAreaDetail.areaMianZhanInit () ;
			
	}
	
}
