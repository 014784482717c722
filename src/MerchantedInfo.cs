/// <summary>
/// Keeps the merchant reply as one shared instance that WeiPai.setData reads. getInstance creates
/// an empty instance on first use and setInstance replaces it. getMerchantByID resolves merchant
/// ids from the payload's list, and tolog needs m to be set.
/// </summary>
public class MerchantedInfo
{
	private static MerchantedInfo instance;
	public int u;
	public int r;
	public int h;
	public MerchantedInfoM m;
	public static void setInstance(MerchantedInfo instance)
	{
		MerchantedInfo.instance = instance;
	}
	public static MerchantedInfo getInstance()
	{
		if (MerchantedInfo.instance == null)
		{
			return MerchantedInfo.instance = new MerchantedInfo();
		}
		return MerchantedInfo.instance;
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
	/// <summary>
	/// Returns the first non-null merchant with the given id. Returns null when the payload or its
	/// list is missing, or when no merchant matches.
	/// </summary>
	public Merchant getMerchantByID(int mid)
	{
		if (this.m == null || this.m.merchant == null)
		{
			return null;
		}
		Merchant result = null;
		if (this.m.merchant != null)
		{
			foreach (Merchant current in this.m.merchant)
			{
				if (current != null && current.merchantid == mid)
				{
					return current;
				}
			}
		}
		return result;
	}
}
