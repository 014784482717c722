/*
 * Holds compile-time constants and returns a fixed vendor label string.
 */
using UnityEngine;

public class SDKHelper
{
 
    public const bool SDK_RUNABLE = true;
    
    
    public const int sdkflag = 10;

    
    public const int SDK_VENDER_SKIN = 10;
    public SDKHelper() { }


public static string getSDKVenderLable(){
		return "sk2";
}
}
