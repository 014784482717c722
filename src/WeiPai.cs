/*
 * Fills the merchant tab from the MerchantedInfo singleton when Good.showUI calls setData. The
 * merchandise panel is shown and filled when an item is present and hidden otherwise. Each
 * merchant sprite under objLineMercht is restyled when a merchant with the id in its name exists.
 * test installs a generated singleton with five merchants so setData can be driven without a
 * reply, and Start only sets fixed captions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class WeiPai : MonoBehaviour
{
	public GameObject objGoodItem;
	public GameObject objVarGoodItem;
	public GameObject objLineMercht;
	private void Start()
	{
		this.setTitleLabel();
	}
	/// <summary>
	/// Builds merchants with ids 1 to 5, cost from 200 to 4999 and gold from 1000 to 9999, because
	/// Random.Range with int arguments excludes the maximum. No merchandise is set, so setData
	/// would hide the item panel.
	/// </summary>
	public void test()
	{
		MerchantedInfo merchantedInfo = new MerchantedInfo();
		merchantedInfo.m = new MerchantedInfoM();
		merchantedInfo.m.merchant = new List<Merchant>();
		for (int i = 0; i < 5; i++)
		{
			Merchant merchant = new Merchant();
			merchant.canUseGold = 1;
			merchant.merchantid = i + 1;
			merchant.cost = UnityEngine.Random.Range(200, 5000);
			merchant.gold = UnityEngine.Random.Range(1000, 10000);
			merchantedInfo.m.merchant.Add(merchant);
		}
		MerchantedInfo.setInstance(merchantedInfo);
	}
	private void setTitleLabel()
	{
		UILabel[] componentsInChildren = base.gameObject.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			UILabel label = componentsInChildren[i];
			this.setTitleLabel(label);
		}
	}
	private void setTitleLabel(UILabel label)
	{
		string name = label.gameObject.name;
		switch (name)
		{
		case "Label_WeiPai":
			label.text = "委派";
			break;
		case "Label_QueDing":
			label.text = "确定";
			break;
		case "Label_MaiChu":
			label.text = "卖出";
			break;
		case "Label_Wp1":
			label.text = "价格:";
			break;
		case "Label_Wp2":
			label.text = "描述:";
			break;
		case "Label_Wp3":
			label.text = "委派冷却时间:";
			break;
		case "Label_ZhanMa1":
			label.text = "名称:";
			break;
		case "Label_ZhanMa2":
			label.text = "级别:";
			break;
		case "Label_ZhanMa3":
			label.text = "主属:";
			break;
		case "Label_ZhanMa4":
			label.text = "副属:";
			break;
		case "Label_ZhanMa5":
			label.text = "卖出银币:";
			break;
		}
	}
	public void setData()
	{
		UnityEngine.Debug.Log(" weipai .....................");
		MerchantedInfo merchantedInfo = MerchantedInfo.getInstance();
		// getInstance creates an empty instance when none exists, so a missing payload m is the
		// case that stops here.
		if (merchantedInfo == null || merchantedInfo.m == null)
		{
			UnityEngine.Debug.Log("  weipai return , null.");
			return;
		}
		// Merchandise is optional; both item views are hidden when it is absent.
		MerchantedInfoM m = merchantedInfo.m;
		if (m.merchandise == null)
		{
			this.setGoodItemVisble(false);
		}
		else
		{
			this.setGoodItemVisble(true);
			this.setGoodItemData(m.merchandise);
		}
		List<Merchant> merchant = merchantedInfo.m.merchant;
		this.setMerchantList(merchant);
	}
	/// <summary>
	/// Sprites are resolved through the MerchantedInfo singleton, not through list. Each sprite
	/// name is three characters followed by a merchant id. With the five test merchants, ids 1 to 4
	/// get weipai1 and id 5 gets weipai5. Sprites with no matching merchant keep their current
	/// sprite and alpha.
	/// </summary>
	private void setMerchantList(List<Merchant> list)
	{
		UISprite[] componentsInChildren = this.objLineMercht.GetComponentsInChildren<UISprite>();
		int count = list.Count;
		UISprite[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			UISprite uISprite = array[i];
			// Everything after the first three characters must be digits, or int.Parse throws.
			int num = int.Parse(uISprite.name.Substring(3));
			Merchant merchantByID = MerchantedInfo.getInstance().getMerchantByID(num);
			if (merchantByID != null)
			{
				uISprite.spriteName = "weipai" + ((merchantByID.merchantid > 4) ? "5" : "1");
				// Only alpha changes, raised to fully opaque; the tint's colour channels are kept.
				uISprite.color = new Color(uISprite.color.r, uISprite.color.g, uISprite.color.b, 1f);
				UnityEngine.Debug.Log(string.Concat(new string[]
				{
					uISprite.gameObject.name,
					"    ",
					merchantByID.tolog()
				}));
			}
		}
		UnityEngine.Debug.Log("--------------");
	}
	public void setGoodItemVisble(bool isShow)
	{
		if (null != this.objGoodItem)
		{
			this.objGoodItem.SetActive(isShow);
		}
		if (null != this.objVarGoodItem)
		{
			this.objVarGoodItem.SetActive(isShow);
		}
	}
	private void setGoodItemData(Merchandise merch)
	{
		UILabel[] componentsInChildren = this.objVarGoodItem.GetComponentsInChildren<UILabel>();
		// The quality picks one colour tag for every text below. For example, quality 4 gives
		// [ffff00] and quality 7 gives [454545].
		string str = "[" + GoodEquip.getStringColorOfEquipByQuality(merch.merchandisequality) + "]";
		UILabel[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			UILabel uILabel = array[i];
			string name = uILabel.gameObject.name;
			switch (name)
			{
			case "LabelItemName":
				uILabel.text = str + merch.merchandisename;
				break;
			case "LabelItemLevel":
				// Joins the stage name, the level number and the star character into one string,
				// in the same way as GoodEquip.getLevelInfo.
				uILabel.text = str + merch.stagename + merch.merchandiselv + "星";
				break;
			case "LabelMainAttri":
				uILabel.text = str + Equipment.getMainAttrDes(merch.equiptype);
				break;
			case "LabelFuAttri":
				uILabel.text = str + "生命+" + merch.hp;
				break;
			case "LabelSoldPrice":
				uILabel.text = str + merch.cost;
				break;
			}
		}
		// The item picture is set on the sprite of objVarGoodItem itself, if that object has one.
		UISprite component = this.objVarGoodItem.GetComponent<UISprite>();
		if (null != component)
		{
			component.spriteName = merch.pic;
		}
		UIButton[] componentsInChildren2 = this.objGoodItem.GetComponentsInChildren<UIButton>();
		for (int j = 0; j < componentsInChildren2.Length; j++)
		{
			UIButton uIButton = componentsInChildren2[j];
			if (null != uIButton && uIButton.gameObject.name == "Button2")
			{
				// Button2 is hidden whenever the item has a positive chip count and shown
				// otherwise, including for zero or negative counts.
				if (merch.chip > 0)
				{
					uIButton.gameObject.SetActive(false);
				}
				else
				{
					uIButton.gameObject.SetActive(true);
				}
			}
		}
	}
}
