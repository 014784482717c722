/*
 * Holds a caravan screen's data in a static instance that stays null until setInstance stores one.
 * The m payload combines player update info, the current caravan (TradeCaravandto), an auto-pass
 * flag and a list of other players' caravans. tolog chains the tolog methods of these types into
 * one text, with each part on its own line.
 */
using System.Collections.Generic;
using System.Text;

public class ShanDuiInfo
{
    private static ShanDuiInfo instance;
    public int u;
    public int r;
    public int h;
	public ShanDuiInfoM m;

    public static ShanDuiInfo getInstance()
    {
        return instance;
    }
    public static void setInstance(ShanDuiInfo inst)
    {
        instance = inst;

    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }
    public string tolog()
    {
        return tocmd() + " \n" + m.tolog();
    }
}

public class ShanDuiInfoM
{
	public PlayerupdateInfo playerupdateinfo;
	public TradeCaravandto caravandto;
	public int isAutoPass;
	public List<Trade_playercaravandto> playercaravandto;
	/// <summary>
	/// Expects playerupdateinfo, caravandto and the list all to be set. Each list entry adds its
	/// own line, so with an empty list the text ends after the isAutoPass line.
	/// </summary>
	public string tolog()
    {
        StringBuilder sb = new StringBuilder();
		sb.Append(playerupdateinfo.tologtrade()+"\n");
		sb.Append(caravandto.tolog()+"\n");
        sb.Append("isAutoPass:" + isAutoPass + "\n");
		foreach(Trade_playercaravandto s in playercaravandto)
		{
			sb.Append(s.tolog()+"\n");
		}
        return sb.ToString();
    }
}

public class TradeCaravandto
{
	public string addition;
	public int forcecost;
	public int incopper;
	public int max;
	public int merchantId;
	public string merchantName;
	public int passmax;
	public int passnum;
	public int remain;
	public int sendnum;
	public string targetplayername;

	public string tolog(){
		return "addition:" + addition + "   forcecost:" + forcecost + " incopper:     max:"+max + "   merchantId:"+merchantId + "   merchantName:"+merchantName+"   passmax:"+passmax+"   remain:"+remain+"   sendnum:"+sendnum+"  targetplayername:"+targetplayername;
	}
}


public class Trade_playercaravandto
{
	/// <summary>
	/// String fields start as string.Empty, so any field the data leaves unset reads as empty text
	/// rather than null.
	/// </summary>
	public string addition=string.Empty ;
	public int applynum;
	public string areaname=string.Empty ;
	public int caravanid;
	public string flag=string.Empty ;
	public int incopper;
	public string legionname=string.Empty ;
	public int merchantId;
	public string merchantName=string.Empty ;
	public string officername=string.Empty ;
	public int playerlv;
	public string playername=string.Empty ;
	public int scope;
	public int skin;

	public string tolog(){
		return "addition:" + addition + "  applynum:" + applynum + "  areaname:"+areaname + " incopper:"+incopper + "  playerlv:"+playerlv;
	}
}
