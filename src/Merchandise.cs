/// <summary>
/// Holds the fields of one merchandise item shown in WeiPai's item panel. tolog writes the name,
/// picture, stage name and level on one line.
/// </summary>
public class Merchandise
{
	public int attribute;
	public int chip;
	public int cost;
	public int equiptype;
	public int hp;
	public int merchandiseid;
	public int merchandiselv;
	public string merchandisename;
	public int merchandisequality;
	public string pic;
	public string stagename;
	public bool iszhenling;
	public string tolog()
	{
		return string.Concat(new object[]
		{
			" 委派出来的物品:  ",
			this.merchandisename,
			"   ",
			this.pic,
			" ",
			this.stagename,
			" ",
			this.merchandiselv
		});
	}
}
