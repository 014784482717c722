/*
 * Handles one command head, 45100. On result code 0 it deserializes the JSON body into a MailInfo
 * and installs it as the shared MailInfo instance. For any result it then notifies subscribers of
 * handler with the head, the result code and an error string.
 */
using System;

public class DParserEMail : DataParser {
    private static DParserEMail instance;
    private DParserEMail() { }
    /// <summary>
    /// The return type is DataParser, so a caller must cast the result to DParserEMail before it
    /// can subscribe to handler. The object is created on the first call, and later calls return
    /// that same object.
    /// </summary>
    public static DataParser getInstance() {
        if (instance == null) {
            instance = new DParserEMail();
        }
        return instance;
    }

    public delegate void DParserHandler(int h, int r, Object obj);//声明一个委托，用于将解析好的数据传递给逻辑层
    public event DParserHandler handler;

    public override void doDataParser(int cmdType, int h, int r, String msg) {
        UnityEngine.Debug.Log("           解析       DParserMail     ");
        switch (h) {
            case 45100: parserMail(h, r, msg); break;

            default:
                UnityEngine.Debug.LogWarning("DParserMail 无法解析 请添加此命令的解析方法 head:" + h); break;
        }

    }

    private void parserMail(int h, int r, String msg) {
        String error = null;
        if (r == 0) {
            //解析成功              
            UnityEngine.Debug.Log(msg);
            MailInfo minfo = CaltenoJson.ToObject<MailInfo>(msg);
            MailInfo.setInstance(minfo);
            UnityEngine.Debug.Log(MailInfo.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed " + h;
        }
        // On success the error argument is null. On failure it stays "failed " plus the head, for
        // example "failed 45100".
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserMail parserMail   handler NULL");
    }

}
