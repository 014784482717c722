/*
 * Receives billing and exit-dialog results as pipe-separated or flag strings and turns them into
 * game state. OnBillingResult stores a status code in CSPlayerValue.payResult and a readable word
 * in tips, which OnGUI draws only when DEBUG is set. doExitUICallBack clears ExitGame's exitFlag
 * and, for "1", also shuts billing down before exiting.
 */
using System;

using UnityEngine;

public interface CMCCVSImpl{
		void daojuBuy(string gid,string daoJuId);
		void doExitGame();
		void buyCallBack(int state);
		void ShowIexplore (string url);
}
public class SELMELINPayAndroid : MonoBehaviour {
	
	public static bool DEBUG=false;
	public static string tips=string.Empty;
	void OnGUI () {
		if (DEBUG)
				GUI.Label (new Rect (10, 10, 500, 300), tips);
	}
	
	
	/// <summary>
	/// Only the second '|' field is read: "x|1" gives SUCCESS, "x|2" FAILED, "x|3" CANCELLED; any
	/// other code leaves payResult unchanged and tips holding the raw string.
	/// </summary>
	public void OnBillingResult(string result)
	{
		Debug.Log ("BillingResult=" + result);
		tips = result;
		string[]resultArray =result.Split('|');
		if("3"==resultArray[1])
		{
			tips = "CANCELLED";
			CSPlayerValue.payResult="3";
		}
		else if("1"==resultArray[1])
		{
			tips = "SUCCESS";
			CSPlayerValue.payResult="1";
		}
		else if("2"==resultArray[1])
		{
			tips = "FAILED";
			CSPlayerValue.payResult="2";
		}
	}
	
	public void doExitUICallBack(string flag) {
		Debug.Log("            退出UI回调  "+flag);
		// Billing Exit runs before exitGame so the SDK is closed while the game is still alive;
		// values other than "1" and "0" change nothing.
		if(flag=="1")
		{
			ExitGame.getInstance().exitFlag = 0;
			CmBillingAndroid.Instance.Exit ();
			ExitGame.getInstance().exitGame();
		}
		else if(flag=="0")
		{
			ExitGame.getInstance().exitFlag = 0;
		}
	}
}
