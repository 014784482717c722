/// <summary>
/// Payload of a downgrade result. tolog writes only flag and cost, on one indented line.
/// </summary>
public class DegradeEquipResultInfoM
{
	public PlayerupdateInfo playerupdateinfo;
	public int flag;
	public int cost;
	public int usesize;
	public string tolog()
	{
		return string.Concat(new object[]
		{
			"   flag:",
			this.flag,
			"   cost:",
			this.cost
		});
	}
}
