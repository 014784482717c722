/// <summary>
/// Holds the fields of one equipment item and builds display text from them: the attribute text,
/// the star level, the owner name or a placeholder, and an NGUI colour for each quality value.
/// </summary>
public class GoodEquip
{
	public int bindstatus;
	public int category;
	public int cbtime;
	public int coppercost;
	public int degradeable;
	public int degradecoppercost;
	public int equiplevel;
	public int equiplimitlv;
	public int equiptype;
	public int hp;
	public int quality;
	public int storeid;
	public int upgradeable;
	public string equipintro = string.Empty;
	public string equipname = string.Empty;
	public string equipstagename = string.Empty;
	public string generalname = string.Empty;
	public string pic = string.Empty;
	public object attribute;
	public int[] hole;
	public string getAttrDes()
	{
		// attribute is an object, so concatenation uses its ToString, and a null attribute adds
		// nothing after the plus sign.
		return Equipment.getMainAttrDes(this.equiptype) + "+" + this.attribute;
	}
	public string getLevelInfo()
	{
		return this.equipstagename + this.equiplevel + "星";
	}
	public string getLevelDes()
	{
		string str = "未装备";
		// When generalname is empty, a fixed placeholder is shown instead.
		if (this.generalname.Length > 0)
		{
			str = this.generalname;
		}
		return this.getLevelInfo() + "   " + str;
	}
	public string getBindStatusDes()
	{
		return "undefine";
	}
	/// <summary>
	/// Returns a six-digit hex colour without brackets; callers wrap it as [rrggbb]. Values below 0
	/// or above 6 give 454545, 0 falls through to the default ffffff, and 6 gives 8F703E.
	/// </summary>
	public static string getStringColorOfEquipByQuality(int quality)
	{
		if (quality < 0 || quality > 6)
		{
			return "454545";
		}
		switch (quality)
		{
		case 1:
			return "ffffff";
		case 2:
			return "0000ff";
		case 3:
			return "ff0000";
		case 4:
			return "ffff00";
		case 5:
			return "ff0000";
		case 6:
			return "8F703E";
		default:
			return "ffffff";
		}
	}
	public string tolog()
	{
		return string.Concat(new object[]
		{
			"     ",
			this.storeid,
			" equipname:",
			this.equipname,
			" Lv:",
			this.equiplevel,
			"  ",
			this.generalname,
			"  ,",
			this.getLevelInfo()
		});
	}
}
