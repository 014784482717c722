/*
 * Shapes that server JSON replies are read into: CommonHeader holds the user, result and head
 * fields a reply is routed by, CommonError adds an error body, and JsonErrorMessage carries the
 * error text under either of two keys.
 */
using System;

/// <summary>
/// 通用 header
/// </summary>
public class CommonHeader
{
    public int u;//user_id

    public int r;//result

    public int h;//head

    public String tocmd()
    {

        return "header->" + "    " + "uid:" + u + " " + "r:" + r + " " + "head:" + h;
    }
}

/// <summary>
 /// 通用 error 返回 
 /// </summary>
public class CommonError
{

    public int u;       //user_id

    public int r;       //result 0：成功  非0：错误码

    public int h;       //head
    public JsonErrorMessage m; 

    public String tocmd()
    {

        return "header->" + "    " + "uid:" + u + " " + "r:" + r + " " + "head:" + h + "   error:" + m;
    }

    /// <summary>
    /// Prefers message, then errmessage, and returns an empty string rather than null when m or
    /// both texts are missing.
    /// </summary>
    public String getErrorMessage()
    {
        if (m == null || m.message == null)
        {
            if (m != null && m.errmessage != null)
            {
                return m.errmessage;
            }
            return string.Empty;
        }
        else
        {
            return m.message;
        }
    }
}

public class JsonErrorMessage
{
    public string message;
    public string errmessage;
}
