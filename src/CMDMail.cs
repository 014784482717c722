/*
 * Turns mail actions into Command objects sent over the shared NIOSocket, using the current
 * NIOSocket.uid. Each method converts its arguments to a string array. Only the first Command
 * argument differs between methods, and the last is 45100 in all five. Replies arrive elsewhere,
 * so callers subscribe to DParserLetter first.
 */
using UnityEngine;

public class CMDMail
{
    public CMDMail()
    {
    }

    public static void cmdMailInit(int mailtype, int startPage, int pageNumber)
    {
        // mailtype, startPage and pageNumber are sent as decimal strings in that order.
        string[] content = { "" + mailtype, "" + startPage, "" + pageNumber };
        int uid = NIOSocket.uid;
        Command cmd = new Command(45100, uid, content, 45100);
        NIOSocket.getInstance().send(cmd);
        return;
    }

    public static void cmdMailSend(string mailTheme, string mailContent, string addressee)
    {
        string[] content = { "" + mailTheme, "" + mailContent, addressee };
        int uid = NIOSocket.uid;
        Command cmd = new Command(45103, uid, content, 45100);
        NIOSocket.getInstance().send(cmd);
        return;
    }

    public static void cmdMailLegionSend(string mailTheme, string mailContent, string addressee)
    {
        string[] content = { "" + mailTheme, "" + mailContent, addressee };
        int uid = NIOSocket.uid;
        Command cmd = new Command(32106, uid, content, 45100);   //指令ID
        NIOSocket.getInstance().send(cmd);
        return;
    }

    public static void cmdMailDelete(string delIDs)
    {
        // delIDs goes out as one string, followed by a fixed "0".
        string[] content = { delIDs, "0" };
        int uid = NIOSocket.uid;
        Command cmd = new Command(45106, uid, content, 45100);
        NIOSocket.getInstance().send(cmd);
    }

    public static void cmdMailRead(int mailID)
    {
        string[] content = {mailID.ToString()};
        int uid = NIOSocket.uid;
        Command cmd = new Command(45102, uid, content, 45100);
        NIOSocket.getInstance().send(cmd);
    }
}
