/// <summary>
/// Holds the collection panel's data in a static instance that is null until setInstance stores
/// one, so readers such as ZhenShouCtrl check it first. Its Imposedto payload is shared and changed
/// in place. ZSResultM.updateInfo writes reply values into it. ZhenShouCtrl counts lastimposetime
/// down and sets imposecdusable to 1 when the cooldown ends or is cleared.
/// </summary>
public class ZhengShouInitInfo
{
    private static ZhengShouInitInfo instance;
    public int u;
    public int r;
    public int h;
    public ZhengShouInitInfoM m;
    public static ZhengShouInitInfo getInstance()
    {
        return instance;
    }
    public static void setInstance(ZhengShouInitInfo inst)
    {
        instance = inst;

    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }
    public string tolog()
    {
        return tocmd() + "    " + m.tolog();
    }
}


public class ZhengShouInitInfoM
{
    public Imposedto imposedto;
    public string tolog()
    {
        return imposedto.tolog();
    }
}

public class Imposedto
{
    public int officelv;
    public int legionimposetech;
    public int houseslv;
    public int copper;
    public int areaprosper;
    public int countinglv;
    public int imposenum;
    public int imposemaxnum;
    public int moneyfactorylv;
    public int forceimposecost;
    public int loyalty;
    public int gold;
    public int imposecdusable;
	public int occupancy;
    //征收冷时间
    public int lastimposetime;
    public int imposecd;
    public string tolog()
    {
        return "imposecd:" + imposecd + "  officelv:" + officelv + " copper: " + copper + "   imposenum:" + imposenum + "  imposemaxnum:" + imposemaxnum+" imposecdusable:"+imposecdusable+"   forceimposecost:"+forceimposecost;
    }
}
