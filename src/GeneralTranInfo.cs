/*
 * Holds the shared hero-training data. A lazily created instance, replaceable through setInstance,
 * wraps GeneralTranInfoM with the heroes, training modes, time modes, slot counts and a pending
 * message. The wrapper methods return null, "0" or nothing when m is missing, and otherwise
 * delegate to m or read from it. Hero lookups take the first match by pic or generalid, while
 * training modes are addressed by one-based position. Trainmodel and Timemodel format themselves
 * for display and for the debug dump.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class GeneralTranInfo
{
    private static GeneralTranInfo instance = null;
    public int u;
    public int r;
    public int h;
    public GeneralTranInfoM m;
	public static GeneralTranInfo getInstance()
	{
		if(instance==null)
		{

            instance = new GeneralTranInfo();
			return instance;
		}
		return instance;
	}
	
	public static void setInstance(GeneralTranInfo g)
	{
		instance=g;
	}

    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

    public General getGeneralByPic(string pic)
    {
        if (m == null)
        {
            return null;
        }
        return m.getGeneralByPic(pic);
    }

    public General getGeneralByID(int id)
    {
        if (m == null)
        {
            return null;
        }
        return m.getGeneralByID(id);
    }

    public Trainmodel getTrainModel(int model)
    {
        if (m == null || m.trainmodel==null)
        {
            return null;
        }
        // model is one-based: model 2 returns trainmodel[1]. A null entry at that position, or a
        // model outside 1 to Count, yields null.
        for (int i = 0; i < m.trainmodel.Count; i++)
        {
            Trainmodel tm = m.trainmodel[i];
            if (tm != null)
            {
                if (i + 1 == model)
                {
                    return tm;
                }
            }
        }
        return null;
    }

    /// 
    /// 当前训练位置
    /// 
    public string getTrainPositon()
    {
        if (m == null)
        {
            return "0";
        }
        // Reads as current over maximum, for example "3/5" with three of five slots in use.
        return m.currentnum + "/" + m.maxnum;
    }

    /// 
    /// 获取徒费消息
    /// 
    public string getTufeiMsg()
    {
        if (m == null)
        {
            return null;
        }
        // An empty string means there is no message; clearTufeiMsg resets it to empty.
        return m.msg;
    }

    /// 
    /// 清除徒费消息
    /// 
    public void clearTufeiMsg() {
        if (m == null) {
            return;
        }
        // Sets an empty string rather than null, so getTufeiMsg returns a non-null value after a
        // clear.
        m.msg = string.Empty;
    }

    public string tolog()
    {
        return tocmd() + "\n" + m.tolog();
    }
}

public class GeneralTranInfoM
{
    public PlayerupdateInfo playerupdateinfo;
    public int tufeiTokenCount;//团费令牌数
    public int maxnum;//可以训练的最大英雄数量
    public int currentnum;//当前训练的英雄数量
    public string msg = string.Empty;//徒费消息
    //如果没有msg，则认为没有徒费
    public int goldguide;//表示挂机的时候花的是否是金币
    public int cost;//开启挂机用钻
    public int guidecdusable;//挂机加速cd可用与否,1可用，0不可用
    public int cd;//挂机加速需要的时间
    public List<Trainmodel> trainmodel;//训练模式
    public List<Timemodel> timemodel;//时间模式，用来加速英雄训练
    public List<General> general;
    public Generaldto generaldto;

    public General getGeneralByPic(string pic)
    {
        // A null pic is logged and answered with null before the list is touched; the list itself
        // must be non-null.
        if (pic == null)
        {
            Debug.Log("--------getGeneralByPic  pic null---------");
            return null;
        }
        General g = null;
        // Stops at the first non-null General whose pic equals the argument by string value, or
        // returns null when none matches.
        for (int i = 0; i < general.Count; i++)
        {
            General gnl = general[i];
            if (gnl != null)
            {
                if (pic == gnl.pic)
                {
                    if (gnl.pic == pic)
                    {
                        g = gnl;
                        break;
                    }
                }
            }
        }
        return g;
    }

    public General getGeneralByID(int id)
    {
        // Same scan by generalid; null when no entry matches, and general must be non-null.
        General g = null;
        for (int i = 0; i < general.Count; i++)
        {
            General gnl = general[i];
            if (gnl != null)
            {
                if (id == gnl.generalid)
                {
                    g = gnl;
                    break;
                }
            }
        }
        return g;
    }

    private string tolog1()
    {
        return "英雄训练信息 currentnum:" + currentnum + "   maxnum:" + maxnum + "  guidecdusable:"
            + guidecdusable + "  时间cd:" + cd + "   msg:" + msg;
    }

    public string tolog()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(tolog1() + "\n");
        // generaldto, trainmodel, timemodel and general must all be set for this dump.
        sb.Append("\tgeneraldto:" + generaldto.tolog() + "\n");
        sb.Append("训练模式：\n");
        foreach (Trainmodel tm in trainmodel)
        {
            sb.Append("\t\t\t" + tm.tolog() + "\n");
        }
        sb.Append("时间模式：\n");
        foreach (Timemodel tiem in timemodel)
        {
            sb.Append("\t\t\t" + tiem.tolog() + "\n");
        }
        sb.Append("英雄表：\n");
        foreach (General g in general)
        {
            sb.Append("\t\t\t" + g.tolog() + "\n");
        }
        return sb.ToString();
    }
}

public class General
{
    public string generalname;
    public int generalid;
    public int generalexp;
    public int generallevel;
    public string pic;
    public int nextlevelexp;
    public int onformation;//未上阵就为-1
    public int trainflag;//兵还是茶馆，剩余训练中，剩余空闲，挂机中
    public int trainmodel;//训练模式
    public int exppermin;//每分钟经验
    public int jyungongexp;
    public int jyungong;
    //训练的剩余时间类型
    public int remainingtime;//剩余时间

    public string tolog()
    {
        return generalname + "   " + pic + "    " + generalid + "    " + generallevel +
            "  trainflag:" + trainflag + "   trainmodel:" + trainmodel + "   onformation:" + onformation
            + "  remainingtime:" + remainingtime;
    }
}

public class Trainmodel
{
    public float times;//倍数
    public string name;
    public string cost;//花销

    public string toFormat()
    {
        // The p format shows times as a percentage, so times 1.5 prints as 150 percent (decimals
        // and sign depend on culture), followed by cost inside the brackets.
        return string.Format("{0}({1:p}   {2})", name, times, cost);
    }
    public string tolog()
    {
        return toFormat();
    }
}


//时间模式
public class Timemodel
{
    public int id;
    public int time;
    public string timeunit;
    public string cost;

    public string tolog()
    {
        return id + "  " + time + "  " + timeunit + "  " + cost;
    }
}
