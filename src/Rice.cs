/// <summary>
/// Holds the market state in a static instance that getInstance creates, empty, on first use;
/// setInstance replaces it. RiceM holds the trend flag, the current price and the trade count
/// against its maximum, and tolog expects m to be set.
/// </summary>
public class Rice
{
    private static Rice instance;
    public int u;
    public int r;
    public int h;
	public RiceM m;
    
    public static Rice getInstance()
    {
        if (null == instance)
        {
            instance = new Rice();
        }
        return instance;
    }
    public static void setInstance(Rice src)
    {
        instance = src;

    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }
    public string tolog()
    {
        return tocmd() + "       " + m.tolog();
    }
}

public class RiceM
{
    public bool isUp;//行情
    public float price;//农贸市场当前价格
    public int maxtrade;
    public int crutrade;//当前交易次数

    public string tolog()
    {
        return "isUp:" + isUp + "  price:" + price + "  maxtrade:" + maxtrade + "   crutrade:" + crutrade;
    }
}
