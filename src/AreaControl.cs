/*
 * Drives the area map screen: on start it copies itemContainer's children into a sixteen-slot
 * array, orders them by the number after the first four characters of their names, and shows,
 * fills or hides each one from the city data in AreaKuanInfo. The player's own city gets an
 * animated arrow placed over it; otherwise the arrow is pushed away. Escape loads either the world
 * scene or the main city scene, depending on the static isFrom. Once that load finishes, or when
 * this object is destroyed, gc strips atlases, fonts and texts and unloads unused assets.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 
/// 地区地图 主界面
/// 
/// </summary>
public class AreaControl : MonoBehaviour {

	private const bool IS_DEBUG = false;

	public GameObject panelCommonTip;
	public GameObject panelProgressbar;
	//地区中城的容器
	public GameObject itemContainer;

	private Transform[] areaItems;
	/// <summary>
	/// Set on the first Escape so that holding the key does not start a second scene load; gc
	/// clears it again.
	/// </summary>
	private bool isBackPressed;
	/// <summary>
	/// Holds the running scene load; Update polls isDone, runs gc and then drops the reference.
	/// </summary>
	private AsyncOperation asynOper;

	//从哪个界面进入 32:世界地图
	public static int isFrom = 1;

	void Start() {
		Resources.UnloadUnusedAssets();
		GameSetting.state = 16;
		GameSound.setAudioPlay(GameSetting.state);
		MainCityControl.updatePlayBaseInfo();
		if (null != itemContainer) {
			// Children are copied in hierarchy order into sixteen slots; sortItem then reorders
			// them by number.
			areaItems = new Transform[16];
			for (int i = 0; i < itemContainer.transform.childCount; i++) {
				Transform child = itemContainer.transform.GetChild(i);
				areaItems[i] = child;
			}
			sortItem();
			initAreaItems();
		}
	}

	/// <summary>
	/// 按名字后面的编号排序
	/// </summary>
	private void sortItem() {
		// Exchange sort: for each position i, any later item with a smaller number is swapped in,
		// so i ends up holding the smallest remaining number. For names item3, item1, item2, pass
		// i=0 swaps in item1, then pass i=1 swaps item3 with item2. The number is reparsed from
		// the name on every comparison.
		for (int i = 0; i < areaItems.Length; i++) {
			for (int j = i; j < areaItems.Length; j++) {
				int indexI = int.Parse(areaItems[i].gameObject.name.Substring(4));
				int indexJ = int.Parse(areaItems[j].gameObject.name.Substring(4));
				if (indexI > indexJ) {
					Transform temp = areaItems[i];
					areaItems[i] = areaItems[j];
					areaItems[j] = temp;
				}
			}
		}
	}

	public void createTestData(int size) {
	}

	/// <summary>
	/// 初始化地区中的城
	/// </summary>
	public void initAreaItems() {
		// Stays false if anything below throws, so the arrow is then moved away as if the player
		// had no city here.
		bool hasMyCity = false;
		try {
			if (areaItems != null) {
				int playerid = PlayerGameData.getInstance().m.player.playerid;
				AreaKuanInfo info = AreaKuanInfo.getInstance();
				// Returning here also skips the arrow handling below, so the arrow keeps its
				// previous position when the area data is missing.
				if (info == null || info.m == null || info.m.city == null) {
					return;
				}
				for (int i = 0; i < areaItems.Length; i++) {
					// The number parsed from the slot's name is the city index passed to
					// getCityByIndex; slots without a city are hidden.
					int index = int.Parse(areaItems[i].gameObject.name.Substring(4));
					City city = info.getCityByIndex(index);
					if (city != null) {
						areaItems[i].gameObject.SetActive(true);
						setCityDat(city, areaItems[i]);
						if (playerid == city.playerid) {
							Debug.Log("设置我的城 动画 " + city.tolog());
							hasMyCity = true;
							setMySelfAreaAnim(areaItems[i]);
						}
					} else {
						areaItems[i].gameObject.SetActive(false);
					}
				}
			}
		} catch (Exception e) {
			Debug.LogWarning(e.Message + "\n" + e.StackTrace);
			hasMyCity = false;
		}
		if (!hasMyCity) {
			//没有我的城 把箭头移走
			GameObject arrow = GameObject.FindGameObjectWithTag("buildingUpdateSprite");
			if (null != arrow) {
				Debug.Log("设置我的城 动画 999999");
				Vector3 pos = arrow.transform.localPosition;
				// Only z changes: the arrow keeps its x and y but is placed at depth 999999.
				arrow.transform.localPosition = new Vector3(pos.x, pos.y, 999999f);
			} else {
				DDebug.Log(" error 箭头移除失败");
			}
		}
	}

	/// <summary>
	/// 设置一个城的图标和名字
	/// </summary>
	private void setCityDat(City city, Transform t) {
		if (null == t || city == null) {
			Debug.Log("can not set city NULL;   in class areacontrol");
			return;
		}
		UISprite[] sprites = t.GetComponentsInChildren<UISprite>();
		if (sprites != null) {
			foreach (UISprite sprite in sprites) {
				switch (sprite.gameObject.name) {
					case "cityicon":
						// The icon's ClickArea receives the city index, which it later sends when
						// requesting that city's details.
						ClickArea clickArea = sprite.gameObject.GetComponent<ClickArea>();
						clickArea.index = city.index;
						int skin = city.skin;
						// Skins outside 1 to 6 fall back to 2: skin 9 shows sprite area2, while
						// skin 4 shows area4.
						if (skin > 6 || skin < 1) {
							skin = 2;
						}
						sprite.spriteName = "area" + skin;
						break;
					case "flag":
						sprite.gameObject.SetActive(false);
						break;
				}
			}
		}
		UILabel label = t.GetComponentInChildren<UILabel>();
		if (null != label) {
			label.text = city.getNameNationDesAsString();
		}
	}

	/// <summary>
	/// 在我的城上显示箭头动画
	/// </summary>
	private void setMySelfAreaAnim(Transform t) {
		GameObject arrow = GameObject.FindGameObjectWithTag("buildingUpdateSprite");
		Vector3 pos = t.localPosition;
		// The arrow's parent, not the arrow itself, is moved onto the item's x and y with z 0 and
		// shrunk to 0.15 by 0.25.
		arrow.transform.parent.transform.localPosition = new Vector3(pos.x * 1f, pos.y * 1f, 0f);
		arrow.transform.parent.transform.localScale = new Vector3(0.15f, 0.25f, 1f);
		UISpriteAnimation anim = arrow.GetComponent<UISpriteAnimation>();
		if (null == anim) {
			anim = arrow.AddComponent<UISpriteAnimation>();
		}
		// The animation loops at five frames a second over sprites whose names start with arrow.
		if (null != anim) {
			anim.framesPerSecond = 5;
			anim.loop = true;
			anim.namePrefix = "arrow";
		}
	}

	void Update() {
		if (!isBackPressed && Input.GetKey(KeyCode.Escape)) {
			isBackPressed = true;
			if (isFrom == 32) {
				StartCoroutine(loadWorld());
			} else {
				StartCoroutine(loadMainCity());
			}
		}
		// Polled every frame so gc runs once after the new scene has finished loading.
		if (asynOper != null && asynOper.isDone) {
			gc();
			asynOper = null;
		}
	}

	private IEnumerator loadMainCity() {
		asynOper = Application.LoadLevelAsync("s_maincity");
		yield return asynOper;
	}

	private IEnumerator loadWorld() {
		asynOper = Application.LoadLevelAsync("s_world");
		yield return asynOper;
	}

	void OnDestroy() {
		gc();
		Debug.LogWarning("AreaControl--OnDestroy");
	}

	/// <summary>
	/// 释放资源
	/// </summary>
	public void gc() {
		Debug.LogWarning("AreaControl--OnDestroy--gc");
		// Releases atlas, font and text references so Resources.UnloadUnusedAssets at the end can
		// free them.
		GameObject arrow = GameObject.FindGameObjectWithTag("buildingUpdateSprite");
		if (null != arrow) {
			UISprite arrowSprite = arrow.GetComponent<UISprite>();
			if (null != arrowSprite) {
				arrowSprite.atlas = null;
			}
		}
		UILabel[] labels = itemContainer.GetComponentsInChildren<UILabel>();
		foreach (UILabel lab in labels) {
			if (null != lab) {
				lab.text = null;
				lab.font = null;
			}
		}
		UISprite[] sprites = itemContainer.GetComponentsInChildren<UISprite>();
		foreach (UISprite sprite in sprites) {
			if (null != sprite) {
				sprite.atlas = null;
				sprite.spriteName = null;
				// Each item object is destroyed through its direct sprite children; the sprite
				// named map loses only its UISprite component.
				if (sprite.transform.parent.gameObject.name.StartsWith("item")) {
					Destroy(sprite.transform.parent.gameObject);
				}
				if (sprite.gameObject.name == "map") {
					Destroy(sprite);
				}
			}
		}
		areaItems = null;
		panelCommonTip = null;
		panelProgressbar = null;
		Resources.UnloadUnusedAssets();
		// Cleared so the next Escape press is handled again.
		isBackPressed = false;
	}
}
