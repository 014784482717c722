/// <summary>
/// Static senders for home-office requests to the server. Each method builds a string parameter
/// array, reads the current uid from NIOSocket, wraps both in a Command with a request head and a
/// second code (11102 or 100), and sends it through NIOSocket's shared instance. Requests with no
/// arguments still send one empty-string entry. cmdZhenZhouRequest sends "1" or "0" for its flag,
/// and cmdFoodDeal sends flag and amount as decimal strings, so (1, 500) becomes {"1", "500"}. The
/// heads sent by the six tab-opening methods are the same numbers Homeoffice20 lists in F_TAB_INIT,
/// so a head changed here must change there too.
/// </summary>
public class CMDHomeOffice {

    /** 我的信息 */
    public static void cmdMyMessage()
    {
        string[] parms = new string[1];
        parms[0] = "";
        int uid = NIOSocket.uid;
        Command command = new Command(14105, uid, parms, 11102);
        NIOSocket.getInstance().send(command);
    }
	
    /** 镇守 */
    public static void cmdZhenZhouInit()
    {
        string[] parms = new string[1];
        parms[0] = "";
        int uid = NIOSocket.uid;
        Command command = new Command(12400, uid, parms, 11102);
        NIOSocket.getInstance().send(command);
    }
    /** 镇守请求 */
    public static void cmdZhenZhouRequest(bool isForceZS)
    {
        string[] parms = new string[1];
        parms[0] = isForceZS ? "1" : "0";
        int uid = NIOSocket.uid;
        Command command = new Command(12401, uid, parms, 11102);
        NIOSocket.getInstance().send(command);
    }
    /** 输诚 */
    public static void cmdShuChengInit()
    {
        string[] parms = new string[1];
        parms[0] = "";
        int uid = NIOSocket.uid;
        Command command = new Command(14103, uid, parms, 11102);
        NIOSocket.getInstance().send(command);
    }
    /** 赏队 */
    public static void cmdShanDuiInit()
    {
        string[] parms = new string[1];
        parms[0] = "";
        int uid = NIOSocket.uid;
        Command command = new Command(43101, uid, parms, 100);
        NIOSocket.getInstance().send(command);
    }
    /** 声光 */
    public static void cmdShengGuangInit()
    {
        string[] parms = new string[1];
        parms[0] = "";
        int uid = NIOSocket.uid;
        Command command = new Command(12300, uid, parms, 11102);
        NIOSocket.getInstance().send(command);
    }
    /** 领取俸禄 */
    public static void cmdGetSalary()
    {
        string[] parms = new string[1];
        parms[0] = "";
        int uid = NIOSocket.uid;
        Command command = new Command(12302, uid, parms, 100);
        NIOSocket.getInstance().send(command);
    }

    /** 捐献军功 */
    public static void cmdDonateJungong()
    {
        string[] parms = new string[1];
        parms[0] = "";
        int uid = NIOSocket.uid;
        Command command = new Command(12303, uid, parms, 100);
        NIOSocket.getInstance().send(command);
    }

    /** 官库*/
    public static void cmdFoodInit()
    {
        string[] parms = new string[1];
        parms[0] = "";
        int uid = NIOSocket.uid;
        Command command = new Command(13100, uid, parms, 11102);
        NIOSocket.getInstance().send(command);
    }

    /** 官库交易*/
    public static void cmdFoodDeal(int flag, int foodnumber)
    {
        string[] parms = new string[2];
        parms[0] = "" + flag;
        parms[1] = "" + foodnumber;
        int uid = NIOSocket.uid;
        Command command = new Command(13101, uid, parms, 100);
        NIOSocket.getInstance().send(command);
    }
}
