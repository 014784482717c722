/*
 * Sends a purchase request from C# to a native iOS method, first padding the id with leading zeros
 * to twelve characters; testImpl is a CMCCVSImpl whose members do nothing except daojuBuy, which
 * records its arguments in GZPayControl.tips.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class CMCCIOSImpl
{

    /// <summary>
    /// The symbol resolves against the native code linked into the iOS player build, so this call
    /// can only succeed there.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "callPay")]
    private static extern void callPay(string gid, string daojiIndex);


    /// <summary>
    /// ios中 被csharp调用 接口 名为callPay
    /// C#调用ios客户端的支付方法iosCallPay(string gid,string daojiIndex)
    /// gid用12位的数字表示，不足12位时在前面补0
    /// </summary>
    /// <param name="gid"></param>
    /// <param name="daojiIndex"></param>
    /// 
    public static void iosCallPay(string gid, string daojiIndex)
    {
        GZPayControl.tips = " call extern method in xcode   gid:" + gid + "     daojiIndex:" + daojiIndex;
        // Ids of twelve or more characters pass unchanged; "123" gets nine zeros and becomes
        // "000000000123".
        if (gid.Length < 12)
        {
            int len = 12 - gid.Length;
            string tmp = string.Empty;
            for (int i = 0; i < len; i++)
            {
                tmp += "0";
            }
            gid = tmp + gid;

        }
        Debug.Log("gid:" + gid + "                      " + gid.Length);
        callPay(gid, daojiIndex);
    }




}



public class testImpl : CMCCVSImpl
{
    public void test() { }
    public void test_args(string gid, string daoJuId) { }



    public void daojuBuy(string gid, string daoJuId)
    {
        GZPayControl.tips = gid + "            " + daoJuId;
    }

    public void ShowIexplore(string url){ }

    public void doExitGame() { }

    public void buyCallBack(int state) { }



}
