/*
 * Static helpers that each turn a world-map action into one network Command and send it at once.
 * Every method converts its int or string arguments to strings in a payload array and takes the
 * sender id from NIOSocket.uid. It builds a Command with its own code and the trailing value
 * 31103, which every method here shares, and hands it to the NIOSocket singleton. Nothing is
 * stored or returned, so a caller sees a result only through whatever handles the server's reply.
 */
using UnityEngine;

public class CMDWorld
{

    public static void cmdWorldInit() {

        // Even with no arguments the payload is never empty: it carries a single empty string.
        string[] datasend = new string[] { string.Empty };
        // uid is read on every call rather than cached, so whatever NIOSocket.uid holds at send
        // time goes out as the sender.
        int playerid = NIOSocket.uid;
        Command spcmd = new Command(30100, playerid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }


    // 投资
    public static void cmdWorldInvestInit(int areaid){
        // Concatenating with string.Empty yields the decimal text, so area 7 sends the payload
        // {"7"}.
        string[] datasend = new string[] { string.Empty + areaid };
 
        int playerid = NIOSocket.uid;
        // This uses code 30202 and the three-argument request below uses 30201; the two investment
        // calls differ only in code and payload length.
        Command spcmd = new Command(30202, playerid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }


    // 投资
    public static void cmdWorldInvestRequest(int areaid,int weiwangBeiShu,int copperBeiShu){
        // Positions are fixed: area, then weiwangBeiShu, then copperBeiShu, so (3, 2, 1) sends
        // {"3","2","1"}.
        string[] datasend = new string[] { string.Empty + areaid,string.Empty + weiwangBeiShu, string.Empty + copperBeiShu };
 
        int playerid = NIOSocket.uid;
        Command spcmd = new Command(30201, playerid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }

    //查看区长

    public static void cmdWorldQuZhangInit(int areaid)
    {
        string[] datasend = new string[] { string.Empty + areaid };

        int playerid = NIOSocket.uid;
        Command spcmd = new Command(30203, playerid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }

    // 移动王都请求
    public static void cmdWorldMoveTo(int areaid)
    {

        string[] datasend = new string[] { string.Empty + areaid };

        int playerid = NIOSocket.uid;
        // cmdWorldMoveTo and cmdWorldMoveToNationConfirm send identical one-element payloads and
        // differ only in code, 30204 against 30205.
        Command spcmd = new Command(30204, playerid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }


    // 确认移动王都请求
    public static void cmdWorldMoveToNationConfirm(int areaid)
    {

        string[] datasend = new string[] { string.Empty + areaid };

        int playerid = NIOSocket.uid;
        Command spcmd = new Command(30205, playerid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }


    // 每个区域的家园信息
    public static void cmdAreaInit(int areaid)
    {
        string[] datasend = new string[] { string.Empty + areaid };

        int playerid = NIOSocket.uid;
        Command spcmd = new Command(31101, playerid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }

    public static void cmdUpdateAreaPageCmd(int areaid, int whatpage)
    {
        // Both values are sent as given with no range check, so (5, 2) sends {"5","2"}.
        string[] datasend = new string[] { string.Empty + areaid, string.Empty + whatpage };
        int playerid = NIOSocket.uid;
        Command spcmd = new Command(31102, playerid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }


    public static void cmdGetAreaDetail(int areaid, int scopeid, int cityindex)
    {

        // Order is area, scope, city index, so (4, 1, 9) sends {"4","1","9"}.
        string[] datasend = new string[] { string.Empty + areaid, string.Empty + scopeid, string.Empty + cityindex };
        int playerid = NIOSocket.uid;
        Command spcmd = new Command(31106, playerid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }

    public static void cmdModifyUserSign(string sign)
    {
        // Concatenating a null sign with string.Empty gives "", so the payload element is never
        // null.
        string[] datasend = new string[] { string.Empty + sign };
        int playerid = NIOSocket.uid;
        Command spcmd = new Command(31113, playerid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }

    // CMD  攻击 cmd
    public static void cmdGongJi(int playerid, int attackFlag)
    {
        // The playerid argument goes only into the payload, while the sender field uses
        // NIOSocket.uid held in pid. attackFlag is the second element, so (42, 1) sends
        // {"42","1"}.
        string[] datasend = new string[] {string.Empty+ playerid, attackFlag+string.Empty };
        int pid = NIOSocket.uid;
        Command spcmd = new Command(31108, pid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }

    // CMD 侦察
    public static void cmdZhenFu(int playerid)
    {
        string[] datasend = new string[] { string.Empty+ playerid };
        int pid = NIOSocket.uid;
        Command spcmd = new Command(31112, pid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
     }

    // CMD 面战 初始化
    public static void cmdMianZhanInit(){

        // The init and request calls below send the same empty payload and are told apart only by
        // code, 31110 against 31111.
        string[] datasend = new string[] { string.Empty };
        int playerid = NIOSocket.uid;
        Command spcmd = new Command(31110, playerid,datasend,31103);
        NIOSocket.getInstance().send(spcmd);
    }

    

    // CMD 面战
    public static void cmdMianZhanRequest()
    {

        string[] datasend = new string[] { string.Empty};
        int playerid = NIOSocket.uid;
        Command spcmd = new Command(31111, playerid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }



    // CMD 面战 闪对
    public static void cmdShuanDui(int playerid)
    {
        // Code 43102 falls outside the 30xxx and 31xxx codes used by the other methods here, while
        // the trailing value stays 31103.
        string[] datasend = new string[] { string.Empty + playerid };
        int pid = NIOSocket.uid;
        Command spcmd = new Command(43102, pid, datasend, 31103);
        NIOSocket.getInstance().send(spcmd);
    }
}
