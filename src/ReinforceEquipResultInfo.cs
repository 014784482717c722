/// <summary>
/// Holds the result of one reinforce action as a shared instance with a u, r, h header and the
/// payload m. getInstance creates it lazily, setInstance replaces it, and tolog requires m to be
/// set.
/// </summary>
public class ReinforceEquipResultInfo
{
	private static ReinforceEquipResultInfo instance;
	public int u;
	public int r;
	public int h;
	public ReinforceEquipResultInfoM m;
	public static void setInstance(ReinforceEquipResultInfo instance)
	{
		ReinforceEquipResultInfo.instance = instance;
	}
	public static ReinforceEquipResultInfo getInstance()
	{
		if (ReinforceEquipResultInfo.instance == null)
		{
			return ReinforceEquipResultInfo.instance = new ReinforceEquipResultInfo();
		}
		return ReinforceEquipResultInfo.instance;
	}
	private string tocmd()
	{
		return string.Concat(new object[]
		{
			"uid:",
			this.u,
			" r:",
			this.r,
			" head:",
			this.h
		});
	}
	public string tolog()
	{
		return this.tocmd() + "\n" + this.m.tolog();
	}
}
