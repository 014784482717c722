/// <summary>
/// Holds one merchant's id, cost, gold and texts. WeiPai matches merchantid against sprite names,
/// and tolog writes every field except merchantintro.
/// </summary>
public class Merchant
{
	public int canUseGold;
	public int cost;
	public int gold;
	public int merchantid;
	public string merchantintro;
	public string merchantname;
	public string tolog()
	{
		return string.Concat(new object[]
		{
			"merchantid:",
			this.merchantid,
			" cost:",
			this.cost,
			" gold: ",
			this.gold,
			"  canUseGold: ",
			this.canUseGold,
			"  merchantname: ",
			this.merchantname
		});
	}
}
