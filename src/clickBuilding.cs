/*
 * Handles taps on main-city buildings and on the close and upgrade buttons of the building menu. A
 * building tap fires a ray through ClickYiDong, shows the Ej effect for one second and sets m to
 * 1. Update then opens the menu once ClickYiDong reports K or a finished hero move. Upgrade
 * requests go out through CMDMainCity, with static DParserBuilding callbacks that write the
 * outcome to the static rfalg. Update reads rfalg and resets it to -1.
 */
using System;
using UnityEngine;
/**
*判断主场内点击哪个建筑的类
*如果是点击的是关闭和升级的按钮，则不执行以下点击建筑的功能
 *  
点击建筑有两步：判断鼠标点击的建筑：OnClick()方法
		                  弹出对话框：Update()方法
 */
public class ClickBuilding : MonoBehaviour
{
	private const int F_UPDATE_OK = 12100;
	private const int F_UPDATE_BUILDING_INFO_OK = 12200;
	public int buildIndex;
	public GameObject Ej;//点击建筑之后显示的特效
	public static CSBuildingMenu menu;
	private ClickYiDong yidong;
	
	int m;//点击建筑物时可判断其它按钮可否有效
	
	void Start()
	{
		yidong = GameObject.Find("map").GetComponent<ClickYiDong>();
		if (null == menu)
		{
			UnityEngine.Debug.LogWarning("  menu is  NULL in script ClickBuilding");
			menu = GameObject.Find("Panel_Map").GetComponent<CSBuildingMenu>();
		}
        
		
	}
	
	private static int rfalg = -1;//
	private static string reason = string.Empty;
	
	//每次更新
	void Update()
	{
		// && binds before ||, so either flag opens the menu only while m is 1. The name tail is
		// the building number, and all three flags are cleared so the menu opens only once.
		if (ClickYiDong.K && m == 1 || ClickYiDong.isHeroMoveFinished && m == 1)// 
		{
			string Max = transform.name.Substring(1);
			int num = int.Parse(Max);
			menu.setVisble1(num);//显示csbuildingmenu
			
			ClickYiDong.isHeroMoveFinished = false;
			m = 0;
			ClickYiDong.K = false;
		}
		
		/**
		 * 回调后 该
		 */
		if (rfalg == 0)
		{
			rfalg = -1;
			MainCityControl.updatePlayBaseInfo();
		}
		// Both success codes refresh the buttons through the CSUIDragMapControl on the menu's
		// object. A code of 1 instead shows the stored reason text.
		if (rfalg == F_UPDATE_OK)
		{
			rfalg = -1;
			if (null != menu)
			{
				CSUIDragMapControl mcontrol = ((GameObject)menu.gameObject).GetComponent<CSUIDragMapControl>();
				if (null != mcontrol)
				{
					mcontrol.updateBuilding();
				}
			}
		}
		if ( rfalg == F_UPDATE_BUILDING_INFO_OK)
		{
			rfalg = -1;
			if (null != menu)
			{
				CSUIDragMapControl mcontrol = ((GameObject)menu.gameObject).GetComponent<CSUIDragMapControl>();
				if (null != mcontrol)
				{
					mcontrol.updateBuilding();
				}
			}
		}
		if (rfalg == 1)
		{
			rfalg = -1;
			if (null != reason && reason.Length > 0)
			{
				MainCityControl.showTips(reason + " ");
			}
		}
	}
	
	void OnClick()
	{ 
		// The close and update buttons skip the ray and the effect and are handled only in
		// ClickRelease.
		if (!gameObject.name.Equals("close") && !gameObject.name.Equals("btnUpdate"))
		{
			yidong.MouseRay();//光  
			Ej.SetActive(true);
			Invoke("XiaoShi", 1.0f);//特效延时  //如果不加延时 点击其他建筑进行升级 则新的倒计时显示不正确
			
			
		}
		ClickRelease();
	}
	private void XiaoShi()
	{
		Ej.SetActive(false);//特效消失
	}
	//测试回调是否正常
	private void test(int t, int r, object obj)
	{
		GameObject l = GameObject.Find("debuglabel");
		UILabel u = l.GetComponent<UILabel>();
		u.text = "test 12200 CALLBACK";
	}
				
	void ClickRelease()
	{   //鼠标移开时，场景可继续拖动
		if (!gameObject.name.Equals("close") && !gameObject.name.Equals("btnUpdate"))
		{
			m = 1;
		}
		else
		{
			m = 0;
			gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			
			if (gameObject.name == "close")//返回按钮
			{
				ClickYiDong.K = false;
				menu.setGone();
			}
			else if (gameObject.name == "btnUpdate")//升级
			{
				UnityEngine.Debug.Log("主城升级btnUpdate --- CMD");
				updateBuilding(CSBuildingMenu.buildingIndex);
				menu.setGone();

			}
			
		}
		
	}
	
	public static void updateBuilding(int buildid)
	{
		DParserBuilding.getInstance().handler += updateBuildingCallBack;
		CMDMainCity.cmdUpdateBuild(buildid);
	}
	/// <summary>
	/// Each callback removes itself from the handler before acting. A result of 0 sends the 12200
	/// request, whose callback sets F_UPDATE_BUILDING_INFO_OK. Any other result stores obj as the
	/// reason text.
	/// </summary>
	static void updateBuildingCallBack(int type,int result ,object obj)
	{
		UnityEngine.Debug.Log("     updateBuildingCallBack        buildid:" + CSBuildingMenu.buildingClickedId);
		DParserBuilding.getInstance().handler -= updateBuildingCallBack;
		if (result == 0)
		{
			//成功后再发送12200
			rfalg = F_UPDATE_OK;
			DParserBuilding.getInstance().handler += update12200CallBack;
			CMDMainCity.cmdUpdate12200();
		}
		else
		{
			rfalg = 1;
			reason = (string)obj;
			
		}
	}
	static void update12200CallBack(int type ,int result ,object obj){
		UnityEngine.Debug.Log("     update12200CallBack        buildid:" + CSBuildingMenu.buildingClickedId);
		DParserBuilding.getInstance().handler -= update12200CallBack;
		
		rfalg = F_UPDATE_BUILDING_INFO_OK;
		// A result of 1 replaces the success code just set, so Update shows the reason instead of
		// refreshing.
		if (result == 1)
		{
			rfalg = 1;
			reason = (string)obj;
		}
	}
}
