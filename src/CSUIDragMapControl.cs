/*
 * Runs the main-city map screen. On start it resets scene state, may attach the main-city guide,
 * and moves every building button onto z = 0. When city data is already loaded, it also refreshes
 * each button from PlayerCitys. updateBuilding turns each child UIImageButton's name into a
 * building id and sets the button's label and sprite tint to match. playUpdateBuildingAnimation
 * starts a timer that steps startPlayAnim through the upgrade frames at the button chosen by
 * CSBuildingMenu.buildingIndex. gc runs from OnDestroy and clears fonts, atlases and targets on
 * the children before unloading unused assets.
 */
using UnityEngine;
using System;

/***
* 主城场景
* */
public class CSUIDragMapControl : MonoBehaviour
{
	private const bool isTest = false;
	private const string animPre = "building_ok";
	private GameObject objPanel;
	public UIImageButton[] btns;
	public static bool isStartAnim = false;//开始播放动画.. 恭喜升级了
	private Transform objTransform;
	public static bool isLoaded = false; 
	
	public float lcdw;
	public float lcdh;
	public float mapw;
	public float maph;
	public float edgeLeft;
	public float edgeRight;
	public float edgeTop;
	public float edgeBottom;
	
	
	/**
	 * 升级动画
	 */ 
	private UISprite animsprite; 
	private GameObject frameAnimSprite;//动画panel
	private int animFrameIndex = 1;//动画帧下标
	
	public static bool isNowUpdateBuilding = true;//主城的时候 ，用来排除决定是否能够拖动
	void Start()
	{
		Debug.Log("CSUIDragMapControl-Start");
		ExitGame.getInstance().exitFlag = 0;//从世界场景退出..
		GameSetting.state = 1;	
		GameSound.setAudioPlay( GameSetting.state );
		Resources.UnloadUnusedAssets();
		objPanel = GameObject.Find("Panel_Map");
		
		//进入主城 判断如果在引导主城 则加入引导
		PlayerGameData p = PlayerGameData.getInstance();
		// The guide component goes on the parent object, and only while the guide step is below 3.
		// Each link of the player data chain is null-checked first.
		if(p!=null && p.m!=null && p.m.player!=null && PlayerGameData.getInstance().getGuideStep()<3 ){
			Debug.Log(" 开始主城引导 ");
			this.gameObject.transform.parent.gameObject.AddComponent<CtrlGuideMainCity>();
		}
		
		
		if (btns == null)
		{
			btns = this.GetComponentsInChildren<UIImageButton>();
		}
		Debug.Log(" 主城有多少个"+btns.Length);
		for (int i = 0; i < btns.Length; i++)
		{
			UIImageButton btn = btns[i];  
			if (btn != null)
			{
				// x and y are kept and z is forced to 0, so all buttons share one depth plane.
				// Null slots in a serialized array are skipped.
				btn.transform.position = new Vector3(btn.transform.position.x, btn.transform.position.y, 0);
			}
		}
		//如果玩家建筑数据从存储中取出来了 ， 就显示建筑当前状况..  用于断线重连
		PlayerCitys pcity = PlayerCitys.getInstance();
		// The refresh runs only when the main-city DTO is already present, as after a reconnect.
		if( pcity!=null && pcity.m!=null && pcity.m.maincitydto!= null ){
			updateBuilding();		
		}
	}

	/// <summary>
	/// Removes itself from the DParserBuilding handler on its first call, so it runs once per
	/// subscription. It sets isLoaded whatever t and r hold.
	/// </summary>
	void maincityCallBack(int t ,int r ,object obj){
		Debug.Log("   CSUIDragMapControl 主城 已回调 "+t);
		DParserBuilding.getInstance().handler -= maincityCallBack;
		//不管回调成功与否 主城总是开启着  舍弃回掉值判定
 
		isLoaded = true;
	}
	
	//更新建筑内容
	public void updateBuilding()
	{
		MainCityControl.updatePlayBaseInfo();
		
		if (btns == null)
		{
			btns = this.GetComponentsInChildren<UIImageButton>();
		}
		if (btns != null && btns.Length > 0)
		{
			for (int i = 0; i < btns.Length; i++)
			{
				UIImageButton btn = btns[i]; 
				if( null == btn){
					continue;
				}
				// A button name is one leading character followed by the building id, so a button
				// named b7 maps to id 7. A name whose tail is not an integer makes int.Parse
				// throw.
				int id = int.Parse(btn.name.Substring(1));
				Building building = PlayerCitys.getInstance().getBulidingByID(id);
				UILabel label = btn.GetComponentInChildren<UILabel>();
				if (building != null)
				{
					if (building != null)
						label.text = building.getBuildingInfo();
					
					btn.transform.position = new Vector3(btn.transform.position.x, btn.transform.position.y, 0);
				}
				else
				{
					btn.transform.position = new Vector3(btn.transform.position.x, btn.transform.position.y, 0);
					label.text = string.Empty;
				}
				
				UISprite[] sprites = btn.GetComponentsInChildren<UISprite>();
				foreach (var sprite in sprites)
				{
					// Sprites with names longer than five characters are tinted white at full
					// alpha when the building exists and gray when it does not; gray leaves alpha
					// as it was. Sprites with shorter names are hidden with alpha 0.
					if (sprite.name.Length > 5)
					{
						if (building != null)
						{
							sprite.alpha = 1f;
							sprite.color = Color.white;
						}
						else
						{
							sprite.color = Color.gray;
						}
					}
					else
					{
						sprite.alpha = 0;
					}
				}
				sprites = null;
				building = null;
				
			}
		} 
	}
	
	//拖拽地图
	void updateDragMovement()
	{
	}
	
	//播放建筑升级动画
	public void playUpdateBuildingAnimation()
	{
		Debug.Log("  update  run when isStartAnim == true     isSoundEffectOpen:"+GameSetting.isSoundEffectOpen);
		// Cancelling every pending Invoke on this component first stops a second run from
		// overlapping the first. Frames then advance every 0.25 s, starting immediately.
		isStartAnim = false;
		animFrameIndex = 1;
		this.CancelInvoke();//timedtask
		this.InvokeRepeating("startPlayAnim", 0.0f, 0.25f);
		if (GameSetting.isSoundEffectOpen )
		{
			if (null == frameAnimSprite)
			{
				frameAnimSprite = GameObject.FindGameObjectWithTag("buildingUpdateSprite");
			}
			if (null != frameAnimSprite)
			{
				AudioPlayer.getInstance().play(frameAnimSprite, "zzpk_raw/s_update"); //播放声音..
			}
		}
	}
	//播放动画
	void startPlayAnim()
	{
		Debug.Log("\t\t\tstartPlayAnim   "+animFrameIndex+"      buildingIndex:"+CSBuildingMenu.buildingIndex);;
		if (null == frameAnimSprite || null == animsprite)
		{
			frameAnimSprite = GameObject.FindGameObjectWithTag("buildingUpdateSprite");
			animsprite = frameAnimSprite.GetComponent<UISprite>();
		}
		if (null != animsprite)
		{
			UIImageButton currentBtn = btns[CSBuildingMenu.buildingIndex-1] ;
			// An x of 1200 or more means the sprite is parked off-screen, since each run ends by
			// parking it at 1500. So it is moved onto the selected button, btns[buildingIndex -
			// 1], only at the start of a run.
			if (frameAnimSprite.transform.localPosition.x >= 1200f && null != currentBtn)//防止由于tag不唯一 ， 导致多个 building_ok   的动画 显示在前台..
			{
				frameAnimSprite.transform.localPosition = currentBtn.gameObject.transform.localPosition;//显示  局部坐标
			}
			currentBtn = null;
			
			// Frames 1 to 6 only set the sprite name. Frame 7 sets building_ok7 and ends the run,
			// so with ticks at 0, 0.25 … 1.5 s the last frame shows at 1.5 s. The trailing
			// increment leaves the index at 2, and playUpdateBuildingAnimation sets it back to 1
			// before the next run.
			if (animFrameIndex < 7)
			{
				animsprite.spriteName = animPre + animFrameIndex;
				
			}
			else
			{
				animsprite.spriteName = animPre + animFrameIndex;
				animFrameIndex = 1;//重置
				
				this.CancelInvoke("startPlayAnim");
				CSBuildingMenu.buildingIndex = 0;//重置
				CSBuildingMenu.buildingClickedId = 0;//重置
				
				frameAnimSprite.transform.localPosition = new Vector3( 1500f , 0f, 0f);
				
				
				AudioSource audio = frameAnimSprite.GetComponent<AudioSource>();
				if (null != audio)
				{
					audio.clip = null;
				}
				Resources.UnloadUnusedAssets();
				
			}
			animFrameIndex++;
		}
		else
		{
			Debug.LogWarning(" startPlayAnim     animsprite = null ");
		}
	}
	
	/**
	 * 升级成功显示提示信息
	 * 
	 * 特殊等级处理
	 */
	private void setUpdateBuildingOkTipInfo(int level)
	{
		string tip = string.Empty;
		// Only levels 3, 5, 9, 11 and 15 have a message. Any other level leaves tip empty, and no
		// dialog is shown.
		switch (level)
		{
			case 3:
				tip = "恭喜陛下,你的天赋-王的宝座已经升级到3级!\n城外场景已经开放，可以通过右边“城外”按钮切换到城外场景。";
				break;
			case 5:
				tip = "恭喜陛下,你的天赋-王的宝座已经升级到5级! \n世界场景已经开放，可以通过右边“世界”按钮切换到世界场景。";
				break;
			case 9:
				tip = "恭喜陛下,你的天赋-王的宝座已经升级到9级!\n您必须迁移到迦太基才能继续提升城堡等级。";
				break;
			case 11:
				tip = "恭喜陛下,你的天赋-王的宝座已经升级到11级! \n您拥有科技塔了，可以进行一些军事科技，进一步增强军事实力。";
				break;
			case 15:
				tip = "恭喜陛下,你的天赋-王的宝座已经升级到15级! \n从现在开始你战斗损失的生命需要通过军营补充，请储备足够的生命";
				break;
		}
		
		//显示升级内容说明
		if (tip !=null && tip.Length > 0)
		{
			MainCityControl.setGuideDialog(tip, null);
		}
	}
	
	
	/**
	 * 拖动  鼠标滑过效果处理
	 */
	private void dragFinishedCallBack()
	{
	}
	
	void OnDestroy()
	{
		gc();
		Debug.LogWarning("主城地图--OnDestroy");
	}
	
	public void gc()
	{
		Debug.LogWarning("主城地图--OnDestroy--gc");
		// If btns was never filled, the children are scanned so their targets can still be
		// cleared.
		if (btns == null)
		{
			btns = this.GetComponentsInChildren<UIImageButton>();
		}
		if (btns != null && btns.Length > 0)
		{
			foreach (var button in btns)
			{
				if (null != button)
				{
					button.target = null;
				}
			}
		}
		btns = null;
		
		UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>();
		foreach (var label in labels)
		{
			if (null != label)
			{
				label.text = null;
				label.font = null;
			}
		}
		labels = null;
		
		//图片 
		UISprite[] sprites = this.gameObject.GetComponentsInChildren<UISprite>();
		foreach (var sprite in sprites)
		{
			if (null != sprite)
			{
				sprite.atlas = null;
				sprite.spriteName = null;
				//location icon
				if (((GameObject)sprite.transform.parent.gameObject).name.StartsWith("b"))
				{
					Destroy((GameObject)sprite.transform.parent.gameObject);//location icon
				}
				
				if ( ((GameObject)sprite.gameObject).name == "map" )//大地块
				{
					Destroy(sprite);
				}
			}
		}
		sprites = null;
		
		this.gameObject.GetComponent<CSBuildingMenu>().gc();
		
		Resources.UnloadUnusedAssets();
	}
}
