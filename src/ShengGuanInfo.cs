/*
 * Holds office promotion data in a static instance that getInstance creates on first use. The
 * payload pairs the current office (officerdto) and the next office (nextofficerdto) with an
 * OfficerState of cooldowns and flags. OfficeDto carries both current and next fields, and each
 * tolog prints one half: tolog1 the current values and tolog2 the next ones.
 */
using System.Text;

public class ShengGuanInfo
{
    private static ShengGuanInfo instance;
    public int u;
    public int r;
    public int h;
    public ShengGuanInfoM m;
    
    public static ShengGuanInfo getInstance()
    {
        if (null == instance)
        {
            instance = new ShengGuanInfo();
        }
        return instance;
    }
    public static void setInstance(ShengGuanInfo src)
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

public class ShengGuanInfoM
{
	public PlayerupdateInfo playerupdateinfo;
	public OfficeDto officerdto;
	public OfficeDto nextofficerdto;
	public OfficerState officerstate;
	/// <summary>
	/// Logs only the three office parts and leaves out playerupdateinfo. All three parts must be
	/// non-null.
	/// </summary>
	public string tolog()
    {
		StringBuilder sb = new StringBuilder();

		sb.Append("officerdto:"+officerdto.tolog1()+"\n");
        sb.Append("nextofficerdto:"+nextofficerdto.tolog2()+"\n");
        sb.Append("officerstate:" + officerstate.tolog() + "\n");
        return sb.ToString();
    }
}

public class OfficeDto
{
	public int nowcopper;
	public string nowname;
	public int prestige;
	public int prestigetop;

	public int nextatt;
	public int nextcopper;
	public int nextdef;
	public int nextfame;
	public string nextgeneral;
	public int nextid;
	public string nextname;
	public int nextrank;
	public int reduceprestige;

	/// <summary>
	/// Current side: copper, name, prestige against its cap, and reduceprestige.
	/// </summary>
	public string tolog1(){
		return "nowcopper:" + nowcopper + "  nowname:" + nowname + "  prestige:"+prestige + "  prestigetop:"+prestigetop+"      reduceprestige:"+reduceprestige;
	}
	/// <summary>
	/// Next side: the next* fields plus reduceprestige.
	/// </summary>
	public string tolog2(){
		return "nextatt:" + nextatt + "  nextcopper:" + nextcopper + "  nextdef:"+nextdef + "  nextfame:"+nextfame+"      nextgeneral:"+nextgeneral+"      nextid:"+nextid+"      nextname:"+nextname+"      nextname:"+nextname+"      nextrank:"+nextrank+"  reduceprestige" + reduceprestige;
	}
	
}

public class OfficerState
{
	public bool cancont;
	public int contribejg_cd;
	public int disjungong;
	public int dispres;
	public int savesalary_cd;

	public string tolog(){
		return "cancont:" + cancont + "  contribejg_cd:" + contribejg_cd + "  disjungong:"+disjungong + "  dispres:"+dispres+"      savesalary_cd:"+savesalary_cd;
	}
}
