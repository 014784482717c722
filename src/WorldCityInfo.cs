/*
 * Data classes for world-map and city responses, with lookup helpers. WorldMapInfo and
 * WorldInvestInfo each hold a response header (u, r, h) and a body m in a static slot that stays
 * null until setInstance. SingleWorldArea carries the per-area values that the detail panel and
 * map read. WorldPoisionConfig is the singleton list of SPPosition entries that gives each area id
 * its map coordinates, shifted once when it is installed. City supplies the nation-name helpers
 * used across the UI.
 */
using System.Collections.Generic;
using System.Text;

public class City {
	public string citybanner; // 城池图像
	public string cityflag; // 城池旗帜
	public int citylevel; // 城池等级
	public string hostility; // 敌意
	public int index; // 城池ID
	public int isspecial; // 是否特别指定的城池
	public int nation; // 所属国家
	public string originalForce; // 原力
	public string originalLevel; // 原力等级
	public int playerid; // 占领者id
	public string playername; // 占领者昵称
	public int protectcd; // 拿下他的时间
	public int relation; // 关系
	public int rush; // 可用粮草值
	public int skin; //  城Boss动画
	public int taxrate; // 税率
	

	/// <summary>
	/// Nations 1, 2 and 3 map to names in square brackets; every other value, including 0 and
	/// negatives, gets the bracketed fallback name.
	/// </summary>
	public static string getNationDes (int nation) {
		string str = string.Empty;
		switch (nation) {
		case 1:str="[埃及]";break;
		case 2:str="[罗马]";break;
		case 3:str="[希腊]";break;
		default:str="[群雄]";break;	
		}
		return str;
	}
	/// <summary>
	/// Same mapping as getNationDes, without brackets.
	/// </summary>
	public static string getNationDesForGroup (int nation) {
		string str = string.Empty;
		switch (nation) {
		case 1:str="埃及";break;
		case 2:str="罗马";break;
		case 3:str="希腊";break;
		default:str="群雄";break;	
		}
		return str;
	}
	/// <summary>
	/// Same names without brackets, but the fallback for any nation other than 1, 2 or 3 is "无"
	/// rather than the group name. The move confirmation uses it.
	/// </summary>
	public static string getNationDesForLegion (int nation) {
		string str = string.Empty;
		switch (nation) {
		case 1:str="埃及";break;
		case 2:str="罗马";break;
		case 3:str="希腊";break;
		default:str="无";break;	
		}
		return str;
	}
	
	/// <summary>
	/// Nation 0 or below gives the player name alone; otherwise the bracketed nation is appended,
	/// so nation 2 gives playername followed by "[罗马]".
	/// </summary>
	public string getNameNationDesAsString () {
		string str = string.Empty;
		if(nation<=0){
			str=playername;
		}else{
			str=playername+City.getNationDes(nation);
		}
		return str;
	}
	
	public string tolog () {
		string str = "index:" + index + " playerid:" + playerid + " citylevel:" + citylevel + "  " + playername + ",  taxrate:" + taxrate+"  skin:"+skin+" banner:"+citybanner+"  protectcd:"+protectcd;
		return str;
	}
}

/// <summary>
/// Map position entry read from the position config; x and y are shifted in place when
/// WorldPoisionConfig.setInstance installs the list.
/// </summary>
public class SPPosition {
	public int id;
	public float x; 
	public float y;
	public int imageid;
	public string name;
	
	public string tolog () {
		return id + "     " + x + "      " + y + "     " + imageid + "      " + name;
	}
}
public class SingleWorldArea {
	public int areaid; // 编号
	public string areaname; // 名称
	public int areaprice; // 物价指数
	public int areatype; // 地区类型
	public int battleable; // 是否可征战
	public int enterable; // 是否可进入
	public string intro; // 地区简介
	public int investable; // 是否可投资
	public int issamelevel; // 是否满级
	public int isselfarea; // 是否自身地区
	public int maxlevel; // 玩家目前等级上限
	public int nation; // 所属国家
	public int operable; // 是否可操作
	public int possession; // 本国占有率
	public int prosperity; // 繁荣度
	public int transferable; // 是否能迁移过去
	
	public static string getNationDes (int nation) {
		return City.getNationDes (nation);
	}
	/// <summary>
	/// Types 0 to 5 have names; any other type returns a string of spaces, which keeps the label
	/// width.
	/// </summary>
	public static string getAreaTypeDes (int areaType) {
		//地区类型 0 城池(普通) 1 政治中心 2 经济中心 3 贸易中心 4 军事中心 5 文化中心
		string des = string.Empty;
		switch (areaType) {
		case 0:
			des=" 普  通 ";
			break;
		case 1:
			des="政治中心";
			break;
		case 2:
			des="经济中心";
			break;
		case 3:
			des="贸易中心";
			break;
		case 4:
			des="军事中心";
			break;
		case 5:
			des="文化中心";
			break;
		default:
			des="       ";
			break;
		}
		return des;
	}
	
	public string tolog () {
		return "areaid:" + areaid + "  areaname:" + areaname + "  areatype:" + getAreaTypeDes(areatype) + "  nation:" + getNationDes(nation) + "    " + maxlevel + "    areaprice:" + areaprice + "    prosperity:" + prosperity;
	}
	
} 

public class WorldInvestInfo {
	private static WorldInvestInfo instance;
	public int u;
	public int r;
	public int h;
	public WorldInvestInfoM m;
	
	public static void setInstance (WorldInvestInfo inst) {
		instance = inst;
	}
	
	/// <summary>
	/// Returns null until setInstance has been called.
	/// </summary>
	public static WorldInvestInfo getInstance () {
		return instance;
	}
	private string tocmd () {
		return "uid:" + u + " r:" + r + " head:" + h;
	}
	/// <summary>
	/// Dereferences m, so it throws NullReferenceException when the body is missing.
	/// </summary>
	public string tolog () {
		return tocmd () + "  \n" + m.tolog ();
	}
}

public class WorldInvestInfoM {
	//文官武将科技点
	public int type1; 
	public int type2;
	public int type3;
	
	public string tolog () {
		return "\t\t\ttype1:"+type1+"  type2:"+type2+"    type3:"+type3;
	}
	
} 

public class WorldMapInfo {
	private static WorldMapInfo instance;
	public int u;
	public int r;
	public int h;
	public WorldMapInfoM m;
	
	public static void setInstance (WorldMapInfo inst) {
		instance = inst;
	}
	
	public static WorldMapInfo getInstance () {
		return instance;
	}
	
	/// <summary>
	/// Linear scan of the area list that returns the first area with a matching id, so with
	/// duplicate ids the earlier entry wins. It returns null when the instance, its body, the list
	/// or a match is missing.
	/// </summary>
	public static SingleWorldArea getAreaByID (int id) {
		SingleWorldArea sArea = null;
		if (getInstance () != null) {
			if (null != getInstance ().m) {
				if (null != getInstance ().m.area) {
					foreach (SingleWorldArea area in getInstance ().m.area) {
						if (null != area) {
							if (area.areaid == id) {
								sArea = area;
								break;
							}
						}
					}
				}
			}
		}
		return sArea;
	}
	
	/// <summary>
	/// Returns the first area flagged isselfarea == 1, or null under the same conditions as
	/// getAreaByID.
	/// </summary>
	public static SingleWorldArea getSelfArea () {
		SingleWorldArea sArea = null;
		if (getInstance () != null) {
			if (null != getInstance ().m) {
				if (null != getInstance ().m.area) {
					foreach (SingleWorldArea area in getInstance ().m.area) {
						if (null != area) {
							if (area.isselfarea == 1) {
								sArea = area;
								break;
							}
						}
					}
				}
			}
		}
		return sArea;
	}
	
	private string tocmd () {
		return "uid:" + u + " r:" + r + " head:" + h;
	}
	public string tolog () {
		return tocmd () + "  \n" + m.tolog ();
	}
}

public class WorldMapInfoM {
	public int investinterval; // 投资面板刷新倒计时
	public int investcd; // 投资冷却时间
	public int tranfercd; // 在城池贸易中返回的时间
	public int tranferinterval; // 迁移冷却时间
	public List<SingleWorldArea> area; //  地区列表
	
	public string tolog () {
		StringBuilder stb = new StringBuilder ();
		stb.Append ("investcd:" + investcd + "    tranfercd: " + tranfercd + "\n");
		if (null != area) {
			stb.Append ("世界地区数量:" + area.Count + "\n");
			foreach (SingleWorldArea ar in area) {
				if (null != ar) {
					stb.Append (ar.tolog () + "\n");
				}
			}
		}
		return stb.ToString ();
	}
}

public class WorldPoisionConfig {
	private static WorldPoisionConfig instance;
	public List<SPPosition> citys;
	
	
	/// <summary>
	/// Lazily creates an empty instance whose citys is null; calling getByID on it throws
	/// NullReferenceException, because the foreach runs over a null list.
	/// </summary>
	public static WorldPoisionConfig getInstance () {
		if (null == instance) {
			instance= new WorldPoisionConfig();
		}
		return instance;
	}
	
	/// <summary>
	/// The shift in tranfer changes the entries in place, so installing the same object twice
	/// shifts it twice: an x of 1000 becomes 200, then -600. Passing null throws
	/// NullReferenceException at the tranfer call.
	/// </summary>
	public static void setInstance (WorldPoisionConfig inst) {
		instance = inst;
		instance.tranfer ();
	}
	
	public SPPosition getByID (int id) {
		foreach (SPPosition sp in citys) {
			if (null != sp) {
				if (sp.id == id) {
					return sp;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// A null list is left alone; null entries are skipped.
	/// </summary>
	private void tranfer () {
		if (null == citys)
			return;
		
		foreach (SPPosition sp in citys) {
			if (null != sp) {
				sp.x -= 800f;
				sp.y -= 480f;
			}
		}

	}
	public string tolog () {
		if (null == citys) {
			return " citys NULL in  class WorldPoisionConfig";
		} else {
			StringBuilder sb = new StringBuilder ();
			foreach (SPPosition s in citys) {
				sb.Append (s.tolog () + "\n");
			}
			return sb.ToString ();
		}
	}
}
