/*
 * Holds a legion technology reply. A shared current instance wraps uid/r/head and a body with
 * research counts and a list of technology records. Two lookups scan that list, one for the record
 * flagged as default and one by techid. tolog chains the header, the counts and one line per
 * technology.
 */
using System.Collections.Generic;

/**
 * 军团消息
 * **/
public class Army_Tech
{
	private static Army_Tech instance;

	public int u;
	public int r ;
	public int h ;
	public Army_TechM m ;

	public  static void setInstance (Army_Tech instance)
	{
		Army_Tech.instance = instance;
	}
	
	public static Army_Tech getInstance ()
	{
		if (instance == null) {
			return instance = new Army_Tech();
		} else {
			return instance;
		}
	}
	
	private string tocmd()
	{
		return "uid:"+u + " r:"+r+" head:"+h ;
	}

	/// <summary>
	/// Returns the first non-null record with defaulttech set; if more than one is flagged, list
	/// order decides. It returns null when m, the list or any flagged entry is missing.
	/// </summary>
	public Army_Tech_data getDefaultTech()
	{
		if (m != null) {
			if (m.legion_techdto != null) {
				foreach (Army_Tech_data data in m.legion_techdto) {
					if (null != data) {
					if (data.defaulttech) {
						return data;
					}
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Searches by techid in list order and skips null entries. It returns the first match, or
	/// null.
	/// </summary>
	public Army_Tech_data getTechByid(int ID)
	{
		if (m != null) {
			if (m.legion_techdto != null) {
				foreach (Army_Tech_data data in m.legion_techdto) {
					if (null != data) {
						if (data.techid == ID) {
							return data;
						}
					}
				}
			}
		}
		return null;

	}
	
	public  string tolog()
	{
		
		// Requires m to be set before it is called.
		return this.tocmd ()+"\n"+ m.tolog();
		
	}

	
}

public class Army_TechM
{
	public int totalnum ;//科技列表科技可以研究数目 
	public int nownum;//科技列表已经研究的数目
	
	public List<Army_Tech_data> legion_techdto;
	
	public  string tolog()
	{
		System.Text.StringBuilder tolog =new System.Text.StringBuilder();
		tolog.Append("nownum:"+nownum+"  totalnum:"+totalnum+"\n");
		tolog.Append("军团KEJI legion_techdto："+"\n");
		// Unlike the lookups, this loop does no null checks, so the list and every entry in it
		// must be set.
		foreach(Army_Tech_data data in legion_techdto)
		{
			tolog.Append(data.tolog()+"\n");
		}
		return tolog.ToString();
	}

	
}

//军团科技
public class Army_Tech_data
{
	public int copper;//科技当前等级需要的铜钱
	public bool defaulttech;	//科技默认研究 	只有一个默认科技
	public bool display;//科技是否显示 true 显示
	public int lv;	//科技当前等级
	public int techid;	//科技ID
	public string techname= string.Empty;//科技名称
	public string intro= string.Empty;//科技说明（简写）
	public int upcopper;	//科技升级需要的铜钱

	public string tolog()
	{
		return "     techname:"+techname+"   techid:"+techid+"   lv:"+lv+"   "+intro+"  defaulttech:"+defaulttech ;
	}
}
