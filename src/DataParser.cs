/*
 * Base class and router for reply parsing: getCmdTypeByHeader maps a reply head to a group code by
 * searching the CMDConstant head arrays, getInstance maps that group code to the singleton parser
 * for the group, and the caller then calls doDataParser on it. Subclasses override doDataParser
 * and switch on the head themselves.
 */
using System;

using com.nucleus.fake;
using UnityEngine;


/// <summary>
/// 用于处理命令
/// </summary>
public class DataParser
{
    public DataParser()
    {
    }
    /// <summary>
    /// This class only reads the field and never sets it, so it stays null and each case below
    /// returns the group parser's own singleton.
    /// </summary>
    private static DataParser mDataParser = null;
    /// <summary>
    /// The default only logs, so a group without an override does nothing with its reply.
    /// </summary>
    public virtual void doDataParser(int cmdType, int h, int r, String msg)
    {
        Debug.Log("      基类   DataParser     ");

    }

    /// <summary>
    /// Group codes without a case, including 71101, 45200 and 11305 from getCmdTypeByHeader and -1
    /// for an unknown head, return null, which the caller must check.
    /// </summary>
    public static DataParser getInstance(int type_cmd)
    {
        switch (type_cmd)
        {
            case 10100:
                if (mDataParser == null)
                {
                    return DParserSys.getInstance();
                }
                
                return mDataParser;

            case 11102:
                if (mDataParser == null)
                {
                    return DParserUser.getInstance();
                }
                return mDataParser;

            case 12200:
                if (mDataParser == null)
                {
                    return DParserBuilding.getInstance();
                }
                return mDataParser;

            case 41200:
                if (mDataParser == null)
                {
                    return DParserGeneral.getInstance();
                }
                return mDataParser;
            //新手引导
            case 44101:
                if (mDataParser == null)
                {
                    return DParserTask.getInstance();
                }
                return mDataParser;

            case 32200:
                if (mDataParser == null)
                {
                    return DParserZhenZhang.getInstance();
                }

                return mDataParser;

            case 31103:
                if (mDataParser == null)
                {
                    return DParserWorld.getInstance();
                }

                return mDataParser;

            case 100:
                if (mDataParser == null)
                {
                    return DParserSys_UI.getInstance();
                }

                return mDataParser;

            case 39100:
                if (mDataParser == null)
                {
                    return DParsetItem.getInstance();
                }

                return mDataParser;

            case 32121:
                if (mDataParser == null)
                {
                    return DParserArmy.getInstance();
                }
                return mDataParser;

            case 46304:
                if (mDataParser == null)
                {
                    return DparserRank.getInstance();
                }
                return mDataParser;
	
	        // Both rank group codes go to the same DparserRank, which tells them apart by head.
	        case 46302:
                if (mDataParser == null)
                {
                    return DparserRank.getInstance();
                }
                return mDataParser;

            case 45100:
                if (mDataParser == null)
                {
                    return DParserLetter.getInstance();
                }
                return mDataParser;

            case 46311:
                if (mDataParser == null)
                {
                    return DParserBaoxiang.getInstance();
                }
                return mDataParser;

            default:
                return null;
        }
    }


    /// <summary>
    /// 通过命令 获取协议类型
    /// </summary>
    /// <param name="header"> 协议头</param>
    /// <returns></returns>
    public static int getCmdTypeByHeader(int header)
    {
        // Arrays are tried in this fixed order and the first match wins, so a head listed in two
        // arrays goes to the earlier group.
        if (find(CMDConstant.T_SYS, header))
        {

            return 10100;
        }
        if (find(CMDConstant.T_USER, header))
        {
            return 11102;
        }
        if (find(CMDConstant.T_BUILDING, header))
        {
            return 12200;
        }

        if (find(CMDConstant.T_TASK, header))
        {
            return 44101;
        }

        if (find(CMDConstant.T_GENERAL, header))
        {//将领属性
            return 41200;
        }
        if (find(CMDConstant.T_7GIFT, header))
        {
            return 71101;
        }
        if (find(CMDConstant.T_ZHENZHANG, header))
        {
            return 32200;
        }
        if (find(CMDConstant.T_WORLD, header))
        {
            return 31103;
        }

        if (find(CMDConstant.T_SYSTEM_UI_OPER, header))
        {
            return 100;
        }

        if (find(CMDConstant.T_Item, header))
        {
            return 39100;
        }

        //军团基本
        if (find(CMDConstant.T_ARMY, header))
        {
            return 32121;
        }

        if (find(CMDConstant.T_RANK, header))
        {
            return 46304;
        }
        if (find(CMDConstant.T_RANKARMY, header))
        {
            return 46302;
        }

        if (find(CMDConstant.T_MAIL, header))
        {
            return 45100;
        }

        if (find(CMDConstant.T_FANGZHI, header))
        {
            return 45200;
        }

        if (find(CMDConstant.T_BAOXIANG, header))
        {
            return 46311;
        }
        if (find(CMDConstant.T_VIP, header))
        {
            return 11305;
        }
        
        

        // -1 means the head is in none of the arrays.
        return -1;
    }


    /// <summary>
    /// 判断 所有命令中是否包含此命令
    /// </summary>
    /// <param name="cmdArr"></param>
    /// <param name="h"></param>
    /// <returns></returns>
    public static bool find(int[] cmdArr, int h)
    {
        // Linear scan over every entry; cmdArr must not be null, and duplicate entries are
        // harmless because the first hit returns.
        for (int i = 0, len = cmdArr.Length; i < len; i++)
        {
            if (cmdArr[i] == h)
            {
                return true;
            }
        }
        return false;
    }
}
