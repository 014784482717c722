/// <summary>
/// Holds one battle result behind a lazily created shared instance and answers win and loss
/// questions from it. getInstance creates an empty model on first use. setInstance rewrites a label
/// in goldAward and then stores the given object. FightModelM carries both fighters, the battle
/// report and the player update, and builds reward and log text. FightTeam holds one six-field
/// record from FightFormation.parse.
/// </summary>
public class FightModel
{
	public int u;
	public int r;
	public int h;
	public int fromFlag = 2;	//1：新12将的战报	2：原先他们定好的基本格式	3:访贤策报
	public FightModelM m;


	private static FightModel instance = null;
	
	/// <summary>
	/// Returns the same object until setInstance replaces it; after setInstance(null), the next
	/// call creates a fresh empty model.
	/// </summary>
	public static FightModel getInstance ()
	{
		if (null == instance)
		{
			instance = new FightModel();
		}
		
		return instance;
	}
	
	public static void setInstance (FightModel instance)
	{
		// The passed object is edited in place, so the caller's reference also sees the rewritten
		// goldAward.
		if (null != instance && null != instance.m && 
			null != instance.m.goldAward && instance.m.goldAward.Length > 0) {
			string goldAward = instance.m.goldAward.Replace("九洲旗","钻石");
			instance.m.goldAward = goldAward;
		}
		FightModel.instance = instance;
	}
	
	
	/// <summary>
	/// 判断是否是打完之后退出的时候不用判断
	/// </summary>
	/// <returns></returns>
	public bool isWinCorpse ()
	{
		if (null != m && null != m.battlereport)
		{
			// winside 1 counts as a win. Without m or a report, both this and isLost return false.
			return (m.corpse && m.battlereport.winside == 1);
		}
		return false;
	}
	
	public bool isLost ()
	{
		if (null != m && null != m.battlereport)
		{
			return (m.battlereport.winside == 2);
		}
		return false;
	}
	
	public string tolog() {
		// Needs m, its attacker, defender and battlereport to be set, since each one's tolog is
		// called.
		return string.Empty + m.tolog();
	}

}
public class FightModelM
{

	public int defeat;
	public Fighter attacker;
	public Fighter defender;
	public FightBattlereport battlereport;
	public PlayerupdateInfo playerupdateinfo;
	public string[] items;
	public string[] hammer;
	
	public string goldAward;
	public bool corpse;
	public string interchange;
	public int tufei;
	
	public FightModelM()
	{
		
	}
	
	public string getReward ()
	{
		int rewardMark = 0;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		if (null != goldAward && goldAward.Length > 0)
		{
			rewardMark = 1;
			sb.Append("钻石:" + goldAward + "      ");
		}
		if (null != playerupdateinfo)
		{
			// Exploit is the new jyungong minus the stored one: 150 vs 100 appends "     军功50".
			// Zero or a drop adds nothing, and with no gold this leaves "无".
			int exploit = playerupdateinfo.jyungong - PlayerGameData.getInstance().getJyungong();
			if (exploit > 0) {
				rewardMark = 2;
				sb.Append("     军功" + exploit);
			}
		}
		if (rewardMark <= 0) {
			sb.Append("无");
		}
		return sb.ToString();
	}
	
	public string tolog() {
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		
		builder.Append("攻方:" + attacker.tolog() + "\n");
		builder.Append("守方:" + defender.tolog() + "\n");
		builder.Append(battlereport.tolog()); 
		return builder.ToString();
	}
}
public class FightTeam
{
	public const int INDEX_NAME = 0;
	public const int INDEX_ICON = 1;
	public const int INDEX_LEVEL = 2;
	public const int INDEX_SOLDIER_PICTURE = 3;
	public const int INDEX_SOLDIER_MAX_COUNT = 4;
	public const int INDEX_SOLDIER_COUNT = 5;
	
	public const int INDEX_COUNT = 6;
	
	public System.Collections.Generic.List<string> info { get; set;}

	public string posi { get; set; }

	public FightTeam ()
	{
		info = new System.Collections.Generic.List<string>();
	}
}
public class Fighter
{
	public int playerid;
	public int playerlevel;
	public string playername;
	
	public Fighter()
	{
		
	}
	
	public string tolog() {
		return (" ID: " + playerid + " 名字:" + playername + "  LV:" + playerlevel); 
	}
}
