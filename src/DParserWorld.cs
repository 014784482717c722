/*
 * Parses server replies for world-map commands: map, investment, moving between cities and
 * nations, area information, duels and front-line actions. doDataParser dispatches on header code.
 * Each parser stores a model's static instance or patches fields of PlayerGameData, then raises
 * handler with the header, the result code and a message. The public static flags are shared state
 * written by other code. getAreaKuanSingleDetailInfo reads areaOrFarmFlag to decide how a 31106
 * reply is handled.
 */
using UnityEngine;

/**
 * 世界命令解析
 */
public class DParserWorld:DataParser
{
	# region 流程转换时使用到的static变量，不需要进行强逻辑类型检测时使用
	//在解析世界的领地或国土操作时，很多功能都是调用了同一接口，只能通过切换-2,-1点击领地或国土区分是哪种点击类型
	public const int F_NONE = -100;//流程中断，不需要回调了
	public const int F_FARM = 0;//--正常点击领地气泡跳转回调
	public const int F_KUANSHAN = -1;//正常点击国土气泡跳转回调
	public const int F_AREA = -2;//正常点击国土气泡操作
	public const int F_WORLD = 3333;//正常点击城镇地图地标，添加数据，并写入地图，通过事件添加地标
	public const int F_ZHENZHANG = 10086;//正常点击阵帐地标操作
	
	public static int flag = 0;//正常操作气泡
	/// <summary>
	/// Compared with F_AREA in getAreaKuanSingleDetailInfo; set it before the 31106 reply arrives,
	/// since any other value leaves that reply unparsed.
	/// </summary>
	public static int areaOrFarmFlag;//将源码转换到这里使用，数值一一对应
	public static int modifySignatureFlag;//将源码转换到这里使用，数值一一对应  1 修改个性签名
	public static int mianzhanFromFlag;//主战切磋情况，0，自己军队，1，斥候活营，2，国家别的地方，3，别的国家
	#endregion
	
	private static DParserWorld instance;
	public event DParserHandler handler;// 操作

	private DParserWorld ()
	{}
	public static DParserWorld getInstance()
	{
		if (instance == null)
		{
			instance = new DParserWorld();
			return instance;			
		}
		return instance;
	}

	/// <summary>
	/// Failure messages in this class are read from ce.m.message directly rather than through
	/// getErrorMessage, except in paser31113.
	/// </summary>
	public override void doDataParser(int cmdType,int h,int r,string msg)
	{
		Debug.Log("      解析   DParserWorld     ");
		switch (h) {
		case 30100:
			parserWorldInfo (h, r, msg);
			break;
		case 30202:
			worldInvestInfo (h, r, msg);
			break;
		case 30201:
			worldInvestRequested (h, r, msg);
			break;
		case 30204:
			worldMove (h, r, msg);
			break;
		case 30205:
			worldMoveSelectNation (h, r, msg);
			break;
		case 31101:
		case 31102:
			getAreaKuanInfo (h, r, msg);
			break;
		case 31106:
			getAreaKuanSingleDetailInfo (h, r, msg);
			break;
		case 31113:
			paser31113 (h, r, msg);
			break;
		case 31108:
		case 31112:
			getPKResult (h, r, msg);
			break;
		case 43102:
		case 31110:	//主站前线初始化
			mainzhanInit(h,r,msg);
			break;
		case 31111://主站切磋按钮的返回结果
			mainzhanResult(h,r,msg);
			break;
		default:
			Debug.LogWarning ("DParserWorld 无法解析 请添加此命令的解析方法 head:" + h);
			break;
		}
	}
	/// <summary>
	/// A parse exception raises handler at once with r = 1 and returns, so the listener is called
	/// only once and the map log is skipped. Unlike the final call, this early path logs nothing
	/// when no listener is attached.
	/// </summary>
	private void parserWorldInfo(int h,int r,string msg)
	{
		string re = null;
		if(r == 0)
		{	
			try{
				WorldMapInfo wmi = CaltenoJson.ToObject<WorldMapInfo>(msg);				
				WorldMapInfo.setInstance(wmi);	
			}catch(System.Exception e){
				r=1;
				re="parser error "+h;//国家地图搜索需要给模块发消息
				Debug.Log("  parser world error ;  "+e.Message+" \n"+e.StackTrace);
				if(handler!=null){									
					handler(h,r,re);
				}
				return;
			}
			Debug.Log(WorldMapInfo.getInstance().tolog());
		}else
		{			
			re = "failed 30100";
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserWorld parserWorldInfo   handler NULL");
		}
	}
	private void worldInvestInfo(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			WorldInvestInfo wif = CaltenoJson.ToObject<WorldInvestInfo>(msg);
			WorldInvestInfo.setInstance(wif);
			Debug.Log(WorldInvestInfo.getInstance().tolog());
		}else
		{
			re = "failed "+h;
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserWorld parserWorldInfo   handler NULL");
		}
	}
	/// <summary>
	/// The message is the prestige gained, computed before the stored value is overwritten: a
	/// stored 100 and a reply of 130 give "30". Copper and sys_gold are written directly rather
	/// than through setGold.
	/// </summary>
	private void worldInvestRequested(int h,int r,string msg)
	{//投资反馈
		string re = string.Empty;
		if(r==0)
		{
			PlayerupdateInfoData p = CaltenoJson.ToObject<PlayerupdateInfoData>(msg);
			PlayerGameData pgd=PlayerGameData.getInstance();
			if(p!=null && p.m!=null){
				re=""+(p.m.playerupdateinfo.prestige-pgd.m.player.prestige);
				pgd.m.player.prestige=p.m.playerupdateinfo.prestige;
				pgd.m.player.copper=p.m.playerupdateinfo.copper;
				pgd.m.player.sys_gold=p.m.playerupdateinfo.sys_gold;
			}
		}else{
			re = "failed "+h;
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserWorld parserWorldInfo   handler NULL");
		}
	}
	/// <summary>
	/// Copper, food and nation are copied only when positive, so a 0 in the reply keeps the stored
	/// value. If a failure reply has no message, a fixed fallback text is sent instead.
	/// </summary>
	private void worldMove(int h,int r,string msg)
	{
		string re = string.Empty;
		if(r==0)
		{
			PlayerupdateInfoData p = CaltenoJson.ToObject<PlayerupdateInfoData>(msg);
			PlayerGameData pgd=PlayerGameData.getInstance();
			if(p!=null && p.m!=null){
				if(p.m.playerupdateinfo.copper>0){
					pgd.m.player.copper=p.m.playerupdateinfo.copper;
				}
				if(p.m.playerupdateinfo.food>0){
					pgd.m.player.food=p.m.playerupdateinfo.food;
				}
				if(p.m.playerupdateinfo.nation>0){pgd.m.player.nation=p.m.playerupdateinfo.nation;
				}
			}
		}else{
			re = "failed "+h;
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
			if(re==null || re.Length<=0){
				re = "不能迁移到此城";
			}
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserWorld parserWorldInfo   handler NULL");
		}
	}
	/// <summary>
	/// Same positive-only updates as worldMove. A non-empty message in a success reply becomes the
	/// listener's message; otherwise the message stays empty.
	/// </summary>
	private void worldMoveSelectNation(int h,int r,string msg)
	{
		string re = string.Empty;
		if(r==0)
		{
			PlayerupdateInfoData p = CaltenoJson.ToObject<PlayerupdateInfoData>(msg);
			PlayerGameData pgd=PlayerGameData.getInstance();
			if(p!=null && p.m!=null){
				if(p.m.playerupdateinfo.copper>0){
					pgd.m.player.copper=p.m.playerupdateinfo.copper;
				}
				if(p.m.playerupdateinfo.food>0){
					pgd.m.player.food=p.m.playerupdateinfo.food;
				}
				if(p.m.playerupdateinfo.nation>0){pgd.m.player.nation=p.m.playerupdateinfo.nation;
				}
				if(p.m.message!=null&&p.m.message.Length>0){
					re = p.m.message;
				}
			}
		}else{
			re = "failed "+h;
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserWorld parserWorldInfo   handler NULL");
		}
	}
	
	
	/// <summary>
	/// Headers 31101 and 31102 both replace the stored AreaKuanInfo; mainzhanResult later looks up
	/// cities in it by index.
	/// </summary>
	private void getAreaKuanInfo(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			AreaKuanInfo akinfo = CaltenoJson.ToObject<AreaKuanInfo>(msg);
			AreaKuanInfo.setInstance(akinfo);
			Debug.Log(AreaKuanInfo.getInstance().tolog());
		}else
		{
			re = "failed 31101";
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserWorld parserWorldInfo   handler NULL");
		}
	}
	
	private void getAreaKuanSingleDetailInfo(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			// Any other flag value skips parsing, and the listener still receives r = 0 with a
			// null message.
			if(areaOrFarmFlag == DParserWorld.F_AREA)//area 请求军团领地 点击自己军团领地  军团内建造
            {
                //返回的数据是国土详情   里面包含国土的id-int id
                //更多操作类型请求军团领地 请求领地操作界面
                try
                {
                    AreaOperation areaOp = CaltenoJson.ToObject<AreaOperation>(msg);
                    AreaOperation.setInstance(areaOp);
                    Debug.Log(AreaOperation.getInstance().tolog());
                }
                catch (System.Exception e)
                {
                    r = 1;
                    re = "解析异常:" + e.Message;
                    Debug.LogWarning(re + "   " + e.StackTrace);
                }
            }
		}else
		{
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserWorld getAreaKuanSingleDetailInfo   handler NULL");
		}
	}
	
	/// <summary>
	/// A success reply has nothing to store; the listener only learns the result code.
	/// </summary>
	private void paser31113(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
		}else
		{
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.getErrorMessage();
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" ERROR:DParserWorld paser31113   handler NULL");
		}
	}
	/// <summary>
	/// Headers 31108 and 31112 replace the stored FightModel, the same model
	/// DParserZhenZhang.getPKResult writes.
	/// </summary>
	private void getPKResult(int h,int r,string msg)
	{
		string re = null;
		if(r==0)
		{
			FightModel fm = CaltenoJson.ToObject<FightModel>(msg);
			FightModel.setInstance(fm);
			Debug.Log(FightModel.getInstance().tolog());
		}else
		{
			re = "failed "+h;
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
	/// Handles both 43102 and 31110. A success reply is read through CommonError only to take its
	/// m.message text, which is passed to the listener as the message.
	/// </summary>
	private void mainzhanInit(int h,int r,string msg)
	{
		string re = string.Empty;
		if(r==0)
		{
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
			//re 上次集结时间
			Debug.Log(string.Empty+re) ;
		}else
		{
			re = "failed "+h;
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
		}
		if(handler!=null)
		{
			handler(h,r,re);		
		}else
		{
			Debug.Log("\t\t ERROR:DParserZhenZhang getPKResult   handler NULL");
		}
	}
	
	/// <summary>
	/// Only the field updates sit inside the try. An exception there is logged as a warning, and
	/// the listener still gets r = 0.
	/// </summary>
	private void mainzhanResult(int h,int r,string msg)
	{//因为不需要战斗，就用单独解析
		string re = string.Empty;
		if(r==0)
		{
			PlayerupdateInfoData p = CaltenoJson.ToObject<PlayerupdateInfoData>(msg);
			try{		
				if(p!=null && p.m!=null && p.m.playerupdateinfo!=null){
					PlayerGameData.getInstance().setGold(p.m.playerupdateinfo.sys_gold,p.m.playerupdateinfo.user_gold);
					PlayerGameData.getInstance().m.player.protectcd = p.m.playerupdateinfo.protectcd;
					// Updates the city at ClickArea.clickedIndex in the stored AreaKuanInfo, so
					// that index must still point at the clicked city when the reply arrives.
					AreaKuanInfo.getInstance().getCityByIndex(ClickArea.clickedIndex).protectcd = p.m.playerupdateinfo.protectcd;
				}			
			}catch(System.Exception e){
				Debug.LogWarning("\t\tERROR:"+e.StackTrace);
			}
		}else
		{
			re = "failed "+h;
			CommonError ce = CaltenoJson.ToObject<CommonError>(msg);
			re = ce.m.message;
		}
		if(handler!=null)
		{
			handler(h,r,re);
		}else
		{
			Debug.Log(" \t\tERROR:DParserZhenZhang getPKResult   handler NULL");
		}
	}
	public delegate void DParserHandler(int h,int r, object obj);
}
