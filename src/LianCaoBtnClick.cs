/*
 * Handles the grain trade panel's buttons. The clicked object's name chooses either a slider jump
 * on LianCaoCtrl or a trade request sent through CMDHomeOffice.cmdFoodDeal with the current
 * LianCaoCtrl.riceNumber. Each trade click subscribes a callback on the DParserSys_UI handler; the
 * callback removes itself and only records the outcome in static fields. Update later reads those
 * fields, shows a success or failure tip, and clears them; after a success it also refreshes
 * player info and the panel. Because this state is static, every instance of the script shares one
 * pending result.
 */
using UnityEngine;

public class LianCaoBtnClick : MonoBehaviour
{
	public GameObject lianCaoPanel;

	/// <summary>
	/// Failure text from the last trade callback, shown when rfalg is 999.
	/// </summary>
	static string reason = string.Empty;

	/// <summary>
	/// -1 means nothing pending, 0 means the trade succeeded, 999 means it failed. The callbacks
	/// set it and Update consumes it and resets it to -1.
	/// </summary>
	static int rfalg = -1;

	/// <summary>
	/// Cached from lianCaoPanel on the first click. Because it is static, later instances reuse
	/// that first panel's controller.
	/// </summary>
	static LianCaoCtrl ctrl = null;

	/// <summary>
	/// Both this and homeoffice20 are found lazily by loadCommonTip, which runs the first time a
	/// result has to be shown.
	/// </summary>
	static UICommonTip tip = null;

	static Homeoffice20 homeoffice20 = null;

	/// <summary>
	/// Records which trade kind produced the last reply, so Update can pick the success text. It is
	/// cleared together with rfalg.
	/// </summary>
	static int DELA_FLAG = -1; //0 购买 1出售 2黑市购买

	void Start ()
	{
	
	}
	
	void Update ()
	{
		// Success path. refreshLianCao relies on homeoffice20, which only loadCommonTip sets.
		if (rfalg == 0) {//UPDATE
			
			if (null == tip) {
				loadCommonTip ();
			}

			if (DELA_FLAG == 0) {
				if (null != tip) {
					tip.setTipUIVisble (string.Empty, "购买成功", null);
				}
			} else if (DELA_FLAG == 1) {
				if (null != tip) {
					tip.setTipUIVisble (string.Empty, "出售成功", null);
				}
			} else if (DELA_FLAG == 2) {
				if (null != tip) {
					tip.setTipUIVisble (string.Empty, "购买成功", null);
				}
			}

			// The flags are cleared before the refresh calls, so the next frame does not show the
			// tip again.
			rfalg = -1;
			
			DELA_FLAG = -1;
			MainCityControl.updatePlayBaseInfo ();

			homeoffice20.refreshLianCao ();		
		}

		// Failure path: shows the server's message that the callback stored in reason.
		if (rfalg == 999) {
			rfalg = -1;

			if (null == tip) {
				loadCommonTip ();
			}

			if (null != tip) {
				tip.setTipUIVisble (string.Empty, reason + string.Empty, null);
			}
		}
	}
	
	/// <summary>
	/// 读取通用提示框UI
	/// </summary>
	void loadCommonTip ()
	{
		// Finds the HomeOffice UI by the tag "homeoffice". If none exists, tip and homeoffice20
		// stay null and the next result tries again.
		GameObject o = GameObject.FindGameObjectWithTag ("homeoffice");
		
		if (null == o) {
			Debug.LogWarning ("  TAG_HOMEOFFICE UI不存在");
			return;
		}
		
		homeoffice20 = o.GetComponent<Homeoffice20> ();
		
		tip = homeoffice20.objCommonTips.GetComponent<UICommonTip> ();
		
		if (null == homeoffice20) {
			Debug.LogWarning (" homeoffice20 is still NULL  ,LianCaoBtnClick.cs  ");
		}
		
		if (null == tip) {
			Debug.LogWarning (" tip is still NULL  ,LianCaoBtnClick.cs  ");
		}
	}

	void OnClick ()
	{
		Debug.Log ("     LianCaoBtnClick     " + gameObject.name);
		
		doButtonClick ();
	}

	void doButtonClick ()
	{
		if (null == lianCaoPanel) {
			Debug.LogWarning ("  lianCaoPanel NULL ");
		}

		// Looked up once and reused for all later clicks.
		if (null == ctrl) {
			ctrl = lianCaoPanel.GetComponent<LianCaoCtrl> ();
		}
		
		// The object name picks the action. The suffixes 1, 2 and 3 match LianCaoCtrl's bar
		// indexes: buy, sell, and black-market buy. Min moves the bar and the quantity to the low
		// end; Max moves them to the high end.
		switch (gameObject.name) {
		case "Button1":
			// The callback is subscribed before the command is sent so the reply is not missed.
			// The first argument of cmdFoodDeal is the deal kind 0, 1 or 2, the same values that
			// DELA_FLAG uses.
			DParserSys_UI.getInstance ().handler += buyFoodCallBack;
			CMDHomeOffice.cmdFoodDeal (0, LianCaoCtrl.riceNumber);
			break;
		case "Button_Min1":
			ctrl.updateSliderBar (1, 0f);
			ctrl.updateSliderProgress (1, 0);
			break;
		case "Button_Max1":
			ctrl.updateSliderBar (1, 1f);
			ctrl.updateSliderProgress (1, 1);
			break;
		case "Button2":
			DParserSys_UI.getInstance ().handler += sellFoodCallBack;
			CMDHomeOffice.cmdFoodDeal (1, LianCaoCtrl.riceNumber);
			break;
		case "Button_Min2":
			ctrl.updateSliderBar (2, 0f);
			ctrl.updateSliderProgress (2, 0);
			break;
		case "Button_Max2":
			ctrl.updateSliderBar (2, 1f);
			ctrl.updateSliderProgress (2, 1);
			break;
		case "Button3":
			DParserSys_UI.getInstance ().handler += buyFoodBlackCallBack;
			CMDHomeOffice.cmdFoodDeal (2, LianCaoCtrl.riceNumber);
			break;
		case "Button_Min3":
			ctrl.updateSliderBar (3, 0f);
			ctrl.updateSliderProgress (3, 0);
			break;
		case "Button_Max3":
			ctrl.updateSliderBar (3, 1f);
			ctrl.updateSliderProgress (3, 1);
			break;
		}
	}

	//购买粮草
	void buyFoodCallBack (int h, int r, object msg)
	{
		// Unsubscribes first so it runs once per request. r == 0 counts as success; any other r
		// stores msg, cast to string, as the failure reason.
		DParserSys_UI.getInstance ().handler -= buyFoodCallBack;
		
		Debug.Log ("buyFoodCallBack " + r);
		
		DELA_FLAG = 0;
		
		if (r == 0) {
			rfalg = 0;
		} else {
			rfalg = 999;
			reason = (string)msg;
		}
	}

	//出售粮草
	void sellFoodCallBack (int h, int r, object msg)
	{
		DParserSys_UI.getInstance ().handler -= sellFoodCallBack;
		
		Debug.Log ("buyFoodCallBack " + r);
		
		DELA_FLAG = 1;

		if (r == 0) {
			rfalg = 0;
		} else {
			rfalg = 999;
			reason = (string)msg;
		}
	}

	//黑市购买粮草
	void buyFoodBlackCallBack (int h, int r, object msg)
	{
		DParserSys_UI.getInstance ().handler -= buyFoodBlackCallBack;
		
		Debug.Log ("buyFoodCallBack " + r);
		
		DELA_FLAG = 2;
		
		if (r == 0) {
			rfalg = 0;
		} else {
			rfalg = 999;
			reason = (string)msg;
		}
	}
}
