/*
 * Handles the shop tab's eight category buttons. Each WP_n handler stores n as the static filter
 * type; toFilterGood then highlights button n and asks the shop list's CtrlGoodShopList to fetch
 * that category. The static fields outlive this object and are reset by Good each time the shop
 * tab opens. Start only sets the fixed captions.
 */
using System;
using UnityEngine;
public class ShangDian : MonoBehaviour
{
	public GameObject objShopList;
	private GameObject obj_1;
	/// <summary>
	/// Takes a button's number only while it is 0. From any other value, the handlers leave it
	/// unchanged.
	/// </summary>
	public static int i = 1;
	private static int j;
	/// <summary>
	/// The current category, from 1 to 8. Good resets it to 1 each time the shop tab opens.
	/// </summary>
	public static int shopGoodFilterType = 1;
	private void Start()
	{
		this.setTitleLabel();
	}
	private void setTitleLabel()
	{
		UILabel[] componentsInChildren = base.gameObject.GetComponentsInChildren<UILabel>();
		// The loop's i is local and hides the static ShangDian.i inside this method.
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			UILabel label = componentsInChildren[i];
			this.setTitleLabel(label);
		}
	}
	private void setTitleLabel(UILabel label)
	{
		// An NGUI colour tag that draws every caption in white.
		string str = "[ffffff]";
		string name = label.gameObject.name;
		switch (name)
		{
		case "Label_ShangDian1":
			label.text = str + "兵器";
			break;
		case "Label_ShangDian2":
			label.text = str + "防具";
			break;
		case "Label_ShangDian3":
			label.text = str + "战马";
			break;
		case "Label_ShangDian4":
			label.text = str + "战靴";
			break;
		case "Label_ShangDian5":
			label.text = str + "戒指";
			break;
		case "Label_ShangDian6":
			label.text = str + "头盔";
			break;
		case "Label_ShangDian7":
			label.text = str + "挂件";
			break;
		case "Label_ShangDian8":
			label.text = str + "稀有物品";
			break;
		}
	}
	private void WP_1OnClick()
	{
		if (ShangDian.i == 0)
		{
			ShangDian.i = 1;
		}
		ShangDian.shopGoodFilterType = 1;
		this.toFilterGood(ShangDian.shopGoodFilterType);
	}
	private void WP_2OnClick()
	{
		if (ShangDian.i == 0)
		{
			ShangDian.i = 2;
		}
		ShangDian.shopGoodFilterType = 2;
		this.toFilterGood(ShangDian.shopGoodFilterType);
	}
	private void WP_3OnClick()
	{
		if (ShangDian.i == 0)
		{
			ShangDian.i = 3;
		}
		ShangDian.shopGoodFilterType = 3;
		this.toFilterGood(ShangDian.shopGoodFilterType);
	}
	private void WP_4OnClick()
	{
		if (ShangDian.i == 0)
		{
			ShangDian.i = 4;
		}
		ShangDian.shopGoodFilterType = 4;
		this.toFilterGood(ShangDian.shopGoodFilterType);
	}
	private void WP_5OnClick()
	{
		if (ShangDian.i == 0)
		{
			ShangDian.i = 5;
		}
		ShangDian.shopGoodFilterType = 5;
		this.toFilterGood(ShangDian.shopGoodFilterType);
	}
	private void WP_6OnClick()
	{
		if (ShangDian.i == 0)
		{
			ShangDian.i = 6;
		}
		ShangDian.shopGoodFilterType = 6;
		this.toFilterGood(ShangDian.shopGoodFilterType);
	}
	private void WP_7OnClick()
	{
		if (ShangDian.i == 0)
		{
			ShangDian.i = 7;
		}
		ShangDian.shopGoodFilterType = 7;
		this.toFilterGood(ShangDian.shopGoodFilterType);
	}
	private void WP_8OnClick()
	{
		if (ShangDian.i == 0)
		{
			ShangDian.i = 8;
		}
		ShangDian.shopGoodFilterType = 8;
		this.toFilterGood(ShangDian.shopGoodFilterType);
	}
	/// <summary>
	/// Matches each child button named Button plus a number against clickbtnid. For example, with
	/// clickbtnid 3, Button3 gets the selected sprite and every other button gets btn. Any button
	/// whose name starts with Button must end in digits only, or int.Parse throws FormatException.
	/// </summary>
	private void updateBtnBackground(int clickbtnid)
	{
		string prefix = "Button";
		UIButton[] componentsInChildren = base.GetComponentsInChildren<UIButton>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			UIButton uIButton = componentsInChildren[i];
			if (uIButton.name.StartsWith(prefix))
			{
				string s = uIButton.name.Substring(prefix.Length);
				int num = int.Parse(s);
				UISprite component = uIButton.GetComponentInChildren<UISprite>();
				if (num == clickbtnid)
				{
					component.spriteName = "subui_btn_tag_f";
				}
				else
				{
					component.spriteName = "btn";
				}
			}
		}
	}
	/// <summary>
	/// The highlight is applied first and the list request second, both with the same filter type.
	/// </summary>
	private void toFilterGood(int filterType)
	{
		this.updateBtnBackground(filterType);
		CtrlGoodShopList component = this.objShopList.GetComponent<CtrlGoodShopList>();
		component.goodFilterCMD(filterType);
	}
}
