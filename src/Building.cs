/*
 * Holds one city building's fields and formats them as short text: name with level, upgrade cost
 * with cooldown, and a debug line.
 */
using UnityEngine;

public class Building
{
    public bool isClick;
    public int buildid;
    public int buildlevel;
    public string buildname;
    public int cdtime;
    public int id;// 唯一标记
    public string intro;
    public int nextcopper;
    public Building()
    {
    }
    
    /**
     * 建筑名称与等级
     * **/
    public string getBuildingInfo()
    {
        // For buildname Barracks at level 3 this yields "Barracks Lv:3".
        return buildname + " Lv:" + buildlevel;
    }
    public string getCostInfo()
    {
        // A nextcopper of 200 and a cdtime of 5 give "200银币 5分钟CD".
        return nextcopper + "银币 " + cdtime + "分钟CD";
    }
    public string tolog()
    {
        return "buildid:" + buildid + " buildname:" + buildname+ " buildlevel:"+buildlevel;
    }
    
}
