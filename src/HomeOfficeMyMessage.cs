/// <summary>
/// Holds the player's own profile message in a static instance, and turns fields of its m payload
/// into display strings. setInstance stores the object and getInstance returns it as stored, so it
/// stays null until something stores one. Every getter returns an empty string while m is null.
/// HomeOfficeMyMessageAid and HomeOfficeMyMessageMAid have the same shape for a friend's profile,
/// hold legiongx and legiontop as strings, and keep no static instance.
/// </summary>
public class HomeOfficeMyMessage
{
    private static HomeOfficeMyMessage instance;
    public int u;
    public int r;
    public int h;
    public HomeOfficeMyMessageM m;
    public static HomeOfficeMyMessage getInstance()
    {
        // Nothing is created here, so callers get null until setInstance has run.
        return instance;
    }
    public static void setInstance(HomeOfficeMyMessage h)
    {
        instance = h;

    }
    private string tocmd()
    {
        // Writes u, r and h under the labels uid, r and head.
        return "uid:" + u + " r:" + r + " head:" + h;
    }
    public string tolog()
    {
        return tocmd() + "   " + m.tolog();
    }
    public string getZhuGong()
    {
        if (null == m)
        {
            return string.Empty;
        }
        return m.zhugong;
    }
    public string getShuChen()
    {
        if (null == m)
        {
            return string.Empty;
        }
        return m.shuchen;
    }
    public string getPaiMing()
    {
        if (null == m)
        {
            return string.Empty;
        }
        // A rank of 10000 or more shows as 无排名 (no ranking). For example, 10000 gives 无排名 and 9999
        // gives "9999".
        if (m.paiming >=10000)
        {
            return "无排名";
        }
        return m.paiming + string.Empty;
    }
    public string getVipLevel()
    {
        if (null == m)
        {
            return string.Empty;
        }
        // Appending string.Empty makes a string, so a null vip comes back as an empty string
        // rather than null.
        return m.vip + string.Empty;
    }
    public string getAreaName()
    {
        if (null == m)
        {
            return string.Empty;
        }
        return m.areaname;
    }
}

public class HomeOfficeMyMessageM
{
    public string vip;
    public int legiongx;
    public string zhugong;
    public string areaname;
    public string shuchen;
    public string legionname;
    public int paiming;
    public int legiontop;
    public string guanzhi;

    //  国籍
    public string nation;
    //军团职务
    public string legionzw;

    public string tolog()
    {
        return "vip:" + vip+ "  zhugong:" + zhugong + "  areaname:" + areaname+"   shuchen:"+shuchen+" legionname:"+legionname+"    paiming:"+paiming+"    legiontop:"+legiontop+"   guanzhi:"+guanzhi+"    nation:"+nation+"    legionzw:"+legionzw;
    }
}

public class HomeOfficeMyMessageAid//亲友
{
    public int u;
    public int r;
    public int h;
    public HomeOfficeMyMessageMAid m;
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }
    public string tolog()
    {
        return tocmd() + "   " + m.tolog();
    }
}
public class HomeOfficeMyMessageMAid//亲友
{
    public string vip;
    public string legiongx;
    public string zhugong;
    public string areaname;
    public string shuchen;
    public string legionname;
    public int paiming;
    public string legiontop;
    public string guanzhi;

    //  国籍
    public string nation;
    //军团职务
    public string legionzw;

    public string tolog()
    {
        return "vip:" + vip + "  zhugong:" + zhugong + "  areaname:" + areaname + "   shuchen:" + shuchen + " legionname:" + legionname + "    paiming:" + paiming + "    legiontop:" + legiontop + "   guanzhi:" + guanzhi + "    nation:" + nation + "    legionzw:" + legionzw;
    }
}
