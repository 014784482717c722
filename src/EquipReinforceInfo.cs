/// <summary>
/// Holds the reinforce-list reply as one shared instance that getInstance creates lazily and
/// setInstance replaces. getGoodEquipByID searches the payload's equipment list. tolog joins the u,
/// r, h header with the payload's log, so m must be set before tolog is called.
/// </summary>
public class EquipReinforceInfo
{
	private static EquipReinforceInfo instance;
	public int u;
	public int r;
	public int h;
	public EquipReinforceInfoM m;
	public static void setInstance(EquipReinforceInfo instance)
	{
		EquipReinforceInfo.instance = instance;
	}
	public static EquipReinforceInfo getInstance()
	{
		if (EquipReinforceInfo.instance == null)
		{
			return EquipReinforceInfo.instance = new EquipReinforceInfo();
		}
		return EquipReinforceInfo.instance;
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
	public GoodEquip getGoodEquipByID(int id)
	{
		// A missing payload, a missing list or no match all give null.
		if (this.m == null || this.m.equip == null)
		{
			return null;
		}
		// This is a linear scan that skips null entries. When two items share a storeid, the
		// earlier one is returned.
		foreach (GoodEquip current in this.m.equip)
		{
			if (current != null && current.storeid == id)
			{
				return current;
			}
		}
		return null;
	}
	public string tolog()
	{
		return this.tocmd() + "\n" + this.m.tolog();
	}
}
