/*
 * Carries the main city message: cooldown values, the building list, cooldown entries and player
 * update info.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerCitysM
{
	public int rtotalcd;
    public int rightcd;
    public int newplayerreward;
    public bool displayc;
	public List<Building> maincitydto;
    public List<Constructordto> constructordto;
    public PlayerupdateInfo playerupdateinfo;
    public PlayerCitysM() { }
    /// <summary>
    /// 返回新手奖励提示
    /// </summary>
    /// <returns>The new player reward tips.</returns>
    public string getNewPlayerRewardTips(){
        // Returns null whatever the data holds.
        return null;

    }
    /// <summary>
    /// 是否在当前时间开启了银币战
    /// true 开启
    /// </summary>
    public bool isSilverWarOpen()
    {
        // Always false; no field is consulted.
        return false;
    }
    /// <summary>
    /// Returns 0 for every buildingID without searching maincitydto.
    /// </summary>
    public int getBuildingLevelByID (int buildingID)
    {
        int level = 0;
        return level;
    }
}
