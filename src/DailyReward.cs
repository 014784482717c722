/**
 * 每日登陆奖励数据
 */
public class DailyReward
{
    public int u;
    public int r;
    public int h;

    /// <summary>
    /// Holds the parsed reward state. When it is null, tolog returns an error text and
    /// CtrlHDLoginDaily.gc skips its reset.
    /// </summary>
    public DailyRewardM m;

    private static DailyReward instance;

    public DailyReward() { }

    /// <summary>
    /// Lazily creates one shared instance. setInstance can replace it, even with null, which the
    /// next call then refills.
    /// </summary>
    public static DailyReward getInstance()
    {
        if (instance == null)
        {
            instance = new DailyReward();
        }
        return instance;
    }

    public static void setInstance(DailyReward instance)
    {
        DailyReward.instance = instance;
    }

    public string tolog()
    {
        if (m == null) { return "71101 error"; }
        return "\t是否要领奖\tday=" + m.day + "  " + m.isTodayAwardbool + "   " + m.message;
    }

}

	
	
public class DailyRewardM
{
	public int day;
	public bool isTodayAwardbool;
	public string message;
}
