/*
 * Handles the two chest responses. 46311 stores a BoxInfo singleton. 46310 stores a
 * BoxOpenResultInfo and first copies the player's updated currencies into PlayerGameData. Both
 * raise the handler event with (h, r, error), where error is null on success or the CommonError
 * text on failure.
 */
using UnityEngine;


/// <summary>
/// Singleton reached through getInstance; the private constructor stops other instances from being
/// created.
/// </summary>
public class DParserBaoxiang : DataParser
{
    private static DParserBaoxiang instance;

    private DParserBaoxiang() { }

    public delegate void DParserHandler(int h, int r, object obj);
    public event DParserHandler handler;

    public static DParserBaoxiang getInstance()
    {
        if (instance == null)
            return instance = new DParserBaoxiang();
        return instance;
    }
    public override void doDataParser(int cmdType, int h, int r, string msg)
    {
        Debug.Log("      解析   DParserBaoxiang     ");
        // Any head other than 46311 and 46310 only logs a warning and raises no event.
        switch (h)
        {
            case 46311:
                boxParseInit(h, r, msg);
                break;
            case 46310:
                boxPaersrOpenBoxResult(h, r, msg);
                break;
			default :			
                Debug.LogWarning("DParserBaoxiang 无法解析 请添加此命令的解析方法 head:" + h);
			break;		
        }
    }
    /// <summary>
    /// 1.2.46.311
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void boxParseInit(int h, int r, string msg)
    {
        string error = null;
        if (r == 0)
        {
            // The chest list replaces the BoxInfo singleton.
            BoxInfo obj = CaltenoJson.ToObject<BoxInfo>(msg);
            BoxInfo.setInstance(obj);
            Debug.Log(BoxInfo.getInstance().tolog());
        }
        else
        {
            error = "failed " + h;
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserBaoxiang  boxParseInit   handlerChat NULL");
        }
    }
	  void boxPaersrOpenBoxResult(int h, int r, string msg)
    {
        string error = null;
        if (r == 0)
        {
            BoxOpenResultInfo obj = CaltenoJson.ToObject<BoxOpenResultInfo>(msg);
            // obj.m is checked before use. The four currencies are copied into player
            // data before the open result is stored.
            if (obj != null && obj.m != null && obj.m.playerupdateinfo != null)
            {
                PlayerGameData.getInstance().m.player.token = obj.m.playerupdateinfo.token;
                PlayerGameData.getInstance().m.player.sys_gold = obj.m.playerupdateinfo.sys_gold;
                PlayerGameData.getInstance().m.player.copper = obj.m.playerupdateinfo.copper;
                PlayerGameData.getInstance().m.player.jyungong = obj.m.playerupdateinfo.jyungong;
            }
            // setInstance runs even when obj or obj.m is null; only the log line is guarded.
            BoxOpenResultInfo.setInstance(obj);
            if (obj != null && obj.m != null)
            {
                Debug.Log(BoxOpenResultInfo.getInstance().tolog());
            }
        }
        else
        {
            // The failure text from CommonError replaces the placeholder before the handler is
            // called.
            error = "failed " + h;
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserBaoxiang  boxParseInit   handlerChat NULL");
        }
    }
}
