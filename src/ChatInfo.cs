/*
 * Holds the chat history shared by the whole process, newest first, and sends outgoing chat text
 * to the server as a Command over NIOSocket.
 */
using UnityEngine;


/**
 * 聊天信息
 */
public class ChatInfo {
	
	private static System.Collections.Generic.List<ChatResult> chatMessage;
	
	public	static System.Collections.Generic.List<ChatResult>  getMessageList()
	{

		if(chatMessage == null)
		{
			chatMessage = new System.Collections.Generic.List<ChatResult>();
		}
		
		return chatMessage;
	}
	
	public static void addChatResult(ChatResult cr)
	{
		if(chatMessage == null)
		{
			chatMessage = new System.Collections.Generic.List<ChatResult>();
		}
		
		
		if(chatMessage != null)
		{
			// Inserting at 0 keeps the newest message first, so CtrlChatList draws it as row 0.
			chatMessage.Insert(0,cr);
		}
		
	}
	
	public static void cmdSend(string sender,string message,string category,string reciver)
	{
		if(message != null && message.Length > 0)
		{
			// Removes every space character, e.g. "hi there" becomes "hithere".
			message= message.Replace(" ", string.Empty);//去除空格
		}
		
		
		string[] tt = new string[]{sender,message,category,reciver};
		int ii = NIOSocket.uid;

		
		// CtrlChatSevice.Update waits for the same code, 10103, in rflag.
		Command cmd = new Command(10103,ii,tt,10100);
		NIOSocket.getInstance().send(cmd);
	}
}
