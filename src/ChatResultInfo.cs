/*
 * Holds one shared instance whose m is the latest received chat message, which
 * CtrlChatSevice.dealChatResult reads; setInstance replaces the whole instance.
 */
using UnityEngine;

public  class ChatResultInfo{
	public int	u;
	public int r;
	public int h;
	public ChatResult m ;
	
	
	private static ChatResultInfo instance = null;
	public static ChatResultInfo getInstance()
	{
		if(instance == null)
		{
			instance = new ChatResultInfo();
		}
		return instance;
	}
	
	
	
	public	static	void	setInstance(ChatResultInfo inst)
	{
		instance = inst;
	}
	
	public string tolog()
	{
		return string.Empty + m.tolog();
	}
}
