/*
 * Receives chat results from DParserSys's handlerChat event and passes them to the frame loop
 * through static fields: the callback stores the reported code in rflag, and Update checks it each
 * frame. Code 10103 adds the latest message from ChatResultInfo to ChatInfo, then either refreshes
 * the open panel or shows a toast; code 1 shows the stored reason in the common tips dialog.
 */
using UnityEngine;

public class CtrlChatSevice : MonoBehaviour {
	
	/// <summary>
	/// Static, so all instances share one pending code; only the last code set before the next
	/// Update is handled.
	/// </summary>
	private static int rflag = -1;
	
	private static string reason = string.Empty;
	
	void Start () 
	{
		// Subscribes only when the event has no handler yet; setChatCallBack below adds the
		// handler without that check.
		if(DParserSys.getInstance().isChatHandlerNull()){
			DParserSys.getInstance().handlerChat += chatCallBack;	
		}
		
		UnityEngine.Debug.Log("***********************CtrlChatSevice**********************");
		
	}
	
	public void setChatCallBack(){
		DParserSys.getInstance().handlerChat += chatCallBack;
		UnityEngine.Debug.Log("***********************CtrlChatSevice**setChatCallBack********************");
	}
	private void chatCallBack(int h,int r,System.Object obj)
	{
		UnityEngine.Debug.Log(h + "  *****chatCallBack  in CtrlChatSevice.cs");
		rflag = h;
		// A result of 1 overrides the code, so an error report is handled as one whatever h was.
		if( r == 1)
		{
			rflag = 1;
			reason = (string)obj;
		}
	}
	
	void Update () 
	{
		if(rflag == 10103)
		{
			// Reset before handling so each code is processed once.
			rflag = -1;
			dealChatResult();
		}
		
		if(rflag == 1){    ///  异常处理
			rflag = -1;
			
			if(null != MainCityControl.objCommonTips){
				UICommonTip cTip = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
				cTip.setTipUIVisble(string.Empty,string.Empty + reason,null);
			}
		}
	}
	
	
	private void dealChatResult()
	{
		ChatResult cr = ChatResultInfo.getInstance().m;
		
		if(cr != null)
		{
			ChatInfo.addChatResult(cr);
		}
		UnityEngine.Debug.Log("     Chat.isShowing:" + Chat.isShowing);
		
		if(Chat.isShowing == true)
		{
			if(isChatUIActivate())
			{
				// Finds the panel through its ChatPanel tag.
				GameObject objChatUI = GameObject.FindGameObjectWithTag("ChatPanel");
				Chat ctrlChat = objChatUI.GetComponent<Chat>();
				if(null != ctrlChat)
				{
					CtrlChatList ccl = ctrlChat.objChatList.GetComponent<CtrlChatList>();
					ccl.setAdapter();
				}else{
					UnityEngine.Debug.Log("ERROR  chat NULL , can not update chatresult ");
				}
			}
		}else{
			//提示新消息
			ToastLabel toastLabel = getChatLabel();
			if(null != toastLabel)
			{
				toastLabel.startToastChat(ChatResult.getChannelColor(cr.category) + cr.toCharSequenceMsg());
			}else
			{
				UnityEngine.Debug.LogWarning("  ToastLabel NULL  , in CtrlChatSevice.cs");
			}
			
		}
	}
	
	private bool isChatUIActivate()
	{
		// Returns true in every case, so dealChatResult refreshes the list whenever Chat.isShowing
		// is true.
		return true;
	}
	
	private ToastLabel getChatLabel()
	{
		GameObject objToast = GameObject.FindGameObjectWithTag("labeltoast");
		if(null != objToast)
		{
			return objToast.GetComponent<ToastLabel>();
		}
		return null;
	}
}
