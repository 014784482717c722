/*
 * Represents one chat or system message and turns it into display text. toCharSequenceMsg picks a
 * format from the category and the sender, and along the way it fills categoryStr and may
 * overwrite reciver. getChannelColor supplies the color tag that callers place in front. Category
 * labels come from Chat.channelName, indexed by category minus one.
 */
using System;


public class ChatResult {
	
	private	const char	SEP_SEP = '|';
	/// <summary>
	/// 消息体 
	//如果此消息是 聊天消息 
	//规则如下    消息名称 &#124 消息等级 &#124 消息id   { 类型 &#124 装备/道具/武将名  &#124 etype/arm/tbaps/name ) }
	//			+ 发送信息
	//}
	/// </summary>
	public string message;
	public	string message_good_preffix;	//前缀
	public	string goods_name;
	public	int	goods_quality;
	public int	goods_id;
	public	string message_good_surffix;	//后缀
	
	/// <summary>
	/// 发送者
	/// </summary>
	public string sender;
	
	/// <summary>
	/// 是否为triggerlink
	/// </summary>
	public bool isClickAble;
	
	
	public int powerid;

	public int armyid;
	

	public int playerid;

	/// <summary>
	/// 消息类型
	/// </summary>
	public int category;

	/// <summary>
	///消息类型标签
	/// </summary>
	public string categoryStr;

	/// <summary>
	/// 接收者
	/// </summary>
	public string reciver;
	
	
	
	public int callBackFlag = -1;
	
	public ChatResult()
	{
		isClickAble = false;
		callBackFlag = -1;
	}
	
	
	
	//来自系统的聊天消息
	public static string CHANNEL_SYS = "系统";
	
	static string  formatCommon = "[{0}] {1}:{2}";
	static string  formatPersonChat = "[私聊] {0} 对[{1}] 说:{2}";
	static string  formatSystem = "[系统] {0}";
	static string  formatSystem_GoodInfo = "[000000][系统] {0}[-][{1}][{2}][-]{3}";
	
	public string tolog()
	{
		return "\t\tsender:" + sender + " category:" + category + "  reciver:" + reciver + " msg: " + message;
	}
	
	
	
	/// <summary>
	/// Returns a bracketed color tag that UILabel renders, such as [ffff00] for category 2; area
	/// and any unknown category get white.
	/// </summary>
	public static string getChannelColor(int channel)
	{
		string flag = "[ffffff]";	
		switch(channel){
		case IChatConst.CATEGORY_PERSON:
			flag = "[E78035]";
			break;
		case IChatConst.CATEGORY_ALL:
			flag = "[ffff00]";
			break;
		case IChatConst.CATEGORY_COUNTRY:
			flag = "[61E790]";
			break;
		case IChatConst.CATEGORY_AREA:
			flag = "[ffffff]";
			break;
		case IChatConst.CATEGORY_LEGION:
			flag = "[4E8AE5]";
			break;
		case IChatConst.CATEGORY_GROUP:
			flag = "[C9CC65]";
			break;
		default:
			flag = "[ffffff]";
			break;
		}
		return	flag;
	}
	
	/// <summary>
	///   根据类型获取 标签描述
	/// </summary>
	/// <returns></returns>
	public string getCatagoryDes()
	{
		// Categories 1..7 read channelName[category - 1], e.g. 3 gives entry 2; any other value,
		// including the system categories from 8 up, gives the system label.
		if(category > 0 && category <= 7 && Chat.channelName != null){
			return Chat.channelName[category - 1];
		}
		return CHANNEL_SYS;
	}
	
	public static string getCatagoryDes(int category)
	{
		if(Chat.channelName != null && category > 0 && category <= 7){
			return Chat.channelName[category - 1];
		}
		return CHANNEL_SYS;
	}  
	
	/// <summary>
	/// 分割 系统通知 信息的 方法 
	// 规则如下    消息名称 | 消息等级 | 消息id   { 类型 | 装备/道具/武将名  | etype/arm/tbaps/name\id\playerid\playername\ros }
	//			+ 发送信息
	//}
	/// 
	public static string[] spilt(string dat)
	{
		string data =  dat;
		string[] items = null;
		if(data != null){
			// A null string gives null rather than an empty array; a string without '|' gives a
			// one-element array.
			items = data.Split(SEP_SEP);
		}
		return  items;
	}
	
	//最后输出的 语句
	public  string toCharSequenceMsg()
	{
		string info = string.Empty;
		// Sets categoryStr as a side effect on every call.
		categoryStr =  this.getCatagoryDes();
		
		if(category == IChatConst.CATEGORY_PERSON)
		{	//私聊信息
			// An empty receiver is replaced in the field itself, so later calls see the
			// substituted word.
			if(reciver == null || reciver.Length <= 0)
			{
				reciver = "您";
			}
			// Messages sent by the local player show the second-person word in place of the
			// sender's name.
			if(sender != null && sender  == PlayerGameData.getInstance().m.player.playername){
				info = string.Format(formatPersonChat,"您" ,reciver, message);
			}else{
				info = string.Format(formatPersonChat,sender ,reciver, message);
			}
		}else if(category > 7 
				&& category < IChatConst.CATEGORY_SYSTEM_PERSON)
		{	//系统消息  作用于 玩家自己　客户端
			// Categories 8..14 land in this branch; 15 and above fall through to the later
			// branches.
			if(message != null)
			{
				//分割判断
				int index1 = message.IndexOf("{");
				int index2 = message.IndexOf("}");
				// An item link needs a '{' after position 0 followed by a '}'. For "Got
				// {Sword|3|101}!" the head is "Got ", the inner part is "Sword|3|101" and the tail
				// is "!". A brace at position 0, or a '}' before the first '{', gives a plain
				// system line instead.
				if(index1 > 0 && index2 > 0 && index1 < index2
					&& index2 < message.Length)
				{
					//获取 物品信息
					string m = message.Substring(index1 + 1 , index2 - index1 - 1);
					
					//获取头部信息
					string h = message.Substring(0, index1);
					
					//获取尾部信息
					string l = message.Substring(index2 + 1);
					
					string n = string.Empty;
					int q = 0;
					
					int id = -1;
					string[] temp =  spilt(m);
					// The fields are name, quality and id; fewer than three leave the name empty
					// and the quality at 0.
					if(temp != null && temp.Length >= 3)
					{
						foreach(string s in temp)
						{
							n = temp[0];
							q = int.Parse(temp[1]);
							id = int.Parse(temp[2]);
						}
					}
					
					// The quality picks the color tag placed before the item name.
					string iq = GoodEquip.getStringColorOfEquipByQuality(q);
					info = string.Format(formatSystem_GoodInfo,h,iq,n,l);
					
				}else{ //系统广播
					info = string.Format(formatSystem , message);
				}
			}
			
		}else if(category == IChatConst.CATEGORY_ALL
				|| category == IChatConst.CATEGORY_COUNTRY
				|| category == IChatConst.CATEGORY_LEGION)
		{   //全区
			// Categories 2, 3 and 5 use the common format even when the sender is the system
			// label.
			info = string.Format(formatCommon , categoryStr, sender , message);
		}else if(sender != null && sender == CHANNEL_SYS)  
		{	//来自系统的消息
			info = string.Format(formatSystem , message);
		}else
		{	//其它的消息
			// Categories 4, 6 and 7, and any category from 15 up, land here unless the sender is
			// the system label.
			info = string.Format(formatCommon , categoryStr , sender , message);
		}
		return info;
	}
}
