/*
 * Numbers the chat categories shared by the chat classes. Values 1 to 6 are the user channels and
 * index Chat.channelName after subtracting one; 7 has no constant but serves as the show-all
 * filter; 8 and up mark notice and system messages.
 */
using UnityEngine;
/// 聊天静态常量
public class IChatConst {
	
	public	const int CATEGORY_PERSON	=	1;
	public	const int CATEGORY_ALL		=	2;
	public	const int CATEGORY_COUNTRY	= 3;
	public	const int CATEGORY_AREA		=	4;
	public	const int CATEGORY_LEGION	= 5;
	public	const int CATEGORY_GROUP	=	6;
	public	const int CATEGORY_NOTICE	= 8;
	public	const int CATEGORY_CAMPAIGN =	9;
	
	
	/// <summary>
	/// toCharSequenceMsg formats 8 to 14 as system lines; 15 and above use the later branches.
	/// </summary>
	public	const int CATEGORY_SYSTEM_ALL		= 12;
	public	const int CATEGORY_SYSTEM_COUNTRY	=13;
	public	const int CATEGORY_SYSTEM_AREA		=14;
	public	const int CATEGORY_SYSTEM_PERSON	=15;
	public	const int CATEGORY_SYSTEM_LEGION	=16;
	public	const int CATEGORY_SYSTEM_CAMPAIGN	= 19;
	
}
