/*
 * Holds the vassal list in a static instance that getInstance creates on first use. getInstance
 * therefore never returns null, but m stays null until setInstance stores loaded data;
 * ShuChengCtrl.setData checks for this. The payload holds the slot cap maxvassalnum and a list of
 * Vassal entries.
 */
using System.Collections.Generic;
using System.Text;

public class ShuChengInfo
{
    private static ShuChengInfo instance;
    public int u;
    public int r;
    public int h;
    public ShuChengInfoM m;
    
    public static ShuChengInfo getInstance()
    {
        if (null == instance)
        {
            instance = new ShuChengInfo();
        }
        return instance;
    }
    public static void setInstance(ShuChengInfo src)
    {
        instance = src;

    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }
    public string tolog()
    {
        return tocmd() + "       " + m.tolog();
    }
}

public class ShuChengInfoM
{
	public int maxvassalnum;
	public List<Vassal> vassal;
	public string tolog()
    {
		StringBuilder sb = new StringBuilder();

		sb.Append("maxvassalnum:"+maxvassalnum);
		// Entries are appended with no separator. Each one prints its area name, coppers, skin,
		// scope and player name.
		foreach(Vassal v in vassal)
		{
			sb.Append(v.tolog());
		}

        return sb.ToString();
    }
}

public class Vassal
{
	public string areaname;
	public int coppers;
	public string flag;
	public string lastupdatetime;
	public string legionname;
	public string officername;
	public int playerid;
	public int playerlevel;
	public string playername;
	public int scope;
	public int skin;
	
	public string tolog()
    {
        return areaname + "  "+coppers+" "+skin+" "+scope+" "+playername;
    }
}
