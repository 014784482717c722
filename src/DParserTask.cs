/*
 * Parses server replies for task and egg commands. doDataParser picks a parser by header code h.
 * Each parser turns the JSON in msg into a model through CaltenoJson, stores it in (or merges it
 * into) that model's static instance, and then raises handler with the header, the result code and
 * a message. A result code of 0 leaves the message null; any other code reads msg as a CommonError
 * and passes its text on. One shared parser is reached through getInstance, and listeners
 * subscribe to handler before replies arrive; with no listener the result is only logged.
 */
using UnityEngine;
//任务
public class DParserTask : DataParser
{
	/// <summary>
	/// Created on the first getInstance call and returned unchanged by every later call.
	/// </summary>
	private static DParserTask instance;
	public event DParserHandler handler;
	
	private DParserTask()
	{}
	public static DParserTask getInstance()
	{
		if (instance == null)
		{
			instance = new DParserTask();
			return instance;			
		}
		return instance;
	}
	
	/// <summary>
	/// h selects the parser; cmdType is not read here. Headers 44202, 44301 and 44302 share the
	/// full task load, so any of them replaces all stored task data.
	/// </summary>
	public override void doDataParser(int cmdType,int h,int r,string msg)
	{	
		Debug.Log("           解析       DParsetItem     ");
		switch(h)
		{
		case 44202:
			parserMainTask(h,r,msg);
			break;
		case 44201:
			parserClickedMainTask(h,r,msg);
			break;
		case 44101:
		case 44102:
			parserAcceptTask(h,r,msg);
			break;
		case 44103:
		case 44104:
			parserTaskGetReward(h,r,msg);
			break;
		case 44301:
		case 44302:
			parserMainTask(h,r,msg);
			break;
		case 90101:
			parserEGG(h,r,msg);
			break;
		case 90102:
			parserHitEGGReward(h,r,msg);
			break;
		default:
			Debug.LogWarning("DParserTask 无法解析 请添加此命令的解析方法 head:"+h);
			break;
		}
	}
	
	/// <summary>
	/// Replaces the stored Task_main outright; the partial replies for 44201 and 44101/44102 only
	/// patch fields of whatever this last stored.
	/// </summary>
	private void parserMainTask(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			Task_main tm = CaltenoJson.ToObject<Task_main>(msg);
			Task_main.setInstance(tm);
			Debug.Log(Task_main.getInstance().tolog());
		}
		else
		{
			re = "failed "+h;
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.getErrorMessage();
		}
		// Listeners are raised on both success and failure, so they must check r before reading
		// the stored model.
		if(handler!=null)
		{
			handler(h,r,re);
		}
		else
		{
			Debug.Log(" ERROR:DParsetItem parserMainTask   handler NULL");
		}
	}
	/// <summary>
	/// Merges only button and taskdto from the reply into the stored Task_main; every other field
	/// keeps its value from the last full load.
	/// </summary>
	private void parserClickedMainTask(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			Task_main tm = CaltenoJson.ToObject<Task_main>(msg);
			Task_main.getInstance().m.button=tm.m.button;
			Task_main.getInstance().m.taskdto = tm.m.taskdto;
			Debug.Log(Task_main.getInstance().tolog());
		}
		else
		{
			re = "failed "+h;
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.getErrorMessage();
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}
		else
		{
			Debug.Log(" ERROR:DParsetItem parserMainTask   handler NULL");
		}
	}
	/// <summary>
	/// Same merge as parserClickedMainTask plus imdonegold and canrecive, for both 44101 and 44102.
	/// </summary>
	private void parserAcceptTask(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			Task_main tm = CaltenoJson.ToObject<Task_main>(msg);
			Task_main.getInstance().m.button=tm.m.button;
			Task_main.getInstance().m.imdonegold = tm.m.imdonegold;
			Task_main.getInstance().m.canrecive = tm.m.canrecive;
			Task_main.getInstance().m.taskdto = tm.m.taskdto;
			Debug.Log(Task_main.getInstance().tolog());
		}else
		{
			re = "failed "+h;
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.getErrorMessage();
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParsetItem parserMainTask   handler NULL");
		}
	}
	/// <summary>
	/// Reward replies carry player totals rather than task data: gold goes through setGold, and the
	/// other two values are overwritten on the stored player.
	/// </summary>
	private void parserTaskGetReward(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			PlayerupdateInfoData p=CaltenoJson.ToObject<PlayerupdateInfoData>(msg);
			PlayerGameData.getInstance().setGold(p.m.playerupdateinfo.sys_gold,p.m.playerupdateinfo.user_gold);
			PlayerGameData.getInstance().m.player.jyungong = p.m.playerupdateinfo.jyungong;//军功
			PlayerGameData.getInstance().m.player.copper = p.m.playerupdateinfo.copper;

		}else
		{
			re = "failed "+h;
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.getErrorMessage();
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParsetItem parserMainTask   handler NULL");
		}
	}
	
	
	/// <summary>
	/// Replaces the stored EggInfo; a 90102 reply goes to EggRewardInfo instead and leaves EggInfo
	/// as it was.
	/// </summary>
	private void parserEGG(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			EggInfo einfo = CaltenoJson.ToObject<EggInfo>(msg);
			EggInfo.setInstance(einfo);
			Debug.Log(EggInfo.getInstance().tolog());
		}else
		{
			re = "failed "+h;
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.getErrorMessage();
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParsetItem parserMainTask   handler NULL");
		}
	}
	private void parserHitEGGReward(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			EggRewardInfo einfo = CaltenoJson.ToObject<EggRewardInfo>(msg);
			EggRewardInfo.setInstance(einfo);
			Debug.Log(EggRewardInfo.getInstance().tolog());
		}else
		{
			re = "failed "+h;
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.getErrorMessage();
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParsetItem parserMainTask   handler NULL");
		}
	}
	/// <summary>
	/// Listener signature: header code, result code (0 on success) and a message string, null on
	/// success in this class.
	/// </summary>
	public delegate void DParserHandler(int h,int r, object obj);
}
