/// <summary>
/// Payload of a reinforce result, holding the message, player update and cooldown values. tolog
/// writes only cd, upgradecdusable and magic.
/// </summary>
public class ReinforceEquipResultInfoM
{
	public string message;
	public PlayerupdateInfo playerupdateinfo;
	public int magic;
	public int canusegold;
	public int flag;
	public int magicstate;
	public int upgradecdusable;
	public int cd;
	public int replaySilver;
	public string tolog()
	{
		return string.Concat(new object[]
		{
			"   cd:",
			this.cd,
			"   upgradecdusable:",
			this.upgradecdusable,
			"     magic:",
			this.magic
		});
	}
}
