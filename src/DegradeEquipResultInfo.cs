/// <summary>
/// Holds the result of an equipment downgrade as one shared instance with a u, r, h header and the
/// payload m. getInstance creates an empty instance on first use and setInstance replaces it.
/// getCopperTip and tolog both read the payload.
/// </summary>
public class DegradeEquipResultInfo
{
	private static DegradeEquipResultInfo instance;
	public int u;
	public int r;
	public int h;
	public DegradeEquipResultInfoM m;
	public static void setInstance(DegradeEquipResultInfo instance)
	{
		DegradeEquipResultInfo.instance = instance;
	}
	public static DegradeEquipResultInfo getInstance()
	{
		if (DegradeEquipResultInfo.instance == null)
		{
			return DegradeEquipResultInfo.instance = new DegradeEquipResultInfo();
		}
		return DegradeEquipResultInfo.instance;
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
	public string getCopperTip()
	{
		if (this.m == null)
		{
			return string.Empty;
		}
		// The refunded amount is wrapped in an NGUI colour tag that runs from [00ff00] to [-].
		// With no payload the tip is an empty string instead.
		return string.Format("{0},返还[00ff00]{1}银币[-]", "降级成功", this.m.cost);
	}
	public string tolog()
	{
		return this.tocmd() + "\n" + this.m.tolog();
	}
}
