/// <summary>
/// Buy-reply payload holding cd, usesize and updated player values; tolog reads three fields of
/// playerupdateinfo, so that must be set.
/// </summary>
public class ShopGoodBuyInfoM
{
	public int cd;
	public PlayerupdateInfo playerupdateinfo;
	public int usesize;
	
	public ShopGoodBuyInfoM()
	{
	}

    public string tolog()
    {
        return  " \t\t cd:" + cd + "   usesize:" + usesize +
            "    sys_gold:" + playerupdateinfo.sys_gold + " user_gold:" + playerupdateinfo.user_gold + "   copper:" + playerupdateinfo.copper;
    }
}
