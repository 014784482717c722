/*
 * Shows the exit prompt and the connection-lost prompt, and acts on the player's answer as a
 * UICommonListener. The shared static UICommonTip.FLAG records which prompt is open. doConfirm and
 * doCancel use it to choose between quitting the game and reconnecting the socket, then clear it
 * to 0.
 */
using UnityEngine;

public class ExitGame : UICommonListener
{
	const int F_EXITGAME = 1;//确认退出游戏
	public const int F_RESTART_SOCKET = 2;//重启socket
	public const int F_SELMELIN_EXIT_STYLE = 3;
	static ExitGame instance;
	
	public int exitFlag = 0;
	
	private ExitGame ()
	{
	}
	
	public static ExitGame getInstance ()
	{
		if (instance == null) {
			instance = new ExitGame ();
		}
		return instance;
	}
	//退出提示
	public void showExitGameTips (GameObject uiCommTipPanel)
	{
		if (Application.platform == RuntimePlatform.Android) {
			// exitFlag is set before the Android call and nothing in this class clears it, so
			// later presses only log.
			if(exitFlag == 0)
			{
				exitFlag = F_EXITGAME;
				CmBillingAndroid.Instance.ExitWithUICallBack ();			
			}
			else
			{
				Debug.Log(" 退出UI 已经激活");
			}
		} else {
			if(null == uiCommTipPanel)
			{
				return;
			}
			// FLAG is set before the tip is shown so the listener can tell this prompt apart from
			// the reconnect prompt.
			UICommonTip.FLAG = F_EXITGAME;
			UICommonTip tip = uiCommTipPanel.GetComponent<UICommonTip> ();
			tip.setTipUIVisble (string.Empty, "亲,您确定要退出游戏么?", getInstance ());
		}
	}
	
	//网络连接中断
	public void showNetWorkLossTips ()
	{
		UICommonTip.FLAG = F_RESTART_SOCKET;
		MainCityControl.showTips ("与服务器断开连接!\n是否重新连接?", this);
	}
	
	#region UICommonListener implementation

	public void doConfirm (int flag, object obj)
	{
		if (flag == F_EXITGAME) {
			Debug.LogWarning("退出游戏！！！");
			exitGame();
		} else if (flag == F_RESTART_SOCKET) {
			Debug.LogWarning("重启SOCKET！！！");
			CSPlayerValue.isPayOK = false;
			CSPlayerValue.isPayUpdateOK = false;
			NIOSocket.getInstance().reConnectSocket();
		}
		else if(flag == F_SELMELIN_EXIT_STYLE)
		{
			
		}
		UICommonTip.FLAG = 0;
		flag = 0;
	}

	public void doCancel ()
	{
		// Declining a reconnect closes the socket, while declining the exit prompt only clears the
		// flag.
		if (UICommonTip.FLAG == F_RESTART_SOCKET) {
			NIOSocket.getInstance ().close ();
		}
		UICommonTip.FLAG = 0;
	}
	#endregion

	public void exitGame ()
	{
		Debug.Log("退出游戏！！！exitGame");
		NIOSocket.getInstance ().close();//在手动调用退出前主动关闭socket网络
	
		Application.Quit ();
	}

}
