/*
 * Defines the reply models for the list of legions a player can join and for a legion's member
 * roster. Each model is kept as a shared current instance holding uid/r/head and a body. The list
 * model finds a legion by legionid. The roster model finds a member by playerid, and addSelf
 * appends a member only when no entry with the same playerid exists. CMDBox builds a one-element
 * string parameter from the box type and sends it with the socket's current uid.
 */
using System.Collections.Generic;
using System.Text;
/**
 * 军团相关命令
 * **/
public class LegionDtoJoinInInfo
{
	public int u;
	public int r ;
	public int h ;
	public LegionDtoJoinInInfoM m ;

	public LegionDtoJoinInInfo(){}
	
	private static LegionDtoJoinInInfo instance = null;
	/// <summary>
	/// Creates an empty instance on the first call. Callers get a non-null wrapper whose m may be
	/// null until setInstance installs a filled one.
	/// </summary>
	public static LegionDtoJoinInInfo getInstance(){
		if (instance == null) {
			instance = new LegionDtoJoinInInfo();
		}
		return instance;
	}
	public static void setInstance(LegionDtoJoinInInfo info){
		instance = info;
	}

	/// <summary>
	/// Scans legiondto in order and skips null entries. It returns the first legion whose legionid
	/// equals id, or null if m, the list or a match is absent.
	/// </summary>
	public LegionDto getLegionDtoByid(int id)
	{
		if (m != null) {
			if(m.legiondto!=null){
				foreach(LegionDto dto in m.legiondto)
				{
					if(dto!=null){
					if(dto.legionid==id)
					{
						return dto;
					}
					}
				}
			}
		}
		return null;
	}
	private string tocmd()
	{
		return "uid:"+u+" r:"+r+" head:"+h;
	}
	
	public string tolog()
	{
		return this.tocmd()+"\n"+ m.tolog();
	}
}

public class LegionDtoJoinInInfoM
{
	public int legionkey;//key-1未选中 0申请加入 1成员 2本团团长 3本团副团长 4本团千师长 5本团营长 6本团杜长 7本团
	public List<LegionDto> legiondto;//军团信息列表 
	public int legionid;//已加入军团编号

	public int rowscount;
	
	
	public string tolog()
	{
		System.Text.StringBuilder tolog =new System.Text.StringBuilder();
		tolog.Append("rowscount:"+rowscount+"  legionid:"+legionid+"    legionkey:"+legionkey+"\n");
		tolog.Append(" legiondto ："+"\n");
		// No null checks here, so legiondto and each of its entries must be set before tolog runs.
		foreach(LegionDto data in legiondto)
		{
			tolog.Append(data.tolog()+"\n");
		}
		return tolog.ToString();
	}
	
	
}
//军团数据
public class LegionDto
{
	public string armyleader;//团长名称
	public int armyleaderid;//团长编号
	public string badge;//军徽图片
	public int badgelv;//军徽等级
	public int legionid;//军团编号
	public int legionlv;//军团等级
	public string legionname;//军团名称
	public int maxnum;//军团人数上限
	public string message;//军团说明
	public int nation;//军团国旗
	public int num;//军团现有人数
	public int top;//军团排名
	
	public string tolog()
	{
		return "\t\tarmyleader:"+armyleader+" armyleaderid:"+armyleaderid+" legionname:"+legionname+" nation"+nation+" top:"+top;
	}
	
}
/**
 * 军团人员信息
 * **/
public class LegionMemberInfo
{
	private static LegionMemberInfo instance;
	
	public int u;
	public int r ;
	public int h ;
	public LegionMemberInfoM m ;

	public	static void setInstance (LegionMemberInfo instance)
	{
		LegionMemberInfo.instance = instance;
	}
	
	public static LegionMemberInfo getInstance ()
	{
		if (instance == null) {
			return instance = new LegionMemberInfo();
		} else {
			return instance;
		}
	}

	/// <summary>
	/// Searches the roster for playerid in list order and ignores null slots. It returns null when
	/// nothing matches.
	/// </summary>
	public ItemLegionMember getItemLegionMemberByID(int playerid)
	{
		if (m != null) {
			if (m.legion_memberdto != null) {
				foreach (ItemLegionMember dto in m.legion_memberdto) {
					if (null != dto) {
					if (dto.playerid == playerid) {
						return dto;
					}
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Adds item only if no non-null entry already has its playerid, and does nothing when m, its
	/// list or item is null. For example, with members 7 and 9, adding 9 leaves two entries, while
	/// adding 12 makes three.
	/// </summary>
	public void addSelf(ItemLegionMember item)
	{
		// The loop breaks on the first match, so flag ends as 0 or 1.
		int	 flag = 0;
		if (m != null && m.legion_memberdto != null && item != null) {
			foreach (ItemLegionMember dto in m.legion_memberdto) {
				if (null != dto) {
				if (dto.playerid == item.playerid) {
					flag ++;
					break;
				}
				}
			}
			if(flag <= 0)
			{
				m.legion_memberdto.Add(item);
			}
		}

	}


	private string tocmd()
	{
		return "uid:"+u + " r:"+r+" head:"+h ;
	}

	public string tolog()
	{
		return this.tocmd ()+"\n"+ m.tolog();

	}

}

public class LegionMemberInfoM
{
	public int upneedgx;//军团升级需要总贡献值
	public ItemLegionMember self;//0号数据为自己？ 此版本没有用

	public List<ItemLegionMember> legion_memberdto;//军团信息列表
	public int rowscount;//军团成员的 数目
	public int upneedrank;//军团升级需要军团排名

	public string tolog()
	{
		System.Text.StringBuilder tolog =new System.Text.StringBuilder();
		tolog.Append("rowscount:"+rowscount+"  upneedrank:"+upneedrank+"   upneedgx:"+upneedgx+"\n");
		tolog.Append("军团信息 ItemLegionMember："+"\n");
		// legion_memberdto and every entry in it must be non-null, because this loop does no
		// checks.
		foreach(ItemLegionMember data in legion_memberdto)
		{
			tolog.Append(data.tolog()+"\n");
		}
		return tolog.ToString();
	}
	
	
}

/**
 * 军团成员数据
 * **/
public class ItemLegionMember
{
	public int allcontribute;//历史贡献
	public string areaname;//区域
	public int contribute;//当前贡献
	public string flag;//国旗
	public string lastLoginTime;//最近登录时间 hh:mm:ss
	public string legionname;//军团名字
	public string message;//个性截名
	public string officername;//官衔名称
	public int playerid;//玩家编号
	public int playerlv;//玩家等级
	public string playername;//玩家名称
	public int position;//官衔ID
	public int prestige;//声望值
	public int scope;//未知 新手步服 千服
	public int skin; //皮肤
	public int top;//排名
	public int unlogindday;//未登录时常

	public string tolog()
	{
		return "\t\tofficername:" + officername + " legionname:" + legionname+"   playername:"+playername;
	}

}

/* 军团宝箱配置 */
public class CMDBox : UnityEngine.MonoBehaviour
{
	/**
	 * 宝箱初始化
	 * **/
	public static void cmdInitBox (int boxtype)
	{
		// The box type is sent as its decimal text in a single-element parameter array.
		string[] param = new string[]{""+boxtype};//0 银  1 金
		int uid= NIOSocket.uid;
		Command command =	new Command (46311, uid, param, 46311);
		
		NIOSocket.getInstance ().send (command);
	}

	/**
	 * 开宝箱（取档 领取物品）
	 * **/
	public static void cmdOpentBox (int boxtype)
	{
		string[] param = new string[]{""+boxtype};//0 银  1 金
		int uid= NIOSocket.uid;
		// Differs from cmdInitBox only in the first code passed to Command; the last argument is
		// 46311 in both.
		Command command =	new Command (46310, uid, param, 46311);
		
		NIOSocket.getInstance ().send (command);
	}

}
