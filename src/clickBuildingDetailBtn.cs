/*
 * Routes a tap on a building's second-level menu button to the matching main-city screen. The
 * route depends on the selected building id in CSBuildingMenu.Id and on this button's object name.
 * Some entries are gated at player level 11, 12 or 15. Those show a tip instead when the level is
 * lower or player data is missing.
 */
using UnityEngine;
/**
 * 二级菜单按钮点击事件
 * */
public class ClickBuildingDetailBtn : MonoBehaviour
{
	public GameObject Button22;
	public GameObject erjiUI;
	private new string name;
	private bool b = true;

	void OnClick()
	{ 
		UnityEngine.Debug.Log("ID="+CSBuildingMenu.Id+"    //////////建筑二级菜单//////////   " + gameObject.name);

		// The shared controller is looked up on demand, before any branch below calls it.
		if(null == ClickMainBtn.mMainCityControl ){
			ClickMainBtn.findMainCityControlInstance();
		}
		

		// The object name is copied into the field because dealClick1 compares it against Button11
		// to Button44.
		name = gameObject.name;
		
		dealClick1( CSBuildingMenu.Id );
	}
	private void  dealClick1(int id){
		// The submenu is hidden before the switch, so id 9 or an unlisted id closes it without
		// opening anything.
		erjiUI.SetActive(false);
		switch (id)
		{
			// For the barracks, the button name picks the setGeneral page: Button11 opens 0,
			// Button22 opens 3, Button33 opens 4, and Button44 opens 6 from level 11.
			case 3://兵营
				if (name == "Button11")
				{
					UnityEngine.Debug.Log("----------------------训练-------------------");
					ClickMainBtn.mMainCityControl.setGeneral(1, 0);
				}
				else if (name == "Button22")
				{
					UnityEngine.Debug.Log("----------------------装备-------------------");
					ClickMainBtn.mMainCityControl.setGeneral(1, 3);
				}
				else if (name == "Button33")
				{
					ClickMainBtn.mMainCityControl.setGeneral(1, 4);
				}
				else if (name == "Button44")
				{
					//专属兵装需要等级11
					if (PlayerGameData.getInstance() != null && PlayerGameData.getInstance().getPlayerLevel() >= 11)
					{
						ClickMainBtn.mMainCityControl.setGeneral(1, 6);
					}
					else
					{
					   MainCityControl.showTips("等级达到11级自动开启");
					}
				}
				break;
			case 2://铸造处
				if (name == "Button11")
				{
					UnityEngine.Debug.Log("----------------------降服-------------------");
					ClickMainBtn.mMainCityControl.setGeneral(1, 1);
				}
				else if (name == "Button22")
				{
					UnityEngine.Debug.Log("----------------------征兵-------------------");
					//征兵需要等级15
					if (PlayerGameData.getInstance() != null && PlayerGameData.getInstance().getPlayerLevel() >= 15)
					{
						ClickMainBtn.mMainCityControl.setGeneral(1, 2);
					}
					else
					{
						MainCityControl.showTips("等级达到15级自动开启");
					}
				}
				break;
			case 5://科技塔
				UnityEngine.Debug.Log("----------------------科技-------------------");
				// The tip appears below level 12 or when player data is missing.
				if (PlayerGameData.getInstance() != null && PlayerGameData.getInstance().getPlayerLevel() >= 12)
				{
				}
				else
				{
					MainCityControl.showTips("等级达到12级自动开启[经脉]");
				}
				break;
			case 9://酒馆
				break;
			case 1://校尉府  
				UnityEngine.Debug.Log("----------------------主线任务-------------------");
				ClickMainBtn.mMainCityControl.setTask(1, 0);
				break;
			case 8://研究处
				UnityEngine.Debug.Log("----------------------装备强化-------------------");
				//打开强化界面
				ClickMainBtn.mMainCityControl.setGood(1, 2);
				break;
			case 4://商铺
				UnityEngine.Debug.Log("----------------------商铺-------------------");
				//打开商铺
				ClickMainBtn.mMainCityControl.setGood(1, 1);
				break;
			case 7://仓库
				UnityEngine.Debug.Log("----------------------粮草买卖-------------------");
				ClickMainBtn.mMainCityControl.setHomeOffcie(1, 5);
				break;
			case 10://征兵处
				UnityEngine.Debug.Log("----------------------征兵-------------------");
				//征兵需要等级15
				if (PlayerGameData.getInstance() != null && PlayerGameData.getInstance().getPlayerLevel() >= 15)
				{
					ClickMainBtn.mMainCityControl.setGeneral(1, 2);
				}
				else
				{
					MainCityControl.showTips("等级达到15级自动开启");
				}
				break;
			case 6://校场
				UnityEngine.Debug.Log("----------------------阵法-------------------");
				if (PlayerGameData.getInstance() != null && PlayerGameData.getInstance().getPlayerLevel() >= 12)
				{
				}
				else
				{
					MainCityControl.showTips("等级达到12级自动开启");
				}
				break;
		}
	}
}
