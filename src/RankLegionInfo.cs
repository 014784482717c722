/*
 * Holds legion rank data in a lazily created singleton and finds a legion row by its top value.
 * getInstance creates an empty instance on first use, and setInstance replaces it, so callers see
 * whichever object was set last.
 */
using System.Collections.Generic;
using System.Text;

public class RankLegionInfo
{
    public int u;//uid
    public int r;
    public int h;//head
    public RankLegionInfoM m;
    private static RankLegionInfo instance;
    
    public RankLegionInfo()
    {
    }

    public static void setInstance(RankLegionInfo instance)
    {
        RankLegionInfo.instance = instance;
    }

    public static RankLegionInfo getInstance()
    {
        if (instance == null)
        {
            instance = new RankLegionInfo();
            return instance;
        }
        return instance;
    }
    public ItemRankLegion getItemRankLegionByPeiMing(int peiming)
    {
        if (m == null || m.legionrank == null)
        {
            return null;
        }
        // Scans in list order and returns the first non-null row whose top equals peiming. A
        // missing m, a missing list or no match gives null.
        foreach (ItemRankLegion itm in m.legionrank)
        {
            if (itm != null)
            {
                if (itm.top == peiming)
                {
                    return itm;
                }
            }
        }

        return null;
    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }


    public string tolog()
    {
        return tocmd() + "\n" + m.tolog();
    }
}
public class RankLegionInfoM
{

    public List<ItemRankLegion> legionrank;
    public int rowscount;
    public RankLegionInfoM()
    {
    }

    public string tolog()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("rowscount:" + rowscount + "\n");
        sb.Append("Ranklist 军团ItemRankLegion：\n");
        // legionrank is iterated without a null check here, so m must hold a list before tolog is
        // called.
        foreach (ItemRankLegion w in legionrank)
        {
            sb.Append(w.tolog() + "\n");
        }
        return sb.ToString();
    }
}
