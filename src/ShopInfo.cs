/// <summary>
/// Holds the shop list reply as one shared instance that getInstance creates lazily and setInstance
/// replaces. getGoodInShopByID looks items up in its goods list, and tolog requires m to be set.
/// </summary>
public class ShopInfo
{
	private static ShopInfo instance;
	public int u;
	public int r;
	public int h;
	public ShopInfoM m;
	public static void setInstance(ShopInfo instance)
	{
		ShopInfo.instance = instance;
	}
	public static ShopInfo getInstance()
	{
		if (ShopInfo.instance == null)
		{
			return ShopInfo.instance = new ShopInfo();
		}
		return ShopInfo.instance;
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
	/// <summary>
	/// A linear scan that returns the first non-null item whose id matches. Returns null when the
	/// payload or list is missing, or when nothing matches.
	/// </summary>
	public GoodInShop getGoodInShopByID(int id)
	{
		if (this.m == null || this.m.goodsdto == null)
		{
			return null;
		}
		foreach (GoodInShop current in this.m.goodsdto)
		{
			if (current != null && current.id == id)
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
