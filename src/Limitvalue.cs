using UnityEngine;
// 各大资源上限

public class Limitvalue
{
    /// <summary>
    /// Caps for forces, coin and food, printed by tolog.
    /// </summary>
    public int maxforce;
    public int maxcoin;
    public int maxfood;
    public Limitvalue()
    {

    }
    public string tolog()
    {
        return "【 最大生命" + maxforce + "   最大银币" + maxcoin + "   最大粮草" + maxfood + " 】";
    }
}
