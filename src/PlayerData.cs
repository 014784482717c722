/*
 * Holds the player's profile, resources, cooldowns and flags as public fields, with two text
 * dumps. todebug prints the core stats, and toLog also adds the time, ids, area level and current
 * scene event. Numeric fields default to 0 and strings to null until they are assigned.
 */
using UnityEngine;

public class PlayerData
{

    public string systime;
    public int protectcd;
    /**
     * legionkey 判断出军团人数 0 ---正常-- -1 -- 封禁 -- 1 冻结
     * */
    public int legionkey;
    public int guidestep;
    public int techcdusable;
    public int extrazhengzhan;
    public int skin;
    public int vip;
    public int tokencdusable;
    public string trainnum;
    public string legionname;

    public int extranongtian;

    public int year;

    public int imposecdusable;
    public int caravanstate;
    public int guidecdusable;
    public int isimposelimit;
    public int fcmstate;

    public int arealevel;
    public int needjungong;
    public int playerid;

    public int league;
    public int extragongji;
    public int forces;
    public int nation;
    public int beatzhang;
    public string sign;
    public string resstate;
    public string flag;

    public int newmail;
    public int season;
    public int food;
    public int tokencd;
    public string areabattle;
    public string campaignid;
    public int sys_gold;
    public int copper;
    public int extrayinkuang;
    public int techcd;
    public int areaId;
    public int yellowVipLevel;
    public int guidecd;
    public int prestige;
    public string generalname;
    public int interactive;
    public int token;
    public int maxtoken;
    public int beatdong;
    public int map;
    public bool haveplus;
    public int imposecd;
    public bool yearYellowVip;
    public int playerlevel;
    public int ftask;
    public int campaigntype;
    public int beatthree;
    public string trooprefreshtime;
    public int extrazhengfu;
    /// <summary>
    /// PlayerGameData.getGold adds this to sys_gold, and setGold overwrites both.
    /// </summary>
    public int user_gold;
    public string playername;
    public string generalpic;
    public int jyungong;
    public string nowScene;
    public bool isBeatJX = false;
    // 军团名称
    public string legionmsg;
    public int legionid;
    public string eventname;
    /// <summary>
    /// May be null; toLog prints null in that case.
    /// </summary>
    public ScreneEvent sceneevent;
    public PlayerData()
    {
    }
    /// <summary>
    /// Prints the same stats as toLog minus systime, playerid, arealevel and the scene event; null
    /// strings print as empty text.
    /// </summary>
    public string todebug()
    {
        return "  playername："+playername+"  playerlevel：" + playerlevel + "  \n地区情况: areaId:" + areaId + "  generalpic：" + generalpic + "  generalname："+generalname+" year："+year+" \n银币:"+copper+" 军功:"+jyungong+" 威望:"+prestige+" 军令:"+token+"  生命:"+forces+"  粮草:"+food;
    }
	public string toLog(){
		// String concatenation turns null fields into empty text, so only sceneevent needs an
		// explicit check before its tolog is called.
		return "\n时间"+systime+" \nplayerid："+playerid+"  playername："+playername+"  playerlevel：" + playerlevel + "  \n地区情况: areaId:" + areaId +" arealevel:"+arealevel+ "  generalpic：" + generalpic + "  generalname："+generalname+" year："+year+" \n银币:"+copper+" 军功:"+jyungong+" 威望:"+prestige+" 军令:"+token+"  生命:"+forces+"  粮草:"+food+" \n"+(sceneevent!=null?sceneevent.tolog():"null");
	}
}
