/// <summary>
/// Holds one battle's result fields; tolog joins winner side, message, both sides' life lost, win
/// rate and raw report into text.
/// </summary>
public class FightBattlereport
{
	//赢方 0 攻方 1 守方
	public int winside;
	public int fround;

	public string id;

	public string report;

	public string message;

	public int attlost;

	public int deflost;

	public string winp;

	public FightBattlereport()
	{

	}

	public string tolog()
	{
		return "赢方:" + winside + " " + message + "\n 击方损失生命:" + attlost + "  守方损失生命:"
			+ deflost + " \n胜率" + winp + "\n具体的战报:" + report;
	}
}
