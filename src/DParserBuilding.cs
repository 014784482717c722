/*
 * Parses building and daily-reward responses. 12200 replaces the PlayerCitys singleton. 12100
 * updates the player level and copper in PlayerGameData without storing the city list. 71101 and
 * 71102 replace the DailyReward singleton. Most paths raise handler with (h, r, error); for 71102
 * a success-side message also travels in the error argument.
 */
using UnityEngine;



public class DParserBuilding : DataParser {

    private static DParserBuilding instance;
    public bool isBuildingParsered = false;
    private DParserBuilding() { }

    public delegate void DParserHandler(int h, int r, object obj);
    public event DParserHandler handler;

    public static DParserBuilding getInstance()
    {
        if (instance == null)
            return instance = new DParserBuilding();
        return instance;
    }
    public override void doDataParser(int cmdType, int h, int r, string msg)
    {

        Debug.Log("      解析   DParserBuilding     ");
        switch (h)
        {
            case 12200:
                parserBuilding(h, r, msg);
                break;
            case 12100://更新建筑
                parser12100(h, r, msg);
                break;
            case 71101:                
                parserDailyInit(h, r, msg);
                break;
            case 71102:
                parserDailyReward(h, r, msg);
                break;
            
        }
    }
    /// <summary>
    /// 12.200
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void parserBuilding(int h, int r, string msg)
    {
        string error = null;
        if (r == 0)
        {
            // The whole city list replaces the PlayerCitys singleton.
            PlayerCitys obj = CaltenoJson.ToObject<PlayerCitys>(msg);
            PlayerCitys.setInstance(obj);
            Debug.Log(PlayerCitys.getInstance().tolog());
        }
        else
        {
            // The placeholder has no head appended here, unlike the army parser; it is replaced by
            // the CommonError text on the next lines.
            error = "failed";
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserBuilding getUserInfo  handler NULL");
        }
    }
    /// <summary>
    /// 12.100
    /// </summary>
    /// <param name="h"></param>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    void parser12100(int h, int r, string msg)
    {
        string error = null;
        if (r == 0)
        {
            // The 12100 result is not stored. Only selected fields are copied into the player
            // data.
            PlayerCitys obj = CaltenoJson.ToObject<PlayerCitys>(msg);
            if (obj != null && obj.m != null && obj.m.maincitydto != null)
            {
                foreach (Building b in obj.m.maincitydto)
                {
                    // The building with buildid 1 sets the player level. For example, an entry
                    // {buildid 1, buildlevel 5} makes playerlevel 5. If several entries match, the
                    // last one wins.
                    if (b != null && b.buildid == 1)
                    {
                        PlayerGameData.getInstance().m.player.playerlevel = b.buildlevel;
                    }
                }
            }
			// Copper is updated only when the value is greater than zero, so zero or a negative
			// value keeps the old amount.
			if(obj != null && obj.m != null && obj.m.playerupdateinfo != null && obj.m.playerupdateinfo.copper>0)
            {
				PlayerGameData.getInstance().m.player.copper = obj.m.playerupdateinfo.copper;                
			}
        }
        else
        {
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserBuilding getUserInfo  handler NULL");
        }
    }
    void parserDailyInit(int h, int r, string msg)
    {
        string error = null;
        if (r == 0)
        {
            // The daily gift state replaces the DailyReward singleton.
            DailyReward obj = CaltenoJson.ToObject<DailyReward>(msg);
            DailyReward.setInstance(obj);
            Debug.Log(DailyReward.getInstance().tolog());
        }
        else
        {
			 CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
        }
        if (handler != null)
        {
        }
        else
        {
            Debug.Log(" ERROR:DParserBuilding getUserInfo  handler NULL");
        }
    }
    void parserDailyReward(int h, int r, string msg)
    {
        string error = null;
        if (r == 0)
        {
            DailyReward obj = CaltenoJson.ToObject<DailyReward>(msg);
            DailyReward.setInstance(obj);            
            // A server message on success is moved out of the stored object into error and cleared
            // there. A caller can therefore get r == 0 with non-null text, which is a notice, not
            // a failure.
            if (obj != null && obj.m != null && obj.m.message != null)
            {
                error = obj.m.message;
                obj.m.message = null;               
            }
            Debug.Log(DailyReward.getInstance().tolog());
        }
        else
        {
			CommonError e = CaltenoJson.ToObject<CommonError>(msg);
			error = e.getErrorMessage();
        }
        if (handler != null)
        {
            handler(h, r, error);
        }
        else
        {
            Debug.Log(" ERROR:DParserBuilding getUserInfo  handler NULL");
        }
    }
}
