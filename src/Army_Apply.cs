/*
 * Holds a reply about requests to join a legion. A shared current instance, installed with
 * setInstance or created empty on the first getInstance, keeps the uid/r/head fields and a body
 * whose list of member records can be searched by player id. tolog builds a text dump that chains
 * the header, the body's row count and one tab-indented line per record.
 */
using System.Collections.Generic;

/**
 * 军团消息
 * **/
public class Army_Apply
{
	private static Army_Apply instance;

	public int u;
	public int r ;
	public int h ;
	public Army_ApplyM m ;

	private string tocmd()
	{
		return "uid:"+u + " r:"+r+" head:"+h ;
	}

	public  static void setInstance (Army_Apply instance)
	{
		Army_Apply.instance = instance;
	}
	
	public static Army_Apply getInstance ()
	{
		if (instance == null) {
			return instance = new Army_Apply();
		} else {
			return instance;
		}
	}

	/// <summary>
	/// Scans the member list in order and skips null entries. It returns the first record whose
	/// playerid equals ID, or null when m, the list or a match is absent.
	/// </summary>
	public  Army_Apply_data  getAADByID(int ID)
	{
		if (m != null) {
			if (m.legion_memberdto != null) {
				foreach (Army_Apply_data data in m.legion_memberdto) {
					if (null != data) {
					if (data.playerid == ID) {
						return data;
					}
					}
				}
			}
		}
		return null;
	}

	public string tolog()
	{
		// Requires m to be set. The body's dump follows the uid/r/head line after one newline.
		return this.tocmd ()+"\n"+ m.tolog();

	}

}

public class Army_ApplyM
{
	public int rowscount;
	public List<Army_Apply_data> legion_memberdto;
	
	public string tolog()
	{
		System.Text.StringBuilder tolog =new System.Text.StringBuilder();
		tolog.Append("rowscount:"+rowscount +"\n");
		tolog.Append("军团ask for legion_memberdto："+"\n");
		foreach(Army_Apply_data data in legion_memberdto)
		{
			tolog.Append(data.tolog()+"\n");
		}
		return tolog.ToString();
	}

	
}

//军团数据
public class Army_Apply_data
{
	public string officername;//官衔名称
	public int allcontribute;//历史贡献总数
	public string areaname;//区域name
	public int contribute;//当前贡献值
	public string flag;//国旗图片
	public string lastLoginTime;//最近上线时间 hh:mm:mm
	public string legionname;//军团name
	public string message;//个性签名
	public int playerid;//玩家编号
	public int playerlv;//玩家等级
	public string playername;//玩家名称
	public int position;//0没有，1申请入军团 ,2军团成员,3武,4百,5千,6营,7杜,8团 0 为空时跳转到fuse 申请军团界面
	public int prestige;//当前声望值
	public int scope;//区域ID 步服， 千服
	public int skin; //头像编号
	public int top;//军团排名
	public int unlogindday;//未登录时长

	public string tolog()
	{
		return "\t\tofficername:" + officername + "  playername:" + playername+" playerid:"+playerid+"    legionname:"+legionname;
	}
	
}
