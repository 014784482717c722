/*
 * Groups resource, cap, cooldown and caravan fields; tologtrade and tolog each print a small
 * subset.
 */
using UnityEngine;
/// <summary>
/// 玩家更新时常返回的数据
/// </summary>
public class PlayerupdateInfo
{
    public PlayerupdateInfo()
    {
    }
    public string resstate;
    public int season;
    public int esb;
    public int ftask;
    public int year;
    public string areabattle;
    public int copper;
    public int maxfood;
    public int maxforce;
    public int forces;
    public int prestige;
    public int jyungong;
    public int sys_gold;
    public int protectcd;

    public int user_gold;
    public int isimposelimit;
    public int extrayinkuang;
    public int extragongji;
    public int extrazhengzhan;
    public string trooprefreshtime;
    public int extrazhengfu;
    public int token;
    public int tokencd;
    public int tokencdusable;
    public int extranongtian;
    public int nation;
    public int food;
    /// <summary>
    ///商队状态 0 不在征收中 1正常
    /// </summary>
    public int caravanstate;
    /// <summary>
    /// Prints only copper and caravanstate, for example copper:300    caravanstate:1.
    /// </summary>
    public string tologtrade()
    {
        return "copper:" + copper+"    caravanstate:"+caravanstate;
    }
	/// <summary>
	/// Prints copper with the current and maximum food; the other fields are not logged.
	/// </summary>
	public string tolog(){
		return "copper:" + copper+"  food:"+food+"   maxfood:"+maxfood;
	}
}
