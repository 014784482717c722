/*
 * Payload of the shop list reply: storage counts, cooldown, cost, the goods on the page and paging
 * data. tolog writes the counters, then one line per good, then the paging data. goodsdto and
 * pagingdata must both be non-null.
 */
using System.Collections.Generic;
using System.Text;
public class ShopInfoM
{
	public int storesize;
	public int category;
	public int usesize;
	public int cd;
	public int cost;
	public List<GoodInShop> goodsdto;
	public PageData pagingdata;
	public string tolog1()
	{
		return string.Concat(new object[]
		{
			"storesize:",
			this.storesize,
			"   usesize:",
			this.usesize,
			"   cd:",
			this.cd,
			"   cost:",
			this.cost,
			"\n"
		});
	}
	public string tolog()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(this.tolog1());
		foreach (GoodInShop current in this.goodsdto)
		{
			stringBuilder.Append(current.tolog() + "\n");
		}
		stringBuilder.Append("pagingdata ->" + this.pagingdata.tolog());
		return stringBuilder.ToString();
	}
}
