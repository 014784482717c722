/*
 * Each static method packs its arguments into a string array, wraps them in a Command with its own
 * request code, the current NIOSocket.uid and the shared value 32200, and sends it through the
 * NIOSocket singleton. Integer arguments become strings by concatenation with an empty string.
 * Nothing here waits for or reads a reply.
 */
using System;
using UnityEngine;

public class CMDZhenZhanMap
{
    /**
  33200 征战首页 
 **/
    public static void cmdBattleSelect()
    {
        // The request carries one empty string rather than an empty array.
        String[] data = {""};
        int uid = NIOSocket.uid;
        Command command = new Command(33200, uid, data, 32200);
        NIOSocket.getInstance().send(command);
    }
    /**
33100 进入势力 
 **/
    public static void cmdEnterPower(int powerid)
    {
        String[] data = { "" + powerid };
        int uid = NIOSocket.uid;
        Command command = new Command(33100, uid, data, 32200);
        NIOSocket.getInstance().send(command);
    }

    /**
   91115 战胜僵尸
   **/
    public static void cmdDefeatCorpse(int f)
    {
        String[] data = { "" + f };
        int uid = NIOSocket.uid;
        Command command = new Command(91115, uid, data, 32200);
        NIOSocket.getInstance().send(command);
    }



    /**
 33101 胜负城
 **/
    public static void cmdAttack(Army army, bool qg)
    {
        if (army == null)
        {
            Debug.LogWarning("无法发送攻击CMD NULL == ARMY");
            return;
        }

        // A type 5 army goes out as request 34100 with only its armyid, so the qg flag is dropped.
        // Every other type goes out as 33101, with qg encoded as "1" or "0".
        if (army.type == 5)
        {
            ///事件 data { yjID  }
            String[] data = { "" + army.armyid };
            int uid = NIOSocket.uid;
            Command command = new Command(34100, uid, data, 32200);
            NIOSocket.getInstance().send(command);
        }
       else
        {
            String[] data = { "" + army.armyid,  qg?"1" : "0" };
            int uid = NIOSocket.uid;
            Command command = new Command(33101, uid, data, 32200);
            NIOSocket.getInstance().send(command);
        }


    }



    /**
死斗统计
**/
    public static void cmdGetPKReportList(int armyid)
    {
        String[] data = { "" + armyid };
        int uid = NIOSocket.uid;
        Command command = new Command(33104, uid, data, 32200);
        NIOSocket.getInstance().send(command);

    }

    /**
  死斗回放
  **/
    public static void cmdGetReportById(String reportid)
    {
        String[] data = { reportid };
        int uid = NIOSocket.uid;
        Command command = new Command(33105, uid, data, 32200);
        NIOSocket.getInstance().send(command);
    }
}
