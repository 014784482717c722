/*
 * Shows the player's resources in child labels and keeps them in step with payments. Other code
 * sets static flags, and Update polls them every frame: isUpdate or a returned 11102 reply
 * triggers setData, which writes each label by its name. A payResult of "1" shows a success tip,
 * sets isPayOK and sends command 11102 with cmdCallBack subscribed once. compareData checks the
 * new data against local values. If nothing rose, it sets mFlag, and Update then schedules a
 * resend after five seconds.
 */
using UnityEngine;

public class CSPlayerValue : MonoBehaviour
{
		/// <summary>
		/// The labels are gathered once in Start, so labels added to the hierarchy later are never
		/// updated.
		/// </summary>
		private UILabel[] labs;
	
		public static bool isUpdate = false;
		
		public static bool isPayOK = false;
		public static bool isPayUpdateOK = false;
		/// <summary>
		/// compareData sets this to 999 when a payment has not yet shown up in the data. Update
		/// resets it to 0 and schedules payUpdate.
		/// </summary>
		private static int mFlag = 0;
		/// <summary>
		/// cmdCallBack sets this, and Update consumes it and sets -1. When a reply has h 11102 and
		/// r 1, the value ends as 1, so that reply triggers no refresh.
		/// </summary>
		private static int rflag = 0;
		
		private const string LAB_LabelCopper = "LabelCopper";
		private const string LAB_LabelFood = "LabelFood";
		private const string LAB_LabelForce = "LabelForce";
		private const string LAB_LabelLevel = "LabelLevel";
		private const string LAB_LabelSeason = "LabelSeason";
		private const string LAB_LabelName = "LabelName";
		private const string LAB_LabelGold = "LabelGold";
		private const string LAB_LabelJyungong = "LabelJyungong";
		private const string LAB_LabelPresitge = "LabelPresitge";
		private const string LAB_LabelToken = "LabelToken";//军令
		private const int F_INIT_PLAYER = 11102;
		
		private const string R_SUCCESS = "支付成功,到账号为1-5分钟";//到账号为1-5分钟
		private const string R_FAILED = "支付失败";
		private const string R_CANCELLED = "用户取消操作";
		/// <summary>
		/// The codes are "1" success, "2" failure and "3" cancellation. Each is reset to "0" after
		/// its tip is shown, and any other value is ignored.
		/// </summary>
		public static string payResult = "0";//Android 支付返回码
		
		private static string reason = "";
		//初始

		void Start ()
		{
				Debug.Log ("CSPlayerValue-Start");
				
				if (labs == null) {
						labs = gameObject.GetComponentsInChildren<UILabel> ();
				}
			
				if (labs != null) {
						Debug.Log ("LABEL have:" + labs.Length);
				}
		
						if (PlayerGameData.getInstance () != null && PlayerGameData.getInstance ().m != null) {
								
								string gName = "iconGeneral";
								UISprite[] spris = gameObject.GetComponentsInChildren<UISprite> ();
								for (int i = 0; i < spris.Length; i++) {
										if (spris [i].gameObject.name == gName) {
												// The generalpic values "zhengbing" and "wuna" are
												// both shown as the "qiantao" sprite. Any other
												// value is used directly as the sprite name.
												if (PlayerGameData.getInstance ().m.player.generalpic == "zhengbing" || PlayerGameData.getInstance ().m.player.generalpic == "wuna") {
														spris [i].spriteName = "qiantao";
												} else {
														spris [i].spriteName = PlayerGameData.getInstance ().m.player.generalpic;
												}
												break;
										}
										spris [i] = null;
								}
						gName = null;
						spris = null;
						}	
		
				
				// Flagging an update here makes the first Update call fill the labels.
				updatePlayerInfo ();
		}
		//设置数据


		public static void updatePlayerInfo ()
		{
				isUpdate = true;
				CSUIDragMapControl.isLoaded = true;
		}
		
		void Update ()
		{
				// Both triggers are cleared before setData runs, so one request causes one
				// refresh.
				if (isUpdate || rflag == F_INIT_PLAYER) {						
						isUpdate = false;
						rflag = -1;
						setData ();
						//判断是否 同步数据 成功
						if (isPayUpdateOK) {							
								isPayOK = false;
								isPayUpdateOK = false;
								MainCityControl.showTips ("购买道具成功!");						
						}
				}
		
				if (mFlag > 0) {
						mFlag = 0;
						// Invoke calls payUpdate on this component by name after five seconds.
						// mFlag is reset first, so one request schedules one call.
						Invoke ("payUpdate", 5);
				}
				
				doAndroidPayResult ();
		}
		
		private void doAndroidPayResult ()
		{
				if (payResult == "1") {			//支付成功			
						payResult = "0";
						MainCityControl.showTips (R_SUCCESS);
						setTrigger ();
				} else if (payResult == "2") {
						payResult = "0";
						MainCityControl.showTips (R_FAILED);
				} else if (payResult == "3") {
						payResult = "0";
						MainCityControl.showTips (R_CANCELLED);
				}
		}
		
		
		
		
		
		
		public static void setTrigger ()
		{
				isPayOK = true;
				updatePlayerInfoByCMD ();
		}
		
		private void payUpdate ()
		{			
				updatePlayerInfoByCMD ();
		}

		//比较1个是否 服务器重新发消息获得
		public static int compareData (PlayerGameData pgd)
		{
	
				// After a payment, gold, copper, jyungong and prestige are compared. Any value in
				// pgd strictly greater than the local one counts as success. flagp keeps the last
				// field that rose, so if gold and prestige both rose it is 4. When nothing rose,
				// the method returns -1 and a resend is scheduled.
				if (isPayOK) {
						int flagp = 0;

						bool isPayb = true;
						PlayerGameData pgdlocal = PlayerGameData.getInstance ();
						if (pgd.getGold () > pgdlocal.getGold ()) {
								isPayb = false;
								flagp = 1;
						}
						if (pgd.m.player.copper > pgdlocal.m.player.copper) {
								isPayb = false;
								flagp = 2;
						}
						if (pgd.m.player.jyungong > pgdlocal.m.player.jyungong) {
								isPayb = false;
								flagp = 3;
						}
						if (pgd.m.player.prestige > pgdlocal.m.player.prestige) {
								isPayb = false;
								flagp = 4;
						}
			
						if (isPayb) {//没改变// 再次请求
								mFlag = 999;
								isPayUpdateOK = false;
								GZPayControl.tips = System.DateTime.Now.ToString () + "   再次请求   =" + flagp;
								return -1;
						} else {  //改变了 同步成功
								isPayOK = false;
								isPayUpdateOK = true;
								mFlag = 0;
								GZPayControl.tips = "同步数据成功   =" + flagp;
								// isPayOK is cleared and then set again, so it is true when this
								// branch returns.
								isPayOK = true;
								return 0;
						}
						
				} else {//同步数据 
						mFlag = 0;
						isPayUpdateOK = false;
						return 0;
				}
		}
		
		public void setData ()
		{
				PlayerGameData pgd = PlayerGameData.getInstance ();
				PlayerData player = null;
				if (pgd != null && pgd.m != null && pgd.m.player != null) {
						player = pgd.m.player;
				} else {
						return;
				}		
		
				if (player != null) {
						if (labs != null) {
								foreach (UILabel label in labs) {
										setLabelData (label, player);
								}
						}
				}
				
		
		}
	
		private void setLabelData (UILabel label, PlayerData player)
		{
				if (null == label || player == null) {
						return;
				}
				string maxCopper = "";
				string maxFood = "";
				string maxForce = "";
				Limitvalue limitvalue = PlayerGameData.getInstance ().m.limitvalue;
				if (limitvalue != null) {
						// If these limits are integers, the division truncates, so 25500 displays
						// as "25k".
						maxCopper = limitvalue.maxcoin / 1000 + "k";
						maxFood = limitvalue.maxfood / 1000 + "k";
						maxForce = limitvalue.maxforce / 1000 + "k";
				}
			
				switch (label.name) {
				case LAB_LabelCopper:
						label.text = player.copper + "";
						break;
				case LAB_LabelFood:
						label.text = player.food + "/" + maxFood;
						break;
				case LAB_LabelForce:
						label.text = player.forces + "/" + maxForce;
						break;
				case LAB_LabelLevel:
						label.text = "" + player.playerlevel;
						break;
				case LAB_LabelSeason:
						label.text = PlayerGameData.getInstance ().getSeason ();
						break;
				case LAB_LabelName:
						label.text = player.playername;
						break;					
	           case LAB_LabelGold:
						label.text = PlayerGameData.getInstance ().getGold ()+"";
						break;					
					case LAB_LabelJyungong:
						label.text =player. jyungong+"";
						break;
					case LAB_LabelPresitge:
						label.text =player.prestige+"";
						break;
					case LAB_LabelToken://军令
						label.text =player.token+"/"+player.maxtoken;
						break;
					case "LabelFoodTitle":
						label.text ="粮草";
						break;
					case "LabelForceTitle":
						label.text ="兵力";
						break;
					case "LabelTokenTitle":
						label.text ="军令";
						break;
				}
		}
		
	/*
	 * cmd
	 * 
	 * */
		public static void updatePlayerInfoByCMD ()
		{
				// Each call adds a handler, and each callback removes one. Two calls before a
				// reply leave two subscriptions, which need two callbacks to clear.
				DParserUser.getInstance ().handler += new DParserUser.DParserHandler (cmdCallBack);
				CMDMainCity.cmd11102 ();
		}
		//网关消息回调方法 用于解析
	
		
		public static void cmdCallBack (int h, int r, object obj)
		{
				Debug.Log ("  11102 cmdCallBack  h:" + h);
				// Delegates of the same static method compare equal, so a fresh delegate instance
				// removes the one that was added.
				DParserUser.getInstance ().handler -= new DParserUser.DParserHandler (cmdCallBack);
				if (h == F_INIT_PLAYER) {
						rflag = F_INIT_PLAYER;
				}
				if (r == 1) {
						rflag = 1;
						// The cast throws InvalidCastException when a reply with r equal to 1
						// carries an object that is not a string.
						reason = (string)obj;
				}
		}
}
