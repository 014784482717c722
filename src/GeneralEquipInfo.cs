/*
 * Holds the shared equipment-and-hero data for one screen: a lazily created instance, replaceable
 * through setInstance, wraps GeneralEquipInfoM with its equipment list, hero list, hero detail and
 * a comma-separated expression string. Lookups scan the lists in order and return the first match
 * or null. The static dealGeneralEquips turns the expression string into a seven-entry array in
 * display order and caches it in expressionTransfered on the shared instance. Equipment and
 * EquGeneral are plain records whose tolog methods feed the debug dump.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class GeneralEquipInfo
{
    private static GeneralEquipInfo instance = null;
    public int u;
    public int r;
    public int h;
    public GeneralEquipInfoM m;

    public static void setInstance(GeneralEquipInfo instance)
    {
        GeneralEquipInfo.instance = instance;
    }

    public static GeneralEquipInfo getInstance()
    {
        if (instance == null)
        {
            instance = new GeneralEquipInfo();
            return instance;
        }
        return instance;
    }

    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

    /// <summary>
    /// An id of zero or less selects the first element of the list; otherwise the first non-null
    /// hero with a matching generalid is returned. Every element visited is logged before it is
    /// tested.
    /// </summary>
    public EquGeneral getGeneralByClickedIndex(int id)
    {
        if (m == null || m.general == null)
        {
            return null;
        }
        foreach (EquGeneral g in m.general)
        {
            Debug.Log("\t\t\t\t\t" + g.tolog() );
            if (id <= 0)
            {
                return g;
            }
            if (g != null && g.generalid == id)
            {
                return g;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first non-null equipment whose equiptype equals type, or null when none matches.
    /// </summary>
    public Equipment getEquipmentByType(int type)
    {
        if (m == null || m.equip == null)
        {
            return null;
        }
        int cnt = m.equip.Count;
        for (int i = 0; i < cnt; i++)
        {
            Equipment e = m.equip[i];
            if (e != null)
            {
                if (e.equiptype == type)
                {
                    return e;
                }
            }
        }
        return null;
    }

    public static int[] dealGeneralEquips()
    {
       // Reads m of the shared instance directly, so that instance must already hold data; the
       // result is both cached and returned.
       int[] arrIDex= getInstance().m.dealGeneralEquips();
        getInstance().m.expressionTransfered = arrIDex;
        return arrIDex;
    }

    public string tolog()
    {
        return tocmd() + "\n" + m.tolog();
    }
}


public class GeneralEquipInfoM
{
    public string expression;
    public int[] expressionTransfered; //转换IDex以后的表情
    public List<Equipment> equip;
    public List<EquGeneral> general;
    public Generaldto generaldto;
    /// <summary>
    /// Parses the first seven comma-separated integers of expression, then reorders them with the
    /// fixed table p so that output[i] = input[p[i]]. Example: "10,11,12,13,14,15,16" gives
    /// 16,10,11,14,12,13,15.
    /// </summary>
    public int[] dealGeneralEquips()
    {
        string expression = this.expression;
        int[] idex = new int[7];
        // A null expression leaves all seven entries zero; otherwise the string must hold at least
        // seven numeric fields, and any extra fields are ignored.
        if (expression != null)
        {
            string[] strList = expression.Split(',');
            for (int i = 0; i < idex.Length; i++)
            {
                idex[i] = int.Parse(strList[i]);
            }
        }

        int[] p = { 6, 0, 1, 4, 2, 3, 5 };

        int[] EquipMappingPlaceIndex = new int[idex.Length];
        for (int i = 0; i < EquipMappingPlaceIndex.Length; i++)
        {
            EquipMappingPlaceIndex[i] = idex[p[i]];
        }
        return EquipMappingPlaceIndex;
    }

    public string tolog()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(expression);
        
        if (generaldto!=null) {
            sb.Append("generaldto:" + generaldto.tolog() + "\n");
        }
        sb.Append("装备表：\n");
        // equip and general must both be non-null here; only generaldto is optional.
        foreach (Equipment e in equip)
        {
            sb.Append("      " + e.tolog() + "\n");
        }
        sb.Append("英雄表：\n");
        foreach (EquGeneral g in general)
        {
            sb.Append("      " + g.tolog() + "\n");
        }
        return sb.ToString();
    }
}

public class Equipment
{
    public int bindstatus;
    public int category;
    public int cbtime;
    public int coppercost;
    public int degradeable;
    public int degradecoppercost;
    public int equiplevel;
    public int equiplimitlv;
    public int equiptype;
    public int hp;
    public string attribute;
    public string equipintro = string.Empty;
    public string equipname = string.Empty;
    public string equipstagename = string.Empty;
    public string generalname = string.Empty;
    public string pic = string.Empty;
    public int quality;
    public int storeid;
    public int upgradeable;
    public int[] hole = null;

    /// 
    /// 获取装备的主属性描述
    /// 
    public static string getMainAttrDes(int equiptype)
    {
        // Maps equiptype 1 to 7 to its main-attribute caption; any other type gives an empty
        // string.
        switch (equiptype)
        {
            case 1:
                return "攻击力";
            case 2:
                return "防御力";
            case 3:
                return "战力攻击力";
            case 4:
                return "魔法攻击力";
            case 5:
                return "战力防御力";
            case 6:
                return "带兵数";
            case 7:
                return "魔法防御力";
            default:
                return string.Empty;
        }
    }

    public string tolog()
    {
        return equipname + " Lv:" + equiplevel + " equiptype:" + equiptype + " equiplimitlv:" + equiplimitlv
            + "  quality:" + quality + "  generalname:" + generalname;
    }
}

public class EquGeneral
{
    public string generalname;
    public int generalid;
    public int generalexp;
    public int generallevel;
    public string pic;
    public int nextlevelexp;
    public int onformation;
    public int trainflag;
    public int trainmodel;
    public int exppermin;
    public int jyungongexp;
    public int jyungong;
    public int remainingtime;

    public string tolog()
    {
        return generalname + " " + pic + " generallevel:" + generallevel + " generalid:" + generalid +
            "  trainflag:" + trainflag + "   trainmodel：" + trainmodel;
    }
}
