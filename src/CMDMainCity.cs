/*
 * Static helpers that each build a Command from a numeric code, the current NIOSocket.uid, a
 * string-array payload and a fourth integer, then send it through the NIOSocket singleton. Each
 * method runs on its own and keeps no state between calls.
 */
using UnityEngine;

public class CMDMainCity
{

	public CMDMainCity ()
	{
	}
	
	public static void cmd11102 ()
	{
		// A command with no arguments still sends a one-element array holding an empty string, not
		// an empty array.
		string[] strs = { "" };
		int uid = NIOSocket.uid;
		Command cd = new Command (11102, uid, strs, 0);
		NIOSocket.getInstance ().send (cd);
	}
	
	/*
	 * 建筑数据更新
	 */
	public static void cmdUpdate12200 ()
	{
		string[] strs = { "" };
		int uid = NIOSocket.uid;
		Command cd = new Command (12200, uid, strs, 0);
		NIOSocket.getInstance ().send (cd);
	}
	
	public static void cmdUpdateBuild (int buildid)
	{
		// Concatenating with "" turns the number into its decimal text, so a buildid of 42 is sent
		// as "42".
		string[] strs = { "" + buildid };
		int uid = NIOSocket.uid;
		// The fourth argument here is 12200, the same code that cmdUpdate12200 sends on its own.
		Command cd = new Command (12100, uid, strs, 12200);
		NIOSocket.getInstance ().send (cd);
	}

	public static void cmdChangeGuideStep (int step)
	{
		string[] strs = { "" + step };
		int uid = NIOSocket.uid;
		Command cd = new Command (10201, uid, strs, 0);
		NIOSocket.getInstance ().send (cd);
	}
	
	public static void cmdVadNickName (string name)
	{
		string[] strs = { "" + name };
		int uid = NIOSocket.uid;
		Command cd = new Command (11100, uid, strs, 10100);
		NIOSocket.getInstance ().send (cd);
	}

	public static void cmdSelectGeneral (string solderid, int clickedid, string name)
	{
		// The payload order is soldier id, clicked id, then name, and all three are sent as text.
		string[] strs = { solderid + "", clickedid + "", "" + name};
		int uid = NIOSocket.uid;
		Command cd = new Command (11101, uid, strs, 10100);
		NIOSocket.getInstance ().send (cd);
	}
	
	public static void cmdDailyRewardInit ()
	{
		string[] strs = { "" };
		int uid = NIOSocket.uid;
		Command cd = new Command (71101, uid, strs, 0);
		NIOSocket.getInstance ().send (cd);
	}
	public static void cmdDailyRewardRequest ()
	{
		string[] strs = { "" };
		int uid = NIOSocket.uid;
		Command cd = new Command (71102, uid, strs, 0);
		NIOSocket.getInstance ().send (cd);
	}
}
