/*
 * Holds the logged-in player's data as a shared instance and offers getters over m.player.
 * getInstance returns whatever setInstance last stored, which is null before the first call. Each
 * getter returns a fallback of -1, 0 or an empty string when m or m.player is missing, and
 * otherwise reads the field.
 */
using UnityEngine;
using System;

/**
 *  玩家信息数据 
 * */
public class PlayerGameData  {
    private static PlayerGameData instance = null;
    public int u ;
    public int r ;
    public int h ;
    public PlayerDataM m;
    public string shucheng = string.Empty;
    public string main_general = string.Empty;
	public string vip_lev ;
	public string legionzw ;
	public string legiongx ;
    public int lev = int.MaxValue;
    public string areaname = string.Empty;
    public string guanzhi = string.Empty;
    public string legion_Paiming = string.Empty;
    public static PlayerGameData getInstance()
    {
        // Unlike PlayerCitys, there is no lazy creation, so callers must handle null until
        // setInstance runs.
        return instance;
    }
    public static void setInstance(PlayerGameData playerGameData)
    {
        instance = playerGameData;
        instance.m = playerGameData.m;
    }
    public string todebug() {
        // Needs m and m.player to be set; unlike the getters below, it has no fallback.
        return "" + m.player.todebug();
    }
    public string toLog()
    {
        // Appends the combined gold from getGold after the header and the message log.
        return tocmd()+"\n"+m.toLog()+"   钻石:"+this.getGold();
    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }
    /// <summary>
    /// 获取新手引导
    /// </summary>
    /// <returns>The guide step.</returns>
    public int getGuideStep()
    {
        // -1 marks missing data, distinct from a real step 0.
        if (m == null || m.player == null)
        {
            return -1;
        }
        return m.player.guidestep;
    }
    /// <summary>
    /// 玩家等级
    /// </summary>
    /// <returns>The player level.</returns>
    public int getPlayerLevel()
    {
        if (m == null || m.player == null)
        {
            // The fallback here is 0, not the -1 used for ids and steps.
            return 0;
        }
        return m.player.playerlevel;
    }
    /// <summary>
    /// 玩家ID
    /// </summary>
    /// <returns>The player ID.</returns>
    public int getPlayerID()
    {
        if (m == null || m.player == null)
        {
            return -1;
        }
        return m.player.playerid;
    }
    /// <summary>
    /// 玩家军令上限cd时间
    /// </summary>
    /// <returns>The token cd.</returns>
    public int getTokenCD()
    {
        if (m == null || m.player == null)
        {
            return -1;
        }
        return m.player.tokencd;
    }
	/// <summary>
	/// Returns the new tokencd, or -1 without any change when data is missing.
	/// </summary>
	public int  ReduceTokenCD(){
		if (m == null || m.player == null)
		{
			return -1;
		}
		// Each call lowers tokencd by a fixed 1000 with no lower bound: 2500 becomes 1500, then
		// 500, then -500.
		m.player.tokencd -= 1000;
		return m.player.tokencd;
	}
    /// <summary>
    /// 属性值为春、夏、秋、冬，传递值是1、2、3、4
    /// </summary>
    /// <returns>The season.</returns>
    public string getSeason()
    {
        if (m == null || m.player == null)
        {
            return String.Empty;
        }
        string season = String.Empty;
        // Values 1 to 4 pick a season, so year 3 with season 2 yields 3年夏. Any other value leaves
        // the season empty, so year 3 with season 0 yields just 3年.
        switch (m.player.season)
        {
            case 1: season = "春"; break;
            case 2: season = "夏"; break;
            case 3: season = "秋"; break;
            case 4: season = "冬"; break;
        }

        return m.player.year+"年"+season;
    }
    /// <summary>
    /// 玩家拥有的银币info在返回的 playertest 里的playerdata
    /// </summary>
    /// <returns>The copper.</returns>
    public int getCopper()
    {
        if (m == null || m.player == null)
        {
            return 0;
        }
        return m.player.copper;
    }
    /// <summary>
    /// 钻石
    /// </summary>
    /// <returns>The gold.</returns>
    public int getGold()
    {
        if (m == null || m.player == null)
        {
            return 0;
        }
        // Total gold is user gold plus system gold, so 40 and 15 give 55.
        return m.player.user_gold + m.player.sys_gold;
    }
    /// <summary>
    /// 设置钻石字段
    /// </summary>
    /// <param name="sysgold"></param>
    /// <param name="user_gold"></param>
    public void setGold(int sysgold, int user_gold)
    {
        // Does nothing when no player data has been set.
        if (m == null || m.player == null)
        {
            return;
        }
        m.player.sys_gold = sysgold;
        m.player.user_gold = user_gold;
    }
	public int getJyungong() {
		if (m == null || m.player == null) {            
			return 0;
		}
		return m.player.jyungong;
	}

    /// <summary>
    /// 国籍
    /// </summary>
    /// <returns>The nation.</returns>
    public string getNation()
    {
        if (m == null || m.player == null)
        {
            return String.Empty;
        }
        // The numeric nation is passed to City.getNationDes for its text.
        return City.getNationDes(m.player.nation);
    }
}
