/*
 * Sends ranking list requests to the server. Every method builds four string parameters, in order
 * a nation, a page, the MAX_LINES page size and a zero. It wraps them with NIOSocket.uid in a
 * Command and passes that to the shared NIOSocket instance. Weiwang, level and legion requests
 * differ only in the first command code (46304, 46305 and 46302). Overloads without a page or
 * nation send 0 for them.
 */
using UnityEngine;
 
public class CMDRankList{
	/// <summary>
	/// Page size sent with every request. DengJi and JunTuan1 place the rows of page m starting at
	/// index m*10, so they rely on this staying 10.
	/// </summary>
	private static int MAX_LINES = 10; 
		// 威望排行初始化
	public static void cmdWeiWangInit(){
		string[]tArr = new string[] {""+0, ""+0, ""+MAX_LINES,""+0};
		int userid =  NIOSocket.uid;
		Command command = new Command(46304, userid, tArr, 46304 );
		NIOSocket.getInstance().send(command);
	}
	public static void cmdWeiWangInit(int page){
		string[]tArr = new string[] {""+0, ""+page, ""+MAX_LINES, ""+0};
		int userid =  NIOSocket.uid;
		Command command = new Command(46304, userid, tArr, 46304 );
		NIOSocket.getInstance().send(command);
	}
	public static void cmdWeiWangInit(int page, int nation){
		string[]tArr = new string[] {""+nation, ""+page, ""+MAX_LINES, ""+0};
		int userid =  NIOSocket.uid;
		Command command = new Command(46304, userid, tArr, 46304 );
		NIOSocket.getInstance().send(command);
	}
	
	// 等级排行初始化
	public static void cmdLevelInit(){
		string[]tArr = new string[] {""+0, ""+0, ""+MAX_LINES,""+0};
		int userid =  NIOSocket.uid;
		// The first code selects the ranking and is the value the panels' callbacks compare
		// against. The last argument is 46304 in all nine methods.
		Command command = new Command(46305, userid, tArr, 46304 );
		NIOSocket.getInstance().send(command);
	}
	public static void cmdLevelInit(int page){
		string[]tArr = new string[] {""+0, ""+page, ""+MAX_LINES, ""+0};
		int userid =  NIOSocket.uid;
		Command command = new Command(46305, userid, tArr, 46304 );
		NIOSocket.getInstance().send(command);
	}
	public static void cmdLevelInit(int page, int nation){
		string[]tArr = new string[] {""+nation, ""+page, ""+MAX_LINES, ""+0};
		int userid =  NIOSocket.uid;
		Command command = new Command(46305, userid, tArr, 46304 );
		NIOSocket.getInstance().send(command);
	}
	
	// 军团排行初始化
	public static void cmdLegionInit(){
		string[]tArr = new string[] {""+0, ""+0, ""+MAX_LINES,""+0};
		int userid =  NIOSocket.uid;
		Command command = new Command(46302, userid, tArr, 46304 );
		NIOSocket.getInstance().send(command);
	}
	public static void cmdLegionInit(int page){
		string[]tArr = new string[] {""+0, ""+page, ""+MAX_LINES, ""+0};
		int userid =  NIOSocket.uid;
		Command command = new Command(46302, userid, tArr, 46304 );
		NIOSocket.getInstance().send(command);
	}
	public static void cmdLegionInit(int page, int nation){
		string[]tArr = new string[] {""+nation, ""+page, ""+MAX_LINES, ""+0};
		int userid =  NIOSocket.uid;
		Command command = new Command(46302, userid, tArr, 46304 );
		NIOSocket.getInstance().send(command);
	}
		
				
		
}
