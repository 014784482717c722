/*
 * Declares plain message records for hero data. They cover a response wrapper around one
 * Generaldto, the Generaldto hero record itself, and a training-slot response. That response
 * carries current and maximum slot counts with the cost of opening a slot. Each wrapper keeps u, r
 * and h beside its payload m, and the tolog methods only build debug text.
 */
using UnityEngine;

public class GeneraldtoInfo
{
    public int u;
    public int r;
    public int h;
    public GeneraldtoInfoM m;

    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }
}

public class GeneraldtoInfoM
{
    public Generaldto generaldto;
}

// 武将属性
public class Generaldto
{
    public int onformation;//未上阵就为-1，在阵法：阵法的序号
    public int coppercost;
    public int forces;
    public int generalexp;
    public int generalid;
    public int generallevel;
    public string generalname;
    public int intelligence;
    public string intro;
    public int leader;
    public long maxsolidernum;
    public long nextlevelexp;//下个等级所需
    public string pic;
    public int shiftlv;//挂机的时候, 当shiflv>0时, 表示英雄可以转职
    public string skillintro;//技能描述
    public string skillname;//技能名
    public long solidernum;
    public string troopintro;//兵种的描述
                             //代表兵种级别的，当前16级就是1
    public int trooplevel;
    public string troopname; //兵种名称
                             //兵种阶段名
    public string troopstagename;
    public string trooptypename;

    public string tolog3()
    {
        // Only the three base stats, appended at the end of tolog.
        return " 三围 leader:" + leader + "  forces:" + forces + "  intelligence:" + intelligence;
    }
    public string tolog()
    {
        return "   \tgeneralname:" + generalname + " pic:" + pic + " generallevel:" + generallevel + " generalid:" + generalid
            + "  coppercost:" + coppercost + "   " + tolog3();
    }
}

public class TrainPositionInfo
{
    public int u;
    public int r;
    public int h;
    public TrainPositionInfoM m;
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

    public string tolog()
    {
        // Puts the header and payload on one line, unlike the other wrappers that split them with
        // a newline; m must be set.
        return tocmd() + "     " + m.tolog();
    }
}

/// 
/// 获得空位英雄列表信息
/// 
public class TrainPositionInfoM
{
    public PlayerupdateInfo playerupdateinfo;
    public int maxnum; //可以训练的最大英雄数量
    public int currentnum;//当前训练的英雄数量
    public int cost; //开启空位的费用

    public string tolog()
    {
        // For cost 20, currentnum 3 and maxnum 5 this gives "   cost:20   3 / 5".
        return "   cost:" + cost + "   " + currentnum + " / " + maxnum;
    }
}
