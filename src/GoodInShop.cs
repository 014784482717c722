/// <summary>
/// Plain field holder for one shop item's stats, limits and display text, with text fields
/// defaulting to empty strings; tolog joins id, name, equiptype, value, quality and enable into one
/// log line.
/// </summary>
public class GoodInShop
{
	public int attribute;
	public int boxtype;
	public string enable;
	public string equipstagename = string.Empty;
	public int equiptype;
	public int hp;
	public int id;
	public string intro = string.Empty;
	public int lv;
	public int maxnum;

	
	public string name = string.Empty;
	public string pic = string.Empty;
	public int quality;
	public int remain;
	public int usable;
	public int value;
	public int weeklimitnum;
	
	public GoodInShop()
	{
	}

    public string tolog()
    {
        return "id:" + this.id + " name:" + this.name + " equiptype:" + this.equiptype + " value:" + this.value +
            "  quality:" + this.quality + "  enable:" + this.enable;
    }
	
	public int equiplevel;
	
}
