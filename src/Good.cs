/*
 * Drives a goods panel with four tabs, indexed 0 to 3 in Good.itemid. Each tab handler highlights
 * its button, shows its panels, resets that tab's paging state, subscribes cmdCallBack to
 * DParsetItem and sends the tab's list request through CMDGood. The callback only records the
 * result code and failure text in static fields. Update polls those fields every frame, resets the
 * flag to -1, and then either refreshes the open tab through showUI or shows the reason in the
 * shared tip window. Start lays out for the screen ratio, sets captions and opens the tab held in
 * Good.itemid.
 */
using UnityEngine;
public class Good : MonoBehaviour
{
	public const bool ISDEBUG = false;
	public GameObject parent;
	public GameObject CangKuPrefabs;
	public GameObject ShangDianPrefabs;
	public GameObject QiangHuaPrefabs;
	public GameObject WeiPaiPrefabs;
	public GameObject CangKu_List;
	public GameObject ShangDian_List;
	public GameObject QiangHua_List;
	private GameObject objCommonTips;
	/// <summary>
	/// Index of the open tab, from 0 to 3. Because it is static it outlives this object, so Start
	/// reopens whichever tab was last set. cmdCallBack also uses it to pick the reply head it
	/// expects.
	/// </summary>
	public static int itemid;
	public GameObject objCommonShangDian;
	public GameObject objCommonCangKu;
	public GameObject objCommonQiangHua;
	/// <summary>
	/// Hand-off from cmdCallBack to Update. -1 means nothing is pending, 0 means a successful
	/// reply, and 1 means a failure whose text is in reason.
	/// </summary>
	private static int rfalg = -1;
	private static string reason = string.Empty;
	// The reply head of each tab's list request, by tab.
	private static readonly int[] F_TAB_INIT = { 39100, 15100, 39301, 40101 };
	/// <summary>
	/// load runs after layout and captions and opens the tab stored in Good.itemid. If itemid is
	/// outside 0 to 3, no tab opens and no request is sent.
	/// </summary>
	private void Start()
	{
		this.adapterLcd();
		this.setUiLabel();
		this.load(Good.itemid);
	}
	private void setUiLabel()
	{
		UILabel[] componentsInChildren = base.gameObject.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			UILabel uILabel = componentsInChildren[i];
			string name = uILabel.gameObject.name;
			switch (name)
			{
			case "Labelg1":
				uILabel.text = "背包";
				break;
			case "Labelg2":
				uILabel.text = "商铺";
				break;
			case "Labelg3":
				uILabel.text = "强化";
				break;
			}
		}
	}
	/// <summary>
	/// Chooses a fixed scale and position from the screen's aspect ratio. Only the 1.5 and 1.33
	/// cases change anything, and the 1.5 case also moves the three list objects.
	/// </summary>
	private void adapterLcd()
	{
		int width = Screen.width;
		int height = Screen.height;
		float num = (float)Screen.width / 800f;
		float num2 = (float)Screen.width / (float)Screen.height;
		// Rounding to two decimals through a string lets the exact float comparisons below match.
		// For example, 1024x768 gives 1.3333, which becomes 1.33 and matches; 960x640 gives 1.50.
		// 800x480 gives 1.67 and matches no case, so the prefab layout is kept.
		num2 = float.Parse(num2.ToString("0.00"));
		if (num2 == 1.6f)
		{
		}
		else if (num2 == 1.5f)
		{
			base.transform.localScale = new Vector3(9f, 5.4f, 1f);
			base.transform.localPosition = new Vector3(0f, -24.96912f, 0f);
			this.CangKu_List.transform.localPosition = new Vector3(90f, 112.6f, 0f);
			this.ShangDian_List.transform.localPosition = new Vector3(90f, 135f, 0f);
			this.QiangHua_List.transform.localPosition = new Vector3(90f, 112.6f, 0f);
		}
		else if (num2 == 1.33f)
		{
			base.transform.localScale = new Vector3(8f, 5f, 1f);
			base.transform.localPosition = new Vector3(0f, -41.58451f, 0f);
		}
	}
	/// <summary>
	/// Adds CtrlGuideGood only while the guide is running at step 13 with a count of 0. Otherwise
	/// it logs the guide state.
	/// </summary>
	private void triggerGuide()
	{
		if (GameSetting.ISRUN_GUIDE && GuideDat.guideStep == 13 && GuideDat.guideCount == 0)
		{
			base.gameObject.AddComponent<CtrlGuideGood>();
		}
		else
		{
			UnityEngine.Debug.LogWarning(" 物品 不执行引导   " + GuideDat.tolog());
		}
	}
	/// <summary>
	/// Maps a tab index to its handler. Any other value does nothing.
	/// </summary>
	public void load(int itemid)
	{
		switch (itemid)
		{
		case 0:
			this.CangKuOnClicked();
			break;
		case 1:
			this.ShangDianOnClicked();
			break;
		case 2:
			this.QiangHuaOnClicked();
			break;
		case 3:
			this.WeiPaiOnClicked();
			break;
		}
	}
	/// <summary>
	/// Opens the storage tab. All four handlers follow the same order: button sprites, panel
	/// visibility, Good.itemid, paging reset, subscription, then the request.
	/// </summary>
	private void CangKuOnClicked()
	{
		// GameObject.Find searches the whole scene by name and only finds active objects, so the
		// three tab buttons must be active and uniquely named.
		UnityEngine.GameObject.Find("Button_1").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
		UnityEngine.GameObject.Find("Button_2").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
		UnityEngine.GameObject.Find("Button_3").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
		this.CangKuPrefabs.SetActive(true);
		this.ShangDianPrefabs.SetActive(false);
		this.QiangHuaPrefabs.SetActive(false);
		this.CangKu_List.SetActive(true);
		this.ShangDian_List.SetActive(false);
		this.QiangHua_List.SetActive(false);
		this.WeiPaiPrefabs.SetActive(false);
		// This is set before the request goes out, so cmdCallBack already compares the reply
		// against this tab's head.
		Good.itemid = 0;
		// Each opening starts again from the first page.
		CtrlCangkuList.currentPage = 0;
		// The handler subscribes before the request is sent, so the reply cannot arrive unheard.
		// It is removed first so that only one subscription exists, and it stays until OnDestroy.
		DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler(this.cmdCallBack);
		DParsetItem.getInstance().handler += new DParsetItem.DParserHandler(this.cmdCallBack);
		CMDGood.cmdStorgeInit(0, 8);
	}
	private void ShangDianOnClicked()
	{
		UnityEngine.GameObject.Find("Button_1").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
		UnityEngine.GameObject.Find("Button_2").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
		UnityEngine.GameObject.Find("Button_3").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
		this.CangKuPrefabs.SetActive(false);
		this.ShangDianPrefabs.SetActive(true);
		this.QiangHuaPrefabs.SetActive(false);
		this.CangKu_List.SetActive(false);
		this.ShangDian_List.SetActive(true);
		this.QiangHua_List.SetActive(false);
		this.WeiPaiPrefabs.SetActive(false);
		Good.itemid = 1;
		ClickGoodInShopItem.clickedID = 0;
		// The shop always reopens on filter 1, and ShangDian.i is set back to 1 with it.
		ShangDian.shopGoodFilterType = 1;
		ShangDian.i = 1;
		CtrlGoodShopList.currentPage = 0;
		DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler(this.cmdCallBack);
		DParsetItem.getInstance().handler += new DParsetItem.DParserHandler(this.cmdCallBack);
		CMDGood.cmdShopInit(1, 1, 0, 8);
	}
	private void QiangHuaOnClicked()
	{
		UnityEngine.GameObject.Find("Button_1").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
		UnityEngine.GameObject.Find("Button_2").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
		UnityEngine.GameObject.Find("Button_3").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
		this.CangKuPrefabs.SetActive(false);
		this.ShangDianPrefabs.SetActive(false);
		this.QiangHuaPrefabs.SetActive(true);
		this.CangKu_List.SetActive(false);
		this.ShangDian_List.SetActive(false);
		this.QiangHua_List.SetActive(true);
		this.WeiPaiPrefabs.SetActive(false);
		Good.itemid = 2;
		// Clears the reinforce flag held by DParsetItem before the list is requested again.
		DParsetItem.flagReinforceEQquip = 0;
		CtrlReforceList.currentPage = 0;
		DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler(this.cmdCallBack);
		DParsetItem.getInstance().handler += new DParsetItem.DParserHandler(this.cmdCallBack);
		// QiangHua.goodFilterType is not reset here, unlike the shop filter, so the reinforce list
		// reopens with its last filter.
		CMDGood.cmdReforceInit(QiangHua.goodFilterType, 0, 8);
	}
	private void WeiPaiOnClicked()
	{
		UnityEngine.GameObject.Find("Button_1").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
		UnityEngine.GameObject.Find("Button_2").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
		// None of the three tab buttons belongs to this tab, so all three are shown unselected.
		UnityEngine.GameObject.Find("Button_3").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
		this.CangKuPrefabs.SetActive(false);
		this.ShangDianPrefabs.SetActive(false);
		this.QiangHuaPrefabs.SetActive(false);
		this.CangKu_List.SetActive(false);
		this.ShangDian_List.SetActive(false);
		this.QiangHua_List.SetActive(false);
		this.WeiPaiPrefabs.SetActive(true);
		Good.itemid = 3;
		DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler(this.cmdCallBack);
		DParsetItem.getInstance().handler += new DParsetItem.DParserHandler(this.cmdCallBack);
		CMDGood.cmdWeiPaiInit();
	}
	/// <summary>
	/// Only records the outcome; all UI work waits for Update. For example, with tab 2 open a reply
	/// with h 39301 is kept and one with h 15100 is ignored.
	/// </summary>
	private void cmdCallBack(int h, int r, object obj)
	{
		UnityEngine.Debug.Log("    cmdCallBack   " + h + "   r:" + r);
		// Only the reply to the open tab's own request is shown; one to a tab left before it came
		// is dropped.
		if (Good.itemid < 0 || Good.itemid >= Good.F_TAB_INIT.Length || h != Good.F_TAB_INIT[Good.itemid])
		{
			return;
		}
		// Update acts only on codes 0 and 1. Any other stored code stays in place until the next
		// matching reply overwrites it.
		Good.rfalg = r;
		if (r == 1)
		{
			// The payload is read as the failure text only when r is 1. An object that is not a
			// string throws InvalidCastException here.
			Good.reason = (string)obj;
		}
	}
	private void OnDestroy()
	{
		// Removes the subscription so DParsetItem no longer calls into this destroyed component.
		DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler(this.cmdCallBack);
	}
	private void Update()
	{
		// Resetting the flag to -1 before acting means each reply is handled once.
		if (Good.rfalg == 0)
		{
			Good.rfalg = -1;
			this.showUI(Good.itemid);
		}
		else if (Good.rfalg == 1)
		{
			Good.rfalg = -1;
			if (null == this.objCommonTips)
			{
				// The tip window is taken from MainCityControl the first time it is needed and
				// then kept in this field.
				this.objCommonTips = MainCityControl.objCommonTips;
			}
			UICommonTip component = this.objCommonTips.GetComponent<UICommonTip>();
			if (null != component)
			{
				// Appending string.Empty turns a null reason into an empty string.
				component.setTipUIVisble(string.Empty, Good.reason + string.Empty, null);
			}
		}
	}
	/// <summary>
	/// Refreshes the open tab from the data its reply left behind. The storage tab refreshes both
	/// its list and its panel, while the shop and reinforce tabs refresh only their lists.
	/// </summary>
	private void showUI(int itemid)
	{
		switch (itemid)
		{
		case 0:
			if (null != this.CangKu_List)
			{
				CtrlCangkuList component = this.CangKu_List.GetComponent<CtrlCangkuList>();
				component.setAdapter();
			}
			if (null != this.CangKuPrefabs)
			{
				CangKu component2 = this.CangKuPrefabs.GetComponent<CangKu>();
				component2.setData();
			}
			break;
		case 1:
			if (null != this.ShangDian_List)
			{
				CtrlGoodShopList component3 = this.ShangDian_List.GetComponent<CtrlGoodShopList>();
				component3.setAdapter();
			}
			break;
		case 2:
			if (null != this.QiangHua_List)
			{
				CtrlReforceList component4 = this.QiangHua_List.GetComponent<CtrlReforceList>();
				component4.setAdapter();
			}
			break;
		case 3:
			// There is no null check here, unlike the other cases, so WeiPaiPrefabs must carry a
			// WeiPai component.
			this.WeiPaiPrefabs.GetComponent<WeiPai>().setData();
			break;
		default:
			return;
		}
	}
}
