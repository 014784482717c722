/// <summary>
/// Keeps a trade result in a static instance that getInstance creates on first use. Its m payload
/// wraps a PlayerupdateInfo and a cde code. tolog writes an empty payload part when m is null, but
/// RiceDealInfoM.tolog needs playerupdateinfo to be set.
/// </summary>
public class RiceDealInfo
{
    private static RiceDealInfo instance;
    public int u;
    public int r;
    public int h;
	public RiceDealInfoM m;
    
    public static RiceDealInfo getInstance()
    {
        if (null == instance)
        {
            instance = new RiceDealInfo();
        }
        return instance;
    }
    public static void setInstance(RiceDealInfo src)
    {
        instance = src;

    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }
    public string tolog()
    {
        return tocmd() + "       " + (m == null ? "" : m.tolog());
    }
}

public class RiceDealInfoM
{
	public PlayerupdateInfo playerupdateinfo;
	public int cde;

	public string tolog()
    {
		return " playerupdateinfo:" + playerupdateinfo.tolog() + "  cde:" + cde;
    }
}
