/// <summary>
/// Builds and sends task and egg requests, one static method per request. Each method puts its
/// argument, or a fixed "0" or empty string, into a one-element string array and reads the current
/// uid from NIOSocket. It then builds a Command from a numeric code, that uid, the array and 44101,
/// and sends it through the NIOSocket singleton. No method reads a reply or returns a value.
/// </summary>
public class CMDTask
{
    public CMDTask()
    {
    }

    public static void cmdMainTaskInit()
    {
        string[] param = new string[] { string.Empty };

        int uid = NIOSocket.uid;

        Command cmdSend = new Command(44202, uid, param, 44101);
        NIOSocket.getInstance().send(cmdSend);
    }
    public static void cmdDailyTaskInit()
    {
        string[] param = new string[] { string.Empty };

        int uid = NIOSocket.uid;

        Command cmdSend = new Command(44301, uid, param, 44101);
        NIOSocket.getInstance().send(cmdSend);
    }

    public static void cmdClickMainTask(int taskid)
    {
        // The task id becomes its decimal text by concatenation with an empty string, so taskid
        // 1203 is sent as "1203". The accept, cancel, reward and finish methods below build their
        // parameter the same way and differ only in the first Command argument.
        string[] param = new string[] { string.Empty + taskid };

        int uid = NIOSocket.uid;

        Command cmdSend = new Command(44201, uid, param, 44101);
        NIOSocket.getInstance().send(cmdSend);
    }
    public static void cmdAccetpMainTask(int taskid)
    {
        string[] param = new string[] { string.Empty + taskid };

        int uid = NIOSocket.uid;

        Command cmdSend = new Command(44101, uid, param, 44101);
        NIOSocket.getInstance().send(cmdSend);
    }
    public static void cmdCancelMainTask(int taskid)
    {
        string[] param = new string[] { string.Empty + taskid };

        int uid = NIOSocket.uid;

        Command cmdSend = new Command(44102, uid, param, 44101);
        NIOSocket.getInstance().send(cmdSend);
    }
    public static void cmdGetRewardkMainTask(int taskid)
    {
        string[] param = new string[] { string.Empty + taskid };

        int uid = NIOSocket.uid;

        Command cmdSend = new Command(44103, uid, param, 44101);
        NIOSocket.getInstance().send(cmdSend);
    }
    public static void cmdFinishTaskNow(int taskid)
    {
        string[] param = new string[] { string.Empty + taskid };

        int uid = NIOSocket.uid;

        Command cmdSend = new Command(44104, uid, param, 44101);
        NIOSocket.getInstance().send(cmdSend);
    }
    public static void cmdDailyTaskRefresh()
    {
        // Unlike the two init methods, which send one empty string, the refresh and egg init
        // requests send the fixed parameter "0".
        string[] param = new string[] { "0" };

        int uid = NIOSocket.uid;

        Command cmdSend = new Command(44302, uid, param, 44101);
        NIOSocket.getInstance().send(cmdSend);
    }

    public static void cmdEggsInnit()
    {
        string[] param = new string[] { "0" };

        int uid = NIOSocket.uid;

        Command cmdSend = new Command(90101, uid, param, 44101);
        NIOSocket.getInstance().send(cmdSend);
    }
    public static void cmdHitEggs(int flags)
    {
        // flags is sent as its decimal text without a range check, so any int, including a
        // negative one, goes out as given.
        string[] param = new string[] { string.Empty + flags };

        int uid = NIOSocket.uid;

        Command cmdSend = new Command(90102, uid, param, 44101);
        NIOSocket.getInstance().send(cmdSend);
    }
}
