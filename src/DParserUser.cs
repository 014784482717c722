/*
 * Parses server replies for player-related commands. doDataParser dispatches by header code, and
 * each parser deserializes msg with CaltenoJson. On success it either replaces a model's static
 * instance or patches fields of PlayerGameData or PlayerCitys. It then raises handler with the
 * header, the result code and a message. Most parsers wrap deserialization in try/catch and turn
 * an exception into result code 1 with a "Failed:" message, so listeners see parse errors the same
 * way as server errors.
 */
using UnityEngine;
using System;//用户操作
public class DParserUser : DataParser {
	private static DParserUser instance;
	public event DParserHandler handler;// 操作

	private DParserUser ()
	{}
	public static DParserUser getInstance()
	{
		if (instance == null)
		{
			instance = new DParserUser();
			return instance;			
		}
		return instance;
	}

	/// <summary>
	/// Header 41302 is matched but does nothing, so no listener is raised for it. Headers 11300 and
	/// 11303 share the cost parser.
	/// </summary>
	public override void doDataParser(int cmdType,int h,int r,string msg)
	{
		Debug.Log("      解析   DParserUser     h:"+h);
		switch (h)
		{
		case 11102:
			getUserInfo(h,r,msg);
			break; 
		case 14105:
			{
			parser14105(h,r,msg);
		}
			break;
		case 12400:
			 parserZhenShou12400(h,r,msg);
			break;
		case 14103:
			{
				parserShuCheng(h,r,msg);
			}
			break;
		case 12300:
			{
				parserShengGuang(h,r,msg);
			}
			break;
		case 13100:
			parserLianCao (h, r, msg);
			break;
		case 41302:
			break;
		case 11300:
		case 11303:
			//feed back updateinfo ,cost
			clearCDCost(h,r,msg);
			break;
		case 11301:
			//feedback  full updateinfo
			clearCDConfirm(h,r,msg);
			break;
		case 11304:
			addCDPosition(h,r,msg);
			break;
		default:
			Debug.LogWarning(" DParserUser 无法解析 请添加此命令的解析方法 head:"+h);
			break;
		}
	}

	/// <summary>
	/// On success the whole PlayerGameData is replaced. A failure code yields the plain text
	/// "failed" without reading CommonError. An exception while parsing turns r into 1 so the
	/// listener sees a failure.
	/// </summary>
	private void getUserInfo(int h,int r,string msg)
	{
		string re = null;
		if(r == 0)
		{
			try{
				Debug.Log("---------解析11102 getUserInfo");
				PlayerGameData playerData;	
				playerData = CaltenoJson.ToObject<PlayerGameData>(msg);
				// The comparison result is only logged; the call runs before setInstance replaces
				// the stored player data.
				int num = CSPlayerValue.compareData(playerData);

				Debug.LogWarning("                        数据比较结果几何："+num);
				PlayerGameData.setInstance(playerData);
				Debug.Log("解析出的玩家信息:");
				Debug.Log(PlayerGameData.getInstance().toLog());
			}catch(Exception e){
				r=1;
				re="Failed:"+e.Message;
				Debug.LogWarning("11102 解析出错");
				Debug.LogWarning(e.Message);
				Debug.LogWarning(e.StackTrace);
			}
		}else
		{
			re = "failed";
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserUser getUserInfo  handler NULL    state:"+GameSetting.state) ;
		}
	}

	/// <summary>
	/// Parses in two stages. It first tries the full HomeOfficeMyMessage; if that throws, it tries
	/// HomeOfficeMyMessageAid and copies fields one by one into the stored instance. Only when both
	/// attempts throw does r become 1, so a reply that needs the fallback still reaches the
	/// listener as r = 0.
	/// </summary>
	private void parser14105(int h,int r,string msg)
	{//我的信息
		string re=null;
		if(r==0)
		{
			try
			{
				HomeOfficeMyMessage hom=CaltenoJson.ToObject<HomeOfficeMyMessage>(msg);
				HomeOfficeMyMessage.setInstance(hom);
				Debug.Log(HomeOfficeMyMessage.getInstance().tolog());
			}catch(Exception e)
			{
				Debug.LogWarning("parser14105 e ERROR:"+e.Message+"   \n"+e.StackTrace);
				try{
					HomeOfficeMyMessageAid hom = CaltenoJson.ToObject<HomeOfficeMyMessageAid>(msg);
					// The fallback can run before any full reply has been stored, so the instance
					// and its m are created when absent before fields are copied.
					if(HomeOfficeMyMessage.getInstance()==null)
					{
						HomeOfficeMyMessage.setInstance(new HomeOfficeMyMessage());
					}
					if(HomeOfficeMyMessage.getInstance().m==null){
						HomeOfficeMyMessage.getInstance().m=new HomeOfficeMyMessageM();
					}

					HomeOfficeMyMessage.getInstance().m.areaname=hom.m.areaname;
					HomeOfficeMyMessage.getInstance().m.guanzhi=hom.m.guanzhi;
					HomeOfficeMyMessage.getInstance().m.legionname =hom.m.legionname;
					// legiontop is not taken from the fallback reply and is reset to 0.
					HomeOfficeMyMessage.getInstance().m.legiontop=0;
					HomeOfficeMyMessage.getInstance().m.legionzw = hom.m.legionzw;
					HomeOfficeMyMessage.getInstance().m.nation = hom.m.nation;//国家索引
					HomeOfficeMyMessage.getInstance().m.paiming = hom.m.paiming;
					HomeOfficeMyMessage.getInstance().m.vip = hom.m.vip;
					HomeOfficeMyMessage.getInstance().m.zhugong=hom.m.zhugong;//        zhugong 	军团贡献
					HomeOfficeMyMessage.getInstance().m.shuchen=hom.m.shuchen;
					
					if(hom.m.legiongx!=null && hom.m.legiongx.Length>0){
						HomeOfficeMyMessage.getInstance().m.legiongx=0;
					}else{
						HomeOfficeMyMessage.getInstance().m.legiongx = 0;
					}
					Debug.Log(HomeOfficeMyMessage.getInstance().tolog());
				}catch(Exception ee){

					r=1;
					re="Failed:"+ee.Message;
					Debug.LogWarning("parser14105 ERROR:"+ee.Message+"   \n"+ee.StackTrace);
				}
			}
		}else
		{
			re = "failed";
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.getErrorMessage();
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserUser parser14105  handler NULL");
		}
	}
	/// <summary>
	/// Same pattern as the three parsers below. Success replaces the model's static instance, a
	/// parse exception gives r = 1 and a "Failed:" message, and a failure code gives the
	/// CommonError text.
	/// </summary>
	private void parserZhenShou12400(int h,int r,string msg)
	{//阵守
		string re=null;
		if(r==0)
		{
			try
			{
				ZhengShouInitInfo ssi=CaltenoJson.ToObject<ZhengShouInitInfo>(msg);
				ZhengShouInitInfo.setInstance(ssi);
				Debug.Log(ZhengShouInitInfo.getInstance().tolog());
			}catch(Exception e)
			{
				r=1;
				re="Failed:"+e.Message;
				Debug.Log("parser14105 ERROR:"+e.Message+"   "+e.StackTrace);
			}
		}else
		{
			re = "failed";
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.getErrorMessage();
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserUser parserZhenShou12400  handler NULL");
		}
	}
	private void parserShuCheng(int h,int r,string msg)
	{
		string re=null;
		if(r==0)
		{
			try
			{
				ShuChengInfo su=CaltenoJson.ToObject<ShuChengInfo>(msg);
				ShuChengInfo.setInstance(su);
				Debug.Log(ShuChengInfo.getInstance().tolog());
			}catch(Exception e)
			{
				r=1;
				re="Failed:"+e.Message;
				Debug.Log("parser14105 ERROR:"+e.Message+"   "+e.StackTrace);
			}
		}else
		{
			re = "failed";
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.getErrorMessage();
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserUser parserShuCheng  handler NULL");
		}
	}
	private void parserShengGuang(int h,int r,string msg)
	{//圣光
		string re=null;
		if(r==0)
		{
			try
			{
				ShengGuanInfo si=CaltenoJson.ToObject<ShengGuanInfo>(msg);
				ShengGuanInfo.setInstance(si);
				Debug.Log(ShengGuanInfo.getInstance().tolog());
			}catch(Exception e)
			{
				r=1;
				re="Failed:"+e.Message;
				Debug.Log("parserShengGuang ERROR:"+e.Message+"   "+e.StackTrace);
			}
		}else
		{
			re = "failed";
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.getErrorMessage();
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserUser parserShengGuang  handler NULL");
		}
	}
	private void parserLianCao(int h,int r,string msg)
	{//粮草
		string re=null;
		if(r==0)
		{
			try
			{
				Rice ssi=CaltenoJson.ToObject<Rice>(msg);
				Rice.setInstance(ssi);
				Debug.Log(Rice.getInstance().tolog());
			}catch(Exception e)
			{
				r=1;
				re="Failed:"+e.Message;
				Debug.Log("parserLianCao ERROR:"+e.Message+"   "+e.StackTrace);
			}
		}else
		{
			re = "failed";
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.getErrorMessage();
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserUser parserLianCao  handler NULL");
		}
	}
	/// <summary>
	/// Reports the cost through the result code itself: r becomes cs.m.cost and the message is its
	/// text. For example, a cost of 20 arrives as handler(h, 20, "20"). Listeners for 11300 and
	/// 11303 must read r as the cost rather than as success or failure, and a cost of 0 arrives as
	/// r = 0.
	/// </summary>
	private void clearCDCost(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			try
			{

				CDCostInfo cs = CaltenoJson.ToObject<CDCostInfo>(msg);
				r = cs.m.cost;
				re = ""+r;
			}catch(Exception e)
			{
				r=1;
				re="Failed:"+e.Message;
				Debug.Log("parserLianCao ERROR:"+e.Message+"   "+e.StackTrace);
			}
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
			Debug.Log(" ERROR:DParserUser parserLianCao  handler NULL");
		}
	}
	/// <summary>
	/// Only gold is applied, through setGold. A null parse result leaves player data untouched,
	/// while the listener still receives r = 0.
	/// </summary>
	private void clearCDConfirm(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			PlayerupdateInfoData p=CaltenoJson.ToObject<PlayerupdateInfoData>(msg);
			if(p!=null){
				PlayerGameData.getInstance().setGold(p.m.playerupdateinfo.sys_gold,p.m.playerupdateinfo.user_gold);
			}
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
	/// Replaces the stored construction list only when the reply carries a non-empty one; a null or
	/// empty list keeps the current list.
	/// </summary>
	private void addCDPosition(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			PlayerCitys p=CaltenoJson.ToObject<PlayerCitys>(msg);
			if(p!=null && p.m!=null && p.m.constructordto!=null&&p.m.constructordto.Count>0){
				PlayerCitys.getInstance().m.constructordto = p.m.constructordto;
			}
		}else{
			re = "failed " + h;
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
	/// Listener signature: header code, result code and a message string; for 11300 and 11303 the
	/// result code carries the cost.
	/// </summary>
	public delegate void DParserHandler(int h,int r, object obj);
}
