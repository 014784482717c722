/*
 * Builds and styles the world map. Start sets the world game state and sound, and parses the
 * "worldposJson" text into the WorldPoisionConfig singleton. Only after that does it call
 * updateCitys, which creates one city button per area in WorldMapInfo, placed at the configured
 * coordinates under objContainer. Button sprites come from the area type, and the animated arrow
 * moves to the player's own area. initCitys and updateCitys(int) restyle the buttons held in
 * imgBtns and do nothing while that array is null. On destruction gc destroys the city buttons,
 * drops atlas, font and text references on sprites and labels, and unloads unused assets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class WorldCityControl : MonoBehaviour {
	const string PATH_ITEM="world/worldCityitem";
	static bool isUpdateCity;
	public UIDraggableCamera mDraggableCamera;
	public GameObject objContainer;
	UISprite spriteArrow=null;  //起源位置 标记
	UIImageButton[] imgBtns;   //所有城池
	bool isUpdateArrowPosition=true;
	/// <summary>
	/// Sprite name prefix: an area of type 2, or a config entry with imageid 2, uses sprite
	/// "area2".
	/// </summary>
	string PRE = "area";
	string nationConst="worldnation";
	string nationNameConst="nation";
	/// <summary>
	/// parserConfigTxt must run before updateCitys, because updateCitys looks up every position in
	/// WorldPoisionConfig.
	/// </summary>
	void Start () {
		GameSetting.state=CSStateConst.STATE_WORLD;
		GameSound.setAudioPlay (GameSetting.state);
		Resources.UnloadUnusedAssets ();
		Debug.Log ("WorldCityControl-Start \t\tstate:" +GameSetting.state);
		MainCityControl.updatePlayBaseInfo ();


		findArrowSprite ();
		parserConfigTxt ();
		updateCitys ();
	}
	/// <summary>
	/// GameObject.Find returns null when no "arrowpos" object exists, and calling GetComponent on
	/// that null throws NullReferenceException.
	/// </summary>
	void findArrowSprite () {
		if (null == spriteArrow) {
			spriteArrow = GameObject.Find ("arrowpos").GetComponent <UISprite> ();
		}
	}
	void parserConfigTxt () {
		//世界位置列表
		StringBuilder stb = CaltenoFile.readTextASStringBuilder ("worldposJson");
		Debug.Log (stb.ToString ());
		
		// setInstance also shifts every configured position by -800 on x and -480 on y, so a city
		// at (900, 500) in the file is placed at (100, 20).
		WorldPoisionConfig cfg = CaltenoJson.ToObject<WorldPoisionConfig>(stb.ToString ());
		WorldPoisionConfig.setInstance (cfg);
		Debug.Log (WorldPoisionConfig.getInstance ().tolog ());
		
		stb.Remove (0, stb.Length);
		stb = null;
	}
	/// <summary>
	/// Installs a made-up WorldMapInfo with areas 1 to 29, all with nation 1, and area 2 marked as
	/// the player's own.
	/// </summary>
	void test () {
		WorldMapInfo info = new WorldMapInfo ();
		info.m = new WorldMapInfoM ();
		info.m.area = new List<SingleWorldArea> ();
		for (int i= 1; i<30; i++) {
			SingleWorldArea are = new SingleWorldArea ();
			are.areaid = i;
			are.nation = 1;
			are.areaname = are.areaname;
			if (i == 2) {
				are.isselfarea = 1;
			} else {
				are.isselfarea = 0;
			}
			info.m.area.Add (are);
		}
		
		WorldMapInfo.setInstance (info);
	}
	void initCitys () {
		//所有城池初始化
		if (null != imgBtns) {
			foreach (UIImageButton ibtn in imgBtns) {
				// Button names carry the area id after one leading character: "b12" gives 12. A
				// name without a number after the first character makes int.Parse throw
				// FormatException.
				string areaidStr = ibtn.gameObject.name.Substring (1);
				int areaid = int.Parse (areaidStr);
				SPPosition sp = WorldPoisionConfig.getInstance ().getByID (areaid);
				UILabel lb = ibtn.gameObject.GetComponentInChildren <UILabel> ();
				if (null != sp) {
					ibtn.normalSprite = PRE + sp.imageid;
					ibtn.hoverSprite = PRE + sp.imageid;
					ibtn.pressedSprite = PRE + sp.imageid;
					ibtn.disabledSprite = PRE + sp.imageid;
					ibtn.transform.localPosition = new Vector3 (sp.x, sp.y, 0f);
					lb.text = sp.name;
					lb.color = new Color (150f / 255, 29f / 255, 158f / 255);
					
				}
			}
		}
	}
	/**
	 * 
	 *  is cached Container 
	 * 
	 * **/
	public void updateCitys () {

		if (WorldMapInfo.getInstance () != null && WorldMapInfo.getInstance ().m != null && null != WorldMapInfo.getInstance ().m.area) {
			List<SingleWorldArea> areas = WorldMapInfo.getInstance ().m.area;
			int nums = areas.Count;
			// The prefab is loaded once, and every area gets its own Instantiate copy of it.
			GameObject cityItemPertypeObj = Resources.Load (PATH_ITEM) as GameObject;
			for (int i=0; i<nums; i++) {
				SingleWorldArea area = areas[i];	
				if (null != area) {
					// Every area id must have an entry in the position config; if getByID returns
					// null, reading sp.x below throws NullReferenceException.
					SPPosition sp = WorldPoisionConfig.getInstance ().getByID (area.areaid);
					GameObject gob = Instantiate(cityItemPertypeObj) as GameObject;
					gob.SetActive (true);
					gob.transform.parent = objContainer.transform;
					gob.transform.localPosition = new Vector3 (sp.x, sp.y, 0f);
					// Assigning transform.parent keeps the world transform, so the local scale is
					// reset to 1 to stay independent of the container's scale.
					gob.transform.localScale = new Vector3 (1f, 1f, 1f);
					// The "b" prefix plus area id is the naming that initCitys and
					// updateCitys(int) parse back with Substring(1).
					gob.name = "b" + area.areaid;
					updateCityItemContent (gob, area);
					gob.GetComponent<UIDragCamera> ().draggableCamera = mDraggableCamera;
					gob = null;
				}
			}

			cityItemPertypeObj = null;
		} else {
			Debug.LogWarning ("世界场景 无数据 无法加载");

		}
	}
	/// <summary>
	/// Only the child sprite named "Background" is changed. All four button states get the same
	/// sprite name, so hovering or pressing does not swap the image.
	/// </summary>
	private void updateCityItemContent (GameObject itemobj, SingleWorldArea area) {
		UILabel lbl = itemobj.gameObject.GetComponentInChildren <UILabel> ();
		UISprite[] sprs = itemobj.gameObject.GetComponentsInChildren <UISprite> ();
		if (null != area) {
			lbl.text = area.areaname;
			foreach (UISprite spr in sprs) {
				if (null != spr && spr.name == "Background") {
					spr.spriteName = PRE + area.areatype;
					UIImageButton ibtn = itemobj.GetComponent<UIImageButton>();
					ibtn.normalSprite=spr.spriteName;
					ibtn.hoverSprite=spr.spriteName;
					ibtn.pressedSprite=spr.spriteName;
					ibtn.disabledSprite=spr.spriteName;
					ibtn = null;
				}
			}
			
			if (area.isselfarea ==1){
				updateArrowPosition (itemobj.gameObject.transform);
			}
		}
		
	}

	/// <summary>
	/// For areas found in WorldMapInfo this shows the name, the nation badge and a nation colour.
	/// Buttons with no matching area get a hidden label, hidden extra sprites and a grey
	/// Background.
	/// </summary>
	public void updateCitys (int taotaile) {
		if (null != imgBtns && WorldMapInfo.getInstance () != null) {
			foreach (UIImageButton ibtn in imgBtns) {
				string areaidStr = ibtn.gameObject.name.Substring (1);
				int areaid = int.Parse (areaidStr);
				SingleWorldArea area = WorldMapInfo.getAreaByID(areaid);
				UILabel lb = ibtn.gameObject.GetComponentInChildren <UILabel> ();
				UISprite[] sprs = ibtn.gameObject.GetComponentsInChildren <UISprite> ();
				if (null != area) {
					lb.text = area.areaname;
					foreach (UISprite spr in sprs) {
						if (null != spr && spr.name !="Background" ) {
							spr.color = new Color (spr.color.r, spr.color.g, spr.color.b, 1f);
							// Badge sprites are recognised by the "worldnation" name prefix and
							// use sprite "nation" plus the nation number, such as "nation2".
							// Nation 0 hides the badge by setting alpha to 0.
							if (null != spr && spr.gameObject.name.StartsWith (nationConst)) {
								spr.spriteName = nationNameConst + area.nation;
								if (area.nation == 0) {
									spr.color = new Color (spr.color.r, spr.color.g, spr.color.b, 0f);
								}
							}
						} else {
							spr.color = new Color (1f, 1f, 1f, 1f);
						}
					}
					
					
					// Nations 1 to 3 each get a label colour; any other value, including 0, falls
					// back to the same purple used for areas without a nation.
					switch (area.nation) {
					case 1:
						lb.color = new Color (236f / 255, 152f / 255, 26f / 255);
						break;
					case 2:
						lb.color = new Color (0f / 255, 0f / 255, 255f / 255);
						break;
					case 3:
						lb.color = new Color (200f / 255, 0f / 255, 40f / 255);
						break;
					default:
						lb.color = new Color (150f / 255, 29f / 255, 158f / 255);
						break;
					}

					if (area.isselfarea == 1 && isUpdateArrowPosition) {
						updateArrowPosition (ibtn.gameObject.transform);
					}
				} else {
					lb.color = new Color (150f / 255, 29f / 255, 158f / 255, 0f);
					foreach (UISprite spr in sprs) {
						if (null != spr && spr.name !="Background" ) {
							spr.color = new Color (spr.color.r, spr.color.g, spr.color.b, 0f);
						} else
							spr.color = new Color (125f / 255, 125f / 255, 125f / 255, 1f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Copies the button's local position, not its world position, to the arrow. The arrow's sprite
	/// animation component is added if missing and then set to loop frames named with the "arrow"
	/// prefix at 5 frames per second.
	/// </summary>
	void updateArrowPosition (Transform t) {
		findArrowSprite ();
		if (null != spriteArrow) {
			spriteArrow.gameObject.transform.localPosition = t.localPosition;
			UISpriteAnimation uisa = spriteArrow.GetComponent <UISpriteAnimation> ();
			if (null == uisa) {
				uisa = spriteArrow.gameObject.AddComponent<UISpriteAnimation> ();
			}
			if(null!=uisa){
				uisa.framesPerSecond = 5;
				uisa.loop = true;
				uisa.namePrefix = "arrow"; 
			}
		}
	}

	private void gcContainer () {
		if (null != objContainer) {
			UIImageButton[] inbtns = objContainer.GetComponentsInChildren <UIImageButton> ();
			if (null != inbtns) {
				for (int i=0; i<inbtns.Length; i++) {
					UIImageButton ibtn = inbtns [i];
					if (null != ibtn) {
						ibtn.target = null;
					}
					// Destroy is deferred until the end of the frame, so the sprite and label
					// scans below still find these children and clear their references.
					Destroy (ibtn.gameObject);
				}
			}
			inbtns = null;
			
			UISprite[] sprs = objContainer.GetComponentsInChildren <UISprite> ();
			foreach (UISprite spr in sprs) {
				if (null != spr) {
					spr.atlas = null;
					spr.spriteName = null;
				}
			}
			sprs = null;
			
			UILabel[] lbs = objContainer.GetComponentsInChildren <UILabel> ();
			foreach (UILabel lb in lbs) {
				if (null != lb) {
					lb.text = null;
					lb.font = null;
				}
			}
			lbs = null;
		}
		// After this objContainer is null, so updateCitys would throw at its parenting step if it
		// were called after gc.
		objContainer = null;
	}
	void OnDestroy () {
		gc ();
		Debug.LogWarning ("世界地图WorldCityControl--OnDestroy");
	}

	/// <summary>
	/// Clears atlas, sprite name, text and font references under this object, then calls
	/// Resources.UnloadUnusedAssets so that atlases and fonts referenced only here can be released.
	/// </summary>
	public void gc () {
		Debug.LogWarning ("世界地图WorldCityControl--gc");
		gcContainer ();
		imgBtns = null;
		
		if (null != spriteArrow) {
			spriteArrow.atlas = null;
		}
		spriteArrow = null;
		
		UISprite[] sprs = this.gameObject.GetComponentsInChildren <UISprite> ();
		foreach (UISprite spr in sprs) {
			if (null != spr) {
				spr.atlas = null;
				spr.spriteName = null;
			}
		}
		sprs = null;
		
		UILabel[] lbs = this.gameObject.GetComponentsInChildren <UILabel> ();
		foreach (UILabel lb in lbs) {
			if (null != lb) {
				lb.text = null;
				lb.font = null;
			}
		}
		lbs = null;
		Resources.UnloadUnusedAssets ();
	}
}
