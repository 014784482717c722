/*
 * Fills the grain trade panel's texts and computes riceNumber, the quantity that the trade buttons
 * send. Start caches the child sliders and sets the button captions. setData fills labels and
 * max_black_rice, and updateSliderBar reads both, so setData has to run before any bar moves.
 * updateSliderBar maps a 0–1 slider value to a quantity and a cost using the Rice singleton's
 * price and trade counts; updateSliderProgress snaps a slider to either end. sliders and
 * riceNumber are static, so the most recent Start and slider move of any instance win.
 */
using System;
using UnityEngine;

/// <summary>
/// 设置HOMEOFFICE 内炼操UI文内容
/// </summary>
public class LianCaoCtrl : MonoBehaviour
{ 	
	public GameObject labelGroupContainerObj;
	
	/// <summary>
	/// Filled in child order by setData. updateSliderBar writes entries 0, 1 and 2 for bars 1, 2
	/// and 3, so the container needs at least three labels in that order.
	/// </summary>
	UILabel[] labels;

	static UISlider[] sliders;
	
	/// <summary>
	/// LianCaoBtnClick reads this when it sends a trade.
	/// </summary>
	public static int riceNumber = 100;//默认购买粮食数量100
	
	/// <summary>
	/// Room left under the food cap, computed as maxfood minus current food.
	/// </summary>
	int max_black_rice = 0;//黑市粮草

	/// <summary>
	/// Set only by updateSliderBar. Before the first bar move they are 0, which is what
	/// updateSliderProgress reads.
	/// </summary>
	int minRice = 0;
	int maxRice = 0;
	
	// Use this for initialization
	void Start ()
	{		
		sliders = gameObject.GetComponentsInChildren<UISlider> ();

		setTitlteUILabel ();
	}

	/// <summary>
	/// 设置标签文字
	/// </summary>
	void setTitlteUILabel ()
	{
		UILabel[] labels = gameObject.GetComponentsInChildren<UILabel> ();
		
		foreach (UILabel label in labels) {
			setTitleLabel (label);
		}
	}
	
	void setTitleLabel (UILabel label)
	{
		switch (label.gameObject.name) {
		case "LabelBtn1":
			label.text = "购买粮草";
			break;
		case "LabelBtn2":
			label.text = "卖出粮草";
			break;
		case "LabelBtn3":
			label.text = "黑市买粮";
			break;
		case "LabelBtnMax":
			label.text = "最大";
			break;
		case "LabelBtnMin":
			label.text = "最小";
			break;
		}
	}
	
	//设置 label 内容
	public void setData ()
	{
		if (null != labelGroupContainerObj) {
			UILabel[] labels = labelGroupContainerObj.GetComponentsInChildren<UILabel> ();
			this.labels = labels;
			foreach (UILabel label in labels) {
				if (null != label) {
					setLabel (label);
				} else {
					Debug.LogWarning ("   label null ,in class ShengGuanCtrl.cs");
				}
			}
		} else {
			Debug.LogWarning ("   dataObj null ,in class ShengGuanCtrl.cs");
		}
	}
	
	private void setLabel (UILabel label)
	{
		Rice rice = Rice.getInstance ();
		
		// Leaves the label unchanged while the rice data is not loaded.
		if (rice == null || rice.m == null) {
			return;
		}
		
		RiceM m = rice.m;
		
		// Recomputed for every label. For example, maxfood 5000 and food 3200 give 1800.
		max_black_rice = PlayerGameData.getInstance ().m.limitvalue.maxfood - PlayerGameData.getInstance ().m.player.food;
		
		Debug.Log ("  maxfood:" + PlayerGameData.getInstance ().m.limitvalue.maxfood + "   food:" + PlayerGameData.getInstance ().m.player.food);
		
		switch (label.gameObject.name) {
			
		case "Label_Var1":
		
			string var2 = m.isUp ? "上涨" : "下跌";
			
			// [rrggbb]…[-] are NGUI color tags.
			label.text = string.Format ("当前粮食价格:" + "[00ff00]{0}[-] " + "[7070ff]{1}[-]" + " (每半小时变化一次)", m.price, var2);
			break;
		case "Label_Var2":
			label.text = string.Format ("今日交易数量:" + "[00ff00]{0} / {1}[-]" + " (每天凌晨或升级市场刷新交易量)", m.crutrade, m.maxtrade);
			break;
		case "Label_SM1":
			
			// Once today's quota is used up, the hint text replaces the price line.
			if (m.crutrade == m.maxtrade) {
				label.text = "每次交易的粮草数必须在100以上";
			} else {
				// Shows the cost of the default 100 units; a price of 2.5 gives 250.
				label.text = string.Format ("花费" + "[00ff00]{0}[-]" + "银币 购买" + "[00ff00]{1}[-]" + "粮草", (int)(m.price * 100), 100);
			}
			break;
		case "Label_SM2":
			label.text = "每次交易的粮草数必须在100以上";
			break;
		case "Label_SM3":
			if (0 == max_black_rice) {
				label.text = "每次交易的粮草数必须在100以上";
			} else {
				label.text = string.Format ("卖掉" + "[00ff00]{0}[-]" + "粮草 获得" + "[00ff00]{1}[-]" + "银币", (int)(m.price * 100), 100);
			}
			break;
		}
		
		
		
	}
	
	
	public void updateSliderBar (int index, float progress)
	{
		Rice rice = Rice.getInstance ();
		
		if (rice == null || rice.m == null) {
			return;
		}
		
		RiceM m = rice.m;
		
		//默认
		minRice = 100;
		// The quota still left for today.
		maxRice = m.maxtrade - m.crutrade;
		
		// Starts from 100 and each case overrides it. Case 3 can return early and keep the 100.
		riceNumber = minRice;		
	
		switch (index) {
		case 1:		
			
			// The buy quantity runs from 100 up to maxRice. With maxRice 1100, progress 0.5 and
			// price 2: var1 = 1000*0.5 + 100 = 600 and num = 2*1000*0.5 + 200 = 1200.
			int num = (int)(m.price * (maxRice - minRice) * progress + 100 * m.price);
			
			int var1 = (int)((maxRice - minRice) * progress + 100);
		 
			labels [0].text = string.Format ("花费" + "[00ff00]{0}[-]" + "银币 购买" + "[00ff00]{1}[-]" + "粮草", num, var1);
			
			riceNumber = (int)((maxRice - minRice) * progress + 100);
			break;
		case 2:
			// The sell quantity runs from 0 to maxRice. With maxRice 1000, progress 0.25 and price
			// 2, it gives 250 grain for 500 silver.
			riceNumber = (int)(maxRice * progress);
			
			labels [1].text = string.Format ("卖掉" + "[00ff00]{0}[-]" + "粮草 获得" + "[00ff00]{1}[-]" + "银币", riceNumber, (int)(riceNumber * m.price));
			break;
		case 3:
			
			if (max_black_rice == 0) {
				return;
			}
			
			// The cost is twice the market price. With max_black_rice 1800, progress 0.5 and price
			// 2: var4 = 900 and var3 = 2*1800 = 3600.
			int var3 = 2 * (int)(m.price * max_black_rice * progress);
			
			int var4 = (int)(max_black_rice * progress); 
		
			labels [2].text = string.Format ("花费" + "[00ff00]{0}[-]" + "银币 购买" + "[00ff00]{1}[-]" + "粮草", var3, var4);			
			riceNumber = var4;
			break;
		}
	}

	public void updateSliderProgress (int index, int progress)
	{
		// Only 0 and 1 change riceNumber; any other value leaves it as it was.
		if (progress == 0) {
			riceNumber = minRice;
		} else if (progress == 1) {
			// Bar 3 is capped by the food room, and the other bars by the remaining quota.
			riceNumber = index == 3 ? max_black_rice : maxRice;
		}
				
		// Index 1–3 maps to sliders 0–2. A bad index or a missing slider array is caught and
		// logged.
		try {
			//注意 Array 的最小下标为0 ，因此计算下标为 index -1;
			sliders [index - 1].sliderValue = progress;
		} catch (Exception e) {
			Debug.LogWarning ("ERROR:" + e.Message + "    \n " + e.StackTrace);
		}
	}
	
}
