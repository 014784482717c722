/*
 * Parses responses and splits notifications over two events. Heads 11100 and 11101 go to
 * validateNewUser, which raises handler. Head 10103 goes to chatParser10103, which installs a
 * ChatResultInfo singleton and raises handlerChat. Any other head passes through the switch with
 * no log and no notification.
 */
using System;
using UnityEngine;
public class DParserSys : DataParser {
    private static DParserSys instance;
    private DParserSys() { }
    public static DParserSys getInstance() {
        if (instance == null) {
            instance = new DParserSys();
        }
        return instance;
    }

    /// <summary>
    /// Outside the declaring class, C# allows only += and -= on an event, so this method is how
    /// callers find out whether a chat subscriber is attached.
    /// </summary>
    public bool isChatHandlerNull() {
        return null == handlerChat;
    }
    public delegate void DParserHandler(int h, int r, object obj);//声明一个委托，用于将解析好的数据传递给逻辑层
    public event DParserHandler handler;
    public event DParserHandler handlerChat;

    public override void doDataParser(int cmdType, int h, int r, String msg) {
        UnityEngine.Debug.Log("      解析   DParserSys     ");
        switch (h) {
            case 11100: validateNewUser(h, r, msg); break;
            case 11101: validateNewUser(h, r, msg); break;

            case 10103: chatParser10103(h, r, msg); break;
        }
    }
    private void chatParser10103(int h, int r, String msg) {
        String error = null;
        if (r == 0) {
            ChatResultInfo m = CaltenoJson.ToObject<ChatResultInfo>(msg);
            ChatResultInfo.setInstance(m);//由于此处涉及到webcache信息的保存，所以改为单例设置方式
            Debug.Log(ChatResultInfo.getInstance().tolog());
        } else {
            error = "failed " + h;
            CommonError cr = CaltenoJson.ToObject<CommonError>(msg);
            error = cr.getErrorMessage();
        }
        // Chat results go only to handlerChat, so a subscriber to handler never receives 10103.
        if (handlerChat != null) {
            handlerChat(h, r, error);
        }
        else {
            Debug.Log(" ERROR:DParserSys chatParser10103   handlerChat NULL");
        }
    }
    /// <summary>
    /// Serves both 11100 and 11101 and stores nothing on success. Only the notification carries the
    /// outcome.
    /// </summary>
    private void validateNewUser(int h, int r, String msg) {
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
            Debug.Log(" ERROR:DParserSys validateNewUser   handler NULL");
    }
    #region 选择武将 作废
    /// <summary>
    /// //朝代选择 作废
    /// </summary>
    /// <param name="r"></param>
    /// <param name="msg"></param>
    private void selectGeneral(int r, String msg) {
        if (r == 0) {
            //解析成功  
        }
        else {
        }
    }
    #endregion
}
