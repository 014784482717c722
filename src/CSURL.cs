/*
 * Holds one fixed server request address per command (register, login, account update, quick
 * entry, server selection), plus a platform query suffix.
 */
using System;
using UnityEngine;

public class CSURL
{
    //注册
    public const String uriRegSubmit = "http://203.0.113.10:10000/uresponse.php?cmd=register";

    //先登陆 选服务器  再 验证openid
    public const String uriLoginSubmit = "http://203.0.113.10:10000/uresponse.php?cmd=login";

    //匿名账号登陆 过度
    public const String uriUserUpate = "http://203.0.113.10:10000/uresponse.php?cmd=update";

    //快速进入
    public const String uriRegFast = "http://203.0.113.10:10000/uresponse.php?cmd=quick";

    //选服务器
    public const String uriSelectServer = "http://203.0.113.10:10000/uresponse.php?cmd=choiceService";

    /// <summary>
    /// Returns a query fragment that already has its leading ampersand.
    /// </summary>
    public static String getPlatform()
    {
        return "&pt=wp8";
    }

}
