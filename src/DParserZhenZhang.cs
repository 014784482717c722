/*
 * Parses server replies for camp commands. doDataParser dispatches on header code, each parser
 * stores the deserialized model in its static instance, and handler receives the header, the
 * result code and a message.
 */
using UnityEngine;

/**
 * DParserZhenZhang 解析阵帐数据
 */
public class DParserZhenZhang : DataParser {

	private static DParserZhenZhang instance;
	public event DParserHandler handler;// 阵帐相关的操作
	private DParserZhenZhang ()
	{}
	public static DParserZhenZhang getInstance()
	{
		if (instance == null)
		{
			instance = new DParserZhenZhang();
			return instance;			
		}
		return instance;
	}
	
	/// <summary>
	/// Headers 33101, 34100 and 33105 all go to getPKResult and overwrite the same FightModel.
	/// </summary>
	public override void doDataParser(int cmdType,int h,int r,string msg)
	{
		Debug.Log("      解析   DParserZhenZhang     ");
		switch (h)
		{
		case 33200:
			parserZZInfo(h,r,msg);
			break;
		case 33100:
			parserArmyInfo33100(h,r,msg);
			break;
		case 33101:
		case 34100:
		case 33105:
			getPKResult(h,r,msg);
			break;
		case 33104:
	  		getReportList(h,r,msg);
			break;
		default:
			Debug.LogWarning(" 无法解析 请添加此命令的解析方法 head:"+h);
			break;
		}
	}
	/// <summary>
	/// On failure the message is the fixed text "failed 32200", and msg is not read as CommonError,
	/// unlike the other parsers here. On success the message is empty rather than null.
	/// </summary>
	private void parserZZInfo(int h,int r,string msg)
	{
		string re = string.Empty;
		if(r==0)
		{
			Debug.Log(msg);
			PowerMapList civil= CaltenoJson.ToObject<PowerMapList>(msg);
			
			PowerMapList.setInstance(civil);
			
			
		}else
		{
			re = "failed 32200";
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserZhenZhang parserZZInfo   handler NULL");
		}
	}
	
	private void parserArmyInfo33100(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			ArmyInfoOfPower armyInfo = CaltenoJson.ToObject<ArmyInfoOfPower>(msg);
			ArmyInfoOfPower.setInstance(armyInfo);
			Debug.Log(string.Empty+ArmyInfoOfPower.getInstance().tolog());
		}else
		{
			re = "failed 33100";
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserZhenZhang parserArmyInfo33100   handler NULL");
		}
	}
	/*
	 * 发起攻击后的结果
	 */
	private void getPKResult(int h,int r,string msg)
	{
		// On failure, listeners for all three headers receive the CommonError message.
		string re = null;
		if(r==0)
		{
			FightModel fm = CaltenoJson.ToObject<FightModel>(msg);
			FightModel.setInstance(fm);
			Debug.Log(FightModel.getInstance().tolog());
		}else
		{
			re = "failed 33101";
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserZhenZhang getPKResult   handler NULL");
		}
	}
	
	/// <summary>
	/// Replaces the stored PKReportList with the report list from a 33104 reply.
	/// </summary>
	private void getReportList(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			PKReportList prList= CaltenoJson.ToObject<PKReportList>(msg);
			PKReportList.setInstance(prList);
			Debug.Log(PKReportList.getInstance().tolog());
		}else
		{
			re = "failed 33104";
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserZhenZhang getPKResult   handler NULL");
		}
	}
	public delegate void DParserHandler(int h,int r, object obj);
}
