/*
 * Payload of the merchant reply: an optional merchandise item, the merchant list and cooldown
 * values. tolog writes the scalar line, then the merchandise line if one is present, then one line
 * per merchant. merchant must therefore be non-null, while merchandise may be null.
 */
using System.Collections.Generic;
using System.Text;
public class MerchantedInfoM
{
	public PlayerupdateInfo playerupdateinfo;
	public Merchandise merchandise;
	public List<Merchant> merchant;
	public int canUseGold;
	public int first;
	public int appointcdusable;
	public int cd;
	public int storeId;
	public string tolog1()
	{
		return string.Concat(new object[]
		{
			"first:",
			this.first,
			"   appointcdusable:",
			this.appointcdusable,
			"   cd:",
			this.cd,
			"   storeId:",
			this.storeId,
			"\n"
		});
	}
	public string tolog()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(this.tolog1());
		if (this.merchandise != null)
		{
			stringBuilder.Append(this.merchandise.tolog() + "\n");
		}
		foreach (Merchant current in this.merchant)
		{
			stringBuilder.Append(current.tolog() + "\n");
		}
		return stringBuilder.ToString();
	}
}
