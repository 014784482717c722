/*
 * Holds the reply to a collection request in a static instance that stays null until setInstance
 * stores one. getResult turns the payload's gains into a toast line. updateInfo copies the reply
 * into PlayerGameData and into ZhengShouInitInfo's imposedto, so player totals and the collection
 * panel show the new values. Both methods return early when m is null.
 */
using System.Text;

public class ZSResult
{
    private static ZSResult instance;
    public int u;
    public int r;
    public int h;
	public ZSResultM m;

    public static ZSResult getInstance()
    {
        return instance;
    }
    public static void setInstance(ZSResult inst)
    {
        instance = inst;

    }
    public string getResult()
    {
        if (null == m)
        {
            return string.Empty;
        }
        return m.getResult();
    }
	public void updateInfo()
    {
        if (null == m)
        {
            return;
        }
		m.updateInfo();
    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }
    public string tolog()
    {
        return tocmd() + "\n" + m.ToString();
    }
}

public class ZSResultM
{
	public PlayerupdateInfo playerupdateinfo;
	public int golddis;//获取钻石
	public int cooperdis;//获取银币
	public int imposenum;//征收次数
	public int copper;//银币总量
	public int legiontexdis;//资源
	public int loyalty;//忠诚度
	public int imposecdusable;
	public int hammer;
	public int cost;
	public int imposecd;
	public ZSRandomEvent larrydto;
	
	public void updateInfo()
	{
		PlayerGameData gd = PlayerGameData.getInstance();
		gd.setGold(playerupdateinfo.sys_gold, playerupdateinfo.user_gold);
		gd.m.player.prestige = playerupdateinfo.prestige;
		gd.m.player.copper = playerupdateinfo.copper;
		gd.m.player.jyungong = playerupdateinfo.jyungong;
		
		ZhengShouInitInfo zhengshou = ZhengShouInitInfo.getInstance();
		// Needs the ZhengShouInitInfo instance and its imposedto to exist already, because the
		// values below are written into them in place.
		Imposedto info = zhengshou.m.imposedto;
		
		info.imposecdusable = imposecdusable;
		info.imposenum = imposenum;
		info.loyalty = loyalty;
		info.imposecd = imposecd;
		// The remaining cooldown restarts from the reply's imposecd, and ZhenShouCtrl.updateCD
		// then counts it down.
		info.lastimposetime = imposecd;
		info.forceimposecost = cost;
		gd.m.player.imposecd = info.lastimposetime;
		gd.m.player.imposecdusable = info.imposecdusable;
	}

    public string getResult()
    {
		StringBuilder sb = new StringBuilder();

		// Only positive amounts are listed. For example, cooperdis 500, golddis 0 and legiontexdis
		// 20 give 获得 银币:500   额外获得军团捐献:20银币. With nothing positive the text is just 获得, which is
		// still non-empty.
		sb.Append("获得 ");
		if(cooperdis	>0)
			sb.Append("银币:" + cooperdis);
		if(golddis > 0)
			sb.Append("   钻石:" + golddis);
		if(legiontexdis > 0)
			sb.Append("   额外获得军团捐献:" + legiontexdis+"银币");
        return sb.ToString();
    }
}

public class ZSRandomEvent
{
	public string optdisc1;
	public string optdisc2;
	public string name;
	public string disc;
}
