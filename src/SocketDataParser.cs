/*
 * Entry point for a received JSON reply: onDataReadFinished reads the common header and finds the
 * group code for its head, and parserDataByCMDType rewrites some fixed words in the raw text
 * before passing it to the group's parser. The rewriting happens on the string before any parser
 * deserializes it, so every parser sees the replaced words.
 */
using System;
using UnityEngine;

public class SocketDataParser
{
    private DataParser dataParser;
    public SocketDataParser()
    {
    }

    /// <summary>
    /// Words searched for in each reply and replaced with fixed display text.
    /// </summary>
    private String gold = "金币";
    private String t1 = "张角";
    private String t2 = "王座";
    private String t3 = "商店";
    private String t4 = "商铺";

    public bool onDataReadFinished(Command cmd0, SendThread sendData, String jsonDataStr)
    {
        // Returns false only when parsing or dispatch throws; a null or empty string returns true
        // without doing anything.
        bool flag = true;

        int head = -1;

        if (jsonDataStr != null && jsonDataStr.Length > 0)
        {
            try
            {

                // Only the header fields are used here; the full string is passed on so each
                // parser can read its own body type.
                var json = CaltenoJson.ToObject<CommonHeader>(jsonDataStr);
                if (json != null)
                {
                    head = json.h;
                    int msgType = DataParser.getCmdTypeByHeader(head);
                    int result = json.r;
                    parserDataByCMDType(msgType, result, head, jsonDataStr);
                }
                else
                {
                    Debug.LogWarning(" header NULL , in class SocketDataParser");
                }


            }
            catch (Exception e)
            {
                // Exceptions thrown by the parsers and by handler subscribers also end up here, so
                // any of them turns the result false.
                flag = false;
                Debug.Log("-----------------解析异常1---------------------------------," + head);
            }
        }
        cmd0 = null;
        return flag;
    }

    private void parserDataByCMDType(int type, int r, int header, String msg)
    {
        dataParser = DataParser.getInstance(type);

        // Only replies whose text contains "nation" get this rewrite.
        if (msg.Contains("nation"))
        {
            msg = msg.Replace("匈奴", "希腊");
        }

        if (msg.Contains(gold))
        {
            msg = msg.Replace(gold, "钻石");
        }
        

        if (msg.Contains(t1))
        {
            msg = msg.Replace(t1, string.Empty);
        }

        if (msg.Contains(t2))
        {
            msg = msg.Replace(t2, "天赋-王的宝座");
        }

        if (msg.Contains(t3))
        {
            msg = msg.Replace(t3, "天赋-商铺");
        }

        if (msg.Contains(t4))
        {
            // Worked case: after the t3 step a reply holds "天赋-商铺", which contains t4; collapsing
            // it back to t4 first and then expanding every t4 keeps it from becoming "天赋-天赋-商铺".
            msg = msg.Replace("天赋-商铺", t4).Replace(t4, "天赋-商铺");
        }

        // dataParser is null for group codes without a parser, including -1, so such replies are
        // only logged.
        if (dataParser != null)
        {
            Debug.Log("-----------------开始解析parserDataByCMDType---------------------------------" + header);
            dataParser.doDataParser(type, header, r, msg);
        }
        else {
            Debug.Log("  ERROR:  SocketDataParser parserDataByCMDType --> dataParser == NULL  " + header);
        }
    }

}
