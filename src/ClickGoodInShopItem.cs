/*
 * Opens the shop item detail panel for a clicked slot. OnClick reads the item ID from the parent's
 * name and sets the shared counter m to 1. Update then grows objCommonShangDian over twelve steps
 * and, at 13, fills it from ShopInfo. The panel, the Good component, the counter and clickedID are
 * static, so all slots share them.
 */
using System;
using UnityEngine;

public class ClickGoodInShopItem : MonoBehaviour {
	private static GameObject rootPanel;                  //仓库UI根
	private static Good good;
	

	//-------------------------------------------------------
	public static int clickedID = -1;
	public static int m =0;
	
	// Use this for initialization
	void Start () {
		// The first instance to start caches the panel found by tag and its Good component for
		// every other instance.
		if(null == rootPanel){
			rootPanel = GameObject.FindGameObjectWithTag("subPanelGood");
		}
		if(null == good){
			good = rootPanel.GetComponent<Good>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Each pass with m from 1 to 12 adds (1, 0.5) to the scale, so a full run adds 12 on x and
		// 6 on y before m reaches 13.
		if(m>=1 && m < 13){
			good.objCommonShangDian.transform.localScale += new Vector3(1,0.5f,0);
			m++;
		}else if( 13 == m ){
			m=0;
			// An ID of 0 or below leaves the panel unfilled; Close sets clickedID back to -1.
			if(clickedID > 0){
				setShopItemUI();
			}
		}
	}
	
	void OnClick(){
		Debug.Log("--------ClickGoodInShopItem------------" + gameObject.name+"    "+ gameObject.transform.parent.name);
		int id = -1;
		try {
			// A parent named good42 yields 42; a name like good_3 makes int.Parse throw, and the
			// catch stops the animation by clearing m.
			string o = gameObject.transform.parent.name.Substring("good".Length);
			id= int.Parse(o);
			clickedID = id;
			m=1;
			Debug.Log("   商品点击ID：" + clickedID);	
		} catch (Exception e) {
			Debug.LogWarning("   ERROR    in class ClickGoodInShopItem   "+ e.StackTrace);
			m=0;
		}
		
	}
	
	private void setShopItemUI(){
		good.objCommonShangDian.SetActive(true);
		good.objCommonShangDian.transform.localScale = new Vector3(10,6,240);
		GoodInShop goodInshop = ShopInfo.getInstance().getGoodInShopByID( clickedID );
		if( null != goodInshop ){
			UILabel[] labels = good.objCommonShangDian.GetComponentsInChildren<UILabel>();
			UISprite[] itemIcons = good.objCommonShangDian.GetComponentsInChildren<UISprite>();
			foreach (UISprite tmpSprite in itemIcons) {
				if ( "icon_good" == tmpSprite.gameObject.name){
					tmpSprite.spriteName = goodInshop.pic;
				}
			}

			string strColor = "[ffffff]";
			if( null != goodInshop ){
				strColor = "["+GoodEquip.getStringColorOfEquipByQuality(goodInshop.quality)+"]";
			}
			string strColor2 = "[ffffff]";
			
			// Label names get fixed white captions and VLabel names get item values in the quality
			// colour; any other label is left untouched.
			foreach (UILabel go in labels) {
				switch (go.gameObject.name) {
				case "1Label_MingCheng":
					go.text = strColor2 + "名称:";
					break;
				case "2Label_ZhuangBeiDengJi":
					go.text = strColor2 + "装备等级:";
					break;
				case "3Label_WuJiangDengJi":
					go.text = strColor2 + "英雄等级:";
					break;
				case "4Label_ShuXing":
					go.text = strColor2 + "属性:";
					break;
				case "5Label_BingLi":
					go.text = strColor2 + "生命:";
					break;
				case "6Label_JiaGe":
					go.text = strColor2 + "价格:";
					break;
				case "7Label_ShuoMing":
					go.text = strColor2 + "说明:";
					break;
				case "Label_GouMai":
					go.text = strColor2 + "确认购买";
					break;

				case "1VLabel_MingCheng":
					go.text = strColor + goodInshop.name ;
					break;
				case "2VLabel_ZhuangBeiDengJi":
					go.text = strColor + goodInshop.equipstagename +goodInshop.equiplevel +"星";
					break;
				case "3VLabel_WuJiangDengJi":
					go.text = strColor + string.Format("英雄{0}级以上可装备", goodInshop.lv);
					break;
				case "4VLabel_ShuXing":
					go.text = strColor + Equipment.getMainAttrDes(goodInshop.equiptype) + "+"+ goodInshop.attribute ;
					break;
				case "5VLabel_BingLi":
					go.text = strColor + "+"+ goodInshop.hp;
					break;
				case "6VLabel_JiaGe":
				// A positive weekly limit switches the price line to the limited-sale form with
				// remaining and total counts.
				if(goodInshop.weeklimitnum > 0){
					go.text = strColor + goodInshop.attribute + "钻石    " + "每日限售"+ string.Format("{0}/{1}(每日10点和22点刷新)", goodInshop.remain, goodInshop.weeklimitnum);
				}else{
					go.text = strColor+ goodInshop.value+"银币";
				}
					break;
				case "7VLabel_ShuoMing":
					go.text = strColor+goodInshop.intro;
					break;
				default:
					break;
				}
			}


		}
		
	}
	
}
