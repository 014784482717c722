/*
 * Holds the area map snapshot (the city list) behind a static instance that other code sets and
 * reads. Its methods look up and change entries in m.city. getCityByIndex and updateSign return
 * quietly when m or its list is null. tolog needs m to be set.
 */
using UnityEngine;

public class AreaKuanInfo  {

    private static  AreaKuanInfo instance;
    public int u ;
    public int r;
    public int h ;

    public AreaKuanInfoM m;

	public AreaKuanInfo(){
	}

    public static void setInstance(AreaKuanInfo inst)
    {
        instance = inst;
    }

    public static AreaKuanInfo getInstance()
    {
        return instance;
    }

    public bool isAreaData()
    {
        if(m == null || m.city == null)
        {
            return false;
        }
        bool b = true;
        // The result follows the last non-null city that meets either test, starting from true.
        // For example, cities (skin 12, tax 5) then (skin 3, tax 0) give true. A skin of exactly
        // 10 changes nothing, and an empty list returns true.
        foreach(City c in m.city)
        {
            if(c != null)
            {
                if(c.skin < 10 && c.taxrate <= 0)
                {
                    b =  true;
                }
                else if(c.skin >10 && c.taxrate >0)
                {
                    b =  false;
                }
            }
        }
        return b;
    }

    public City getCityByIndex(int index)
    {
        if(m == null || m.city == null)
        {
            return null;
        }
        // Matches the City.index field, not the list position, and returns the first hit or null.
        foreach(City c in m.city)
        {
            if(c != null)
            {
                if(c.index == index)
                {
                    return c;
                }
            }
        }
        return null;
    }

    public void updateSign(string sign)
    {
        if(m == null || m.city == null)
        {
            return ;
        }
        foreach(City c in m.city)
        {
            if(c != null)
            {
                // Needs PlayerGameData's instance to be set. Only the first city owned by the
                // current player gets the banner, and nothing changes if the player has none.
                if(c.playerid == PlayerGameData.getInstance().getPlayerID())
                {
                    c.citybanner = sign;
                    break;
                }
            }
        }
    }

    private string tocmd()
    {
        return "uid:" +this.u +" r:" +this.r +" head:" +this.h;
    }

    public string tolog()
    {
        return tocmd() + "  \n" + this.m.tolog();
    }
}
