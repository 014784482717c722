/*
 * Dispatches several command heads. 45100 replaces the shared MailInfo with the deserialized body.
 * 45106, 45102, 45103 and 32106 store nothing on success and only forward the outcome. Each path
 * reports (h, r, error) through handler, where error is null on success or the message from a
 * CommonError parsed out of msg on failure.
 */
using System;
using UnityEngine;
public class DParserLetter : DataParser {
    private static DParserLetter instance;
    private DParserLetter() { }
    /// <summary>
    /// The single instance is created lazily, so every caller shares the same handler subscribers.
    /// </summary>
    public static DParserLetter getInstance() {
        if (instance == null) {
            instance = new DParserLetter();
        }
        return instance;
    }

    public delegate void DParserHandler(int h, int r, object obj);//声明一个委托，用于将解析好的数据传递给逻辑层
    public event DParserHandler handler;

    public override void doDataParser(int cmdType, int h, int r, String msg) {
        UnityEngine.Debug.Log("       DParserLetter     ");
        // Heads that are not listed only log a warning, and no subscriber is notified.
        switch (h) {
            case 45100: parserMail(h, r, msg); break;
            case 45106: parserDeleteMail(h, r, msg); break;
            // 45102, 45103 and 32106 all end in parserReadMail, so they differ only in the head
            // value passed on to subscribers.
            case 45102: parserReadMail(h, r, msg); break;
            case 45103:
            case 32106: parserReadMail(h, r, msg); break;
            default:
                Debug.LogWarning("   无法解析    head:" + h); break;
        }

    }

    #region 邮件
    ///<summary>
    /// //邮件指令 代号45100
    ///</summary>
    private void parserMail(int h, int r, String msg) {
        String error = null;
        if (r == 0) {
            //解析成功              
            UnityEngine.Debug.Log(msg);
            // The parsed MailInfo becomes the shared instance before it is logged, so the log
            // shows what later readers of getInstance see.
            MailInfo minfo = CaltenoJson.ToObject<MailInfo>(msg);
            MailInfo.setInstance(minfo);
            UnityEngine.Debug.Log(MailInfo.getInstance().tolog());
        } else {
            //解析失败 设置错误信息
            error = "failed " + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserMail parserMail   handler NULL");
    }
    ///<summary>
    /// //删除邮件  代号45106
    ///</summary>
    private void parserDeleteMail(int h, int r, String msg) {
        // Deletion changes no local state here, and subscribers learn the result only from r and
        // error.
        String error = null;
        if (r == 0) {
            //解析成功              

        } else {
            //解析失败 设置错误信息
            error = "failed " + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserMail parserMail   handler NULL");
    }
    ///<summary>
    /// //读取邮件内容 代号45103
    ///</summary>
    private void parserReadMail(int h, int r, String msg) {
        String error = null;
        if (r == 0) {
            //解析成功              

        } else {
            //解析失败 设置错误信息
            error = "failed " + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        if (handler != null)
            handler(h, r, error);
        else
            UnityEngine.Debug.Log(" ERROR:DParserMail parserMail   handler NULL");
    }
    #endregion
}
