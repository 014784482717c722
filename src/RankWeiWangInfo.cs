/*
 * Holds prestige rank data in a lazily created singleton, read by PaiMing for tabs 0 and 2 and by
 * WeiWang. m carries two row lists: prestigerank, which page 0 is built from and which lookups
 * search, and prestigerankAdded, which WeiWang uses for later pages. clear empties both lists but
 * keeps m and the list objects.
 */
using System.Collections.Generic;
using System.Text;
public class RankWeiWangInfo
{
    public int u;//uid
    public int r;
    public int h;//head
    public RankWeiWangInfoM m;

    private static RankWeiWangInfo instance;
    public RankWeiWangInfo()
    {
    }




    public static void setInstance(RankWeiWangInfo instance)
    {
        RankWeiWangInfo.instance = instance;
    }

    /// <summary>
    /// Never returns null. The first call creates an instance whose m stays null until m is
    /// assigned or setInstance supplies another object.
    /// </summary>
    public static RankWeiWangInfo getInstance()
    {
        if (instance == null)
        {
            instance = new RankWeiWangInfo();
            return instance;
        }
        return instance;
    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

    public void clear()
    {
        // A null m is left as it is. Existing lists stay allocated but empty.
        if (m != null)
        {
            if (m.prestigerank != null) m.prestigerank.Clear();
            if (m.prestigerankAdded != null) m.prestigerankAdded.Clear();
        }
    }

    public ItemRankWeiWang getItemRankWeiWangByPeiMing(int peiming)
    {
        if (m == null || m.prestigerank == null)
        {
            return null;
        }
        // Only prestigerank is searched, so a row that exists only in prestigerankAdded gives
        // null.
        foreach (ItemRankWeiWang itm in m.prestigerank)
        {
            if (itm != null)
            {
                if (itm.paiMing == peiming)
                {
                    return itm;
                }
            }
        }
        return null;
    }
    public string tolog()
    {
        return tocmd() + "\n" + m.tolog();
    }
}
public class RankWeiWangInfoM
{

    public List<ItemRankWeiWang> prestigerank;
    public List<ItemRankWeiWang> prestigerankAdded;
    public int rowscount;
    public RankWeiWangInfoM()
    {
    }
    public string tolog()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("rowscount:" + rowscount + "\n");
        sb.Append("Ranklist ItemRankWeiWang：\n");
        foreach (ItemRankWeiWang w in prestigerank)
        {
            sb.Append(w.tolog() + "\n");
        }
        return sb.ToString();
    }
}

/// <summary>
/// One prestige row. paiMing is the value lookups match and is appended to the row's object name in
/// WeiWang. areaId and scopeId go to loadArea, and playerName is the chat and mail target.
/// </summary>
public class ItemRankWeiWang
{
    public int areaId;
    public string flag;
    public string guanZhi;
    public string legionName;
    public string nation;
    public int paiMing;
    public int playerLevel;
    public string playerName;
    public string position;
    public int prestige;
    public int scopeId;
    public string sign;
    public int skin;

    public ItemRankWeiWang()
    {
    }
    public string tolog()
    {
        return "\t\t\tpaiMing:" + paiMing + "   playerName:" + playerName + "  lv" + playerLevel + "  prestige:" + prestige + "   areaId:" + areaId;
    }
}

public class ItemRankLegion
{
    public string armyleader;
    public int armyleaderid;
    public string badge;
    public int badgelv;
    public int legionid;
    public int legionlv;
    public string legionname;
    public int maxnum;
    public string message;
    public int nation;
    public int num;
    public int top;



    public ItemRankLegion()
    {
    }
    public string tolog()
    {
        return "\t\t\ttop:" + top + "   legionname:" + legionname + "  legionlv" + legionlv + "  armyleader:" + armyleader + "   nation:" + nation + "  message:" + message;
    }
}
