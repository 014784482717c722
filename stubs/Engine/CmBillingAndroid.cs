// Stand-in for the Android billing SDK wrapper. No SDK is here: nothing is ever paid, the SDK's
// login never succeeds, and each call answers the named object as the SDK would when it fails.
using UnityEngine;

public class CmBillingAndroid
{
    private static CmBillingAndroid instance;

    public static CmBillingAndroid Instance
    {
        get { return instance ?? (instance = new CmBillingAndroid()); }
    }

    // The SDK calls back "name|type"; type 11 is a failed initialisation.
    public void InitializeApp(string gameName, string provider, string tel, string logo, string gameObjectName, string callbackMethod)
    {
        Answer(gameObjectName, callbackMethod, "|11");
    }

    // The SDK calls back "feecode|code"; code 2 is a failed purchase.
    public void DoBilling(bool useSms, bool repeated, string feecode, string cpParam, string gameObjectName, string callbackMethod)
    {
        Answer(gameObjectName, callbackMethod, feecode + "|2");
    }

    public bool IsMusicEnabled()
    {
        return true;
    }

    // With no SDK exit dialog to ask, the player's exit stands confirmed.
    public void ExitWithUICallBack()
    {
        EngineHost.Broadcast("doExitUICallBack", "1");
    }

    public void Exit()
    {
    }

    public void ShowMoreGames()
    {
        Debug.Log("CmBillingAndroid.ShowMoreGames: no SDK");
    }

    private static void Answer(string gameObjectName, string method, string result)
    {
        GameObject target = EngineHost.FindLive(gameObjectName);
        if (target != null)
        {
            EngineHost.SendTo(target, method, result);
        }
    }
}
