/// <summary>
/// Singleton holder for a buy reply with uid u, result r, head h and payload m; getInstance creates
/// it lazily, setInstance replaces it, and tolog needs m to be set.
/// </summary>
public class ShopGoodBuyInfo
{
	private static ShopGoodBuyInfo instance;
	
	public int h;
	public ShopGoodBuyInfoM m;
	public int r;
	
	public int u;
	
	public ShopGoodBuyInfo()
	{
	}
	
	public static void setInstance(ShopGoodBuyInfo instance)
	{
		ShopGoodBuyInfo.instance = instance;
	}
	
	public static ShopGoodBuyInfo getInstance()
	{
		if (instance == null)
			return instance = new ShopGoodBuyInfo();
		return instance;
	}

	private string tocmd()
	{
		return "uid:" + u + " r:" + r + " head:" + h;
	}
	public string tolog()
	{
		return tocmd() + "\n" + m.tolog();
	}
}
