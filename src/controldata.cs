/*
 * Holds game-server reply data for general recruitment, troop limits, attribute washing,
 * technology, formations and storage, and runs the storage panel and formation hero list. Most
 * top-level data classes pair a header of u, r and h with a payload object m. Several of them keep
 * one shared static instance through getInstance and setInstance. CMDGood packs its arguments into
 * strings and sends numbered Commands through NIOSocket. CangKu adds a callback to the DParsetItem
 * handler before each send; the callback stores its result in the static rflag, and Update
 * consumes that flag on a later frame to refresh the labels and list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using JsonFx.Json;

#region 招募将领 class
/// <summary>
/// 招募将领
/// </summary>
public class GeneralZhaoMuData
{

    /// <summary>
    /// Shared slot read by getInstance; it stays null until getInstance or setInstance fills it.
    /// </summary>
    private static GeneralZhaoMuData instance;

    public int u;
    public int r;
    public int h;
    public GeneralZhaoMuDataM m;

    public GeneralZhaoMuData()
    {

    }

    /// <summary>
    /// 名臣录
    /// </summary>
    public static GeneralZhaoMuData getInstance()
    {
        // Lazily builds an empty object whose m is null, so lookups on it return null until
        // setInstance installs real data; a caller that kept the earlier reference does not see a
        // later replacement.
        if (instance == null)
        {
            return instance = new GeneralZhaoMuData();
        }
        else
        {
            return instance;
        }
    }

    /// <summary>
    /// 名臣录
    /// </summary>
    public static void setInstance(GeneralZhaoMuData g)
    {
        // Replaces the shared object outright; passing null makes the next getInstance create a
        // fresh empty one.
        instance = g;
    }

    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

    /// <summary>
    /// Linear scan that skips null entries and returns the first general whose generalid equals id;
    /// it returns null when m or its list is missing or when nothing matches.
    /// </summary>
    public Generaldto getGeneralDtoByID(int id)
    {
        if (this.m == null || this.m.general == null)
        {
            return null;
        }
        foreach (Generaldto tempGeneral in this.m.general)
        {
            if (tempGeneral != null && tempGeneral.generalid == id)
            {
                return tempGeneral;   
            }
        }
        return null;
    }

    /// <summary>
    /// Needs m set, and m.tolog in turn walks the general list, so that list and its entries must
    /// be non-null too.
    /// </summary>
    public string tolog()
    {
        return tocmd() + "\n" + m.tolog();
    }
}
public class GeneralZhaoMuDataM
{

    public object nextspaceofficer;
    public object nextspaceprestige;
    public int maxnum;
    public int currentnum;
    public int gold;
    public string nextrecruitinfo;
    public List<Generaldto> general;

    public GeneralZhaoMuDataM()
    {
    }

    private string tolog1()
    {
        return "currentnum:" + currentnum + "   maxnum:" + maxnum +
              "  nextrecruitinfo:" + nextrecruitinfo +
              "  nextspaceofficer:" + nextspaceofficer +
              "   nextrecruitinfo:" + nextrecruitinfo;
    }


    /// <summary>
    /// Each hero line comes from its own tolog; general and every entry in it must be non-null
    /// here, unlike getGeneralDtoByID, which tolerates both.
    /// </summary>
    public string tolog()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(tolog1()+"\n");
        sb.Append("英雄表：\n");
        foreach (Generaldto temp in this.general)
        {
            sb.Append(temp.tolog() + "\n");
        }
        return sb.ToString();
    }

    

}

#endregion



#region  编制 class

public class General_ZhengBingInfo
{

    /// <summary>
    /// Same lazy singleton scheme as GeneralZhaoMuData: getInstance creates an empty object on
    /// first use and setInstance replaces it.
    /// </summary>
    private static General_ZhengBingInfo instance;

    public int u;
    public int r;
    public int h;
    public General_ZhengBingInfoM m;

    public General_ZhengBingInfo()
    {

    }

    /// <summary>
    /// 招兵
    /// </summary>
    public static General_ZhengBingInfo getInstance()
    {
        if (instance == null)
        {
            return instance = new General_ZhengBingInfo();
        }
        else
        {
            return instance;
        }
    }

    /// <summary>
    /// 招兵
    /// </summary>
    public static void setInstance(General_ZhengBingInfo g)
    {
        instance = g;
    }

    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

    /// <summary>
    /// Needs m set before it is called.
    /// </summary>
    public string tolog()
    {
        return tocmd() + "\n" + m.tolog();
    }
}

public class General_ZhengBingInfoM
{
    public int forcemax;
    public float recruits;
    public General_ZhengBingInfoM()
    {

    }

    public string tolog()
    {
        return "forcemax:" + forcemax + "    recruits:" + recruits;
    }
}

#endregion

#region 编制返回结果 class

/// <summary>
/// 编制返回结果
/// </summary>
public class General_ZhengBingResultInfo
{
    public int u;
    public int r;
    public int h;
    /// <summary>
    /// Header fields follow the same u, r, h layout as the other reply classes; tocmd labels them
    /// uid, r and head.
    /// </summary>
    public General_ZhengBingResultInfoM m;

    public General_ZhengBingResultInfo()
    {

    }

    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

}

public class General_ZhengBingResultInfoM
{
    public PlayerupdateInfo playerupdateinfo;
    public int cde;

    public General_ZhengBingResultInfoM()
    {

    }

}
#endregion

#region 培养数据 class
/// <summary>
/// 培养数据
/// </summary>
public class General_peiyang
{
    private static General_peiyang instance;

    public int u;
    public int r;
    public int h;
    public General_peiyangM m;

    public General_peiyang()
    {

    }

    /// <summary>
    /// The parameter has the same name as the static field, so the class-qualified name is what
    /// reaches the field.
    /// </summary>
    public static void setInstance(General_peiyang instance)
    {
        General_peiyang.instance = instance;
    }

    /// <summary>
    /// 培养
    /// </summary>
    public static General_peiyang getInstance()
    {
        if (instance == null)
        {
            return instance = new General_peiyang();
        }
        else
        {
            return instance;
        }
    }


    /// <summary>
    /// Takes the id of m.generaldto and returns the first non-null PyGeneral with that id whose
    /// generallevel is 0 or less; it returns null when generaldto is null or nothing matches, and
    /// it needs m and m.general set.
    /// </summary>
    public PyGeneral getPyGeneralWithWashAttri()
    {
        if (this.m.generaldto != null)
        {
            int generalID = this.m.generaldto.generalid;

            foreach (PyGeneral temp in m.general)
            {
                if (temp != null && (temp.generalid == generalID) && temp.generallevel <= 0)
                {
                    return temp;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Updates each non-null entry in m.general whose generallevel is 0 or less. newattr and
    /// originalattr are assigned as references, so the entry and the passed general share those
    /// objects afterwards, and a reset on one is seen through the other.
    /// </summary>
    public void setPgGeneralWashAttri(PyGeneral general)
    {
        if (m.generaldto != null)
        {
            int generalID = m.generaldto.generalid;

            foreach (PyGeneral temp in m.general)
            {
                if (temp != null && temp.generallevel <= 0)
                {
                    Debug.Log("   **** " + general.tolog());
                    temp.generalid = general.generalid;
                    temp.baseleader = general.baseleader;
                    temp.baseforces = general.baseforces;
                    temp.baseintelligence = general.baseintelligence;
                    temp.originalattr = general.originalattr;
                    temp.newattr = general.newattr;
                }
            }
        }
    }
    /// <summary>
    /// Writes only the three plus values into the existing newattr of each entry with generallevel
    /// 0 or less, so that newattr must already be non-null.
    /// </summary>
    public void setPgGeneralWashAttri(General3PlusAttr general)
    {
        if (m.generaldto != null)
        {
            int generalID = m.generaldto.generalid;

            foreach (PyGeneral temp in m.general)
            {
                if (temp != null && temp.generallevel <= 0)
                {
                    Debug.Log("   **** " + general.tolog());
                    temp.newattr.plusleader = general.plusleader;
                    temp.newattr.plusforces = general.plusforces;
                    temp.newattr.plusintelligence = general.plusintelligence;
                }
            }
        }
    }
    /// <summary>
    /// Both branches end with refreshable set to 1 and newattr zeroed. When isKeep is true the
    /// pending values are dropped; when false they are first committed into originalattr.
    /// </summary>
    public void setPgGeneralWashAttri(bool isKeep)
    {
        if (m.generaldto != null)
        {
            int generalID = m.generaldto.generalid;

            foreach (PyGeneral temp in m.general)
            {
                if (temp != null && temp.generallevel <= 0)
                {
                    Debug.Log("   **** isKeep:" + isKeep);
                    if (isKeep)
                    {
                        m.refreshable = 1;//洗练完后按下这个按钮 
                        temp.newattr.reset();
                    }
                    else
                    {
                        // The copy must run before reset, which zeroes newattr; in the other order
                        // originalattr would receive zeros. Example: newattr 5, 3, -2 makes
                        // originalattr 5, 3, -2 and newattr 0, 0, 0.
                        temp.originalattr.plusleader = temp.newattr.plusleader;
                        temp.originalattr.plusforces = temp.newattr.plusforces;
                        temp.originalattr.plusintelligence = temp.newattr.plusintelligence;
                        m.refreshable = 1;//洗练完后按下这个按钮 
                        temp.newattr.reset();
                    }
                }
            }
        }
    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

    public string tolog()
    {
        return tocmd()  + "\n" + m.tolog();
    }
}
public class General_peiyangM
{
    public int godshiftable;//是否洗炼过
    public int refreshable;
    public Generaldto generaldto;
    /// <summary>
    /// Wash modes, each a name with a cost string; tolog prints them one per line.
    /// </summary>
    public List<RefreshModel> refreshmodel;
    public int cur_generalid;
    public ShiftAttrInfo mShiftAttrInfo;//选中洗练的将领
    public List<PyGeneral> general;

    public General_peiyangM()
    {

    }



    /// <summary>
    /// generaldto, refreshmodel and general must all be non-null; only mShiftAttrInfo is printed as
    /// NULL when missing.
    /// </summary>
    public string tolog()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("refreshable:" + this.refreshable + " cur_generalid:" + this.cur_generalid + "\n");
        sb.Append("generaldto:" + this.generaldto.tolog() + "\n");
        sb.Append("mShiftAttrInfo:" + (this.mShiftAttrInfo != null ? this.mShiftAttrInfo.tolog() : " NULL ") + "\n");
        sb.Append("洗属性的模式:\n");
        foreach (RefreshModel temp in refreshmodel)
        {
            sb.Append(temp.tolog() + "\n");
        }

        sb.Append("PyGeneral:\n");
        foreach (PyGeneral temp in general)
        {
            sb.Append(temp.tolog() + "\n");
        }

        return sb.ToString();
    }

}

public class PyGeneral
{
    public string generalname;
    public int generalid;
    public int generallevel;//如果等级为0  就是  没有洗过的将领
    public string pic;
    public int baseforces;
    public int baseleader;
    public int baseintelligence;
    public General3PlusAttr newattr;
    public General3PlusAttr originalattr;

    public PyGeneral()
    {

    }


    public string tolog()
    {
        return "         generalname:" + generalname + " generalid:" + generalid + " Lv:" + generallevel + "  原来的基础属性：    baseforces:" + baseforces + " baseleader:" + baseleader + " baseintelligence:" + baseintelligence + "   旧属性：" + (originalattr != null ? originalattr.tolog() : "NULL") + "    新属性：" + (newattr != null ? newattr.tolog() : "NULL");
    }
}

/// <summary>
/// Three bonus values for leader, forces and intelligence, used for both the committed
/// (originalattr) and pending (newattr) side of a wash.
/// </summary>
public class General3PlusAttr
{
    public int plusleader;
    public int plusforces;
    public int plusintelligence;

    public General3PlusAttr()
    {

    }

    /// <summary>
    /// Zeroes the values in place, so every holder of this same object sees the zeros.
    /// </summary>
    public void reset()
    {
        this.plusleader = 0;
        this.plusforces = 0;
        this.plusintelligence = 0;
    }

    public string tolog()
    {
        return " 三围： " + this.plusleader + " , " + this.plusforces + " , " + this.plusintelligence;
    }
}
public class ShiftAttrInfo
{
    public General3PlusAttr newattr;
    public General3PlusAttr originalattr;
    public int generalid;
    public int baseforces;
    public int baseleader;
    public int baseintelligence;

    public ShiftAttrInfo()
    {

    }

    /// <summary>
    /// Attribute objects are cleared in place rather than replaced, and generalid becomes -1 while
    /// the base stats become 0.
    /// </summary>
    public void reset()
    {
        if (newattr != null)
        {
            newattr.reset();
        }
        if (originalattr != null)
        {
            originalattr.reset();
        }
        this.generalid = -1;
        this.baseforces = 0;
        this.baseleader = 0;
        this.baseintelligence = 0;
    }

    /// <summary>
    /// originalattr is read only when newattr is non-null, and in that case it must be non-null as
    /// well.
    /// </summary>
    public string tolog()
    {
        string strNew = "新";
        string strOld = "旧";
        if (newattr != null)
        {
            strNew += newattr.tolog();
            strOld += originalattr.tolog();
        }

        return "generalid:" + generalid + "  base: " + baseforces + " " + baseleader + " " + baseintelligence + "\n\t新：" + strNew + "\n\t旧：" + strOld;
    }

}
public class RefreshModel
{
    public string name;
    public string cost;

    public RefreshModel()
    {

    }

    public string tolog()
    {
        return "       name:" + name + "    cost:" + cost;
    }
}

#endregion


#region 培养 领将点击

public class General_ClickGeneral
{

    public int u;
    public int r;
    public int h;
    public General_ClickGeneralM m;

    public General_ClickGeneral()
    {

    }

}

public class General_ClickGeneralM
{

    public int refreshable;
    public Generaldto generaldto;
    public PyGeneral general;

    public General_ClickGeneralM()
    {

    }

}

#endregion

#region 洗属性


/// <summary>
/// Reply shape for a wash: the payload carries the new plus values in general, which
/// setPgGeneralWashAttri(General3PlusAttr) can write into the pending side.
/// </summary>
public class General_PYWash
{
    public int u;
    public int r;
    public int h;
    public General_PYWashlM m;

    public General_PYWash()
    {

    }

}

public class General_PYWashlM
{

    public PlayerupdateInfo playerupdateinfo;
    public General3PlusAttr general;

    public General_PYWashlM()
    {

    }

}

#endregion

#region 科技

/// <summary>
/// 科技
/// </summary>
public class General_science
{
    private static General_science instance;

    public int u;
    public int r;
    public int h;
    public General_scienceM m;

    public General_science()
    {

    }

    /// <summary>
    /// 科技
    /// </summary>
    public static void setInstance(General_science instance)
    {
        General_science.instance = instance;
    }

    /// <summary>
    /// 科技
    /// </summary>
    public static General_science getInstance()
    {
        if (instance == null)
        {
            return instance = new General_science();
        }
        else
        {
            return instance;
        }
    }

    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

    /// <summary>
    /// Skips null entries and returns the first technology whose techid equals id; it returns null
    /// when m or the list is missing or nothing matches.
    /// </summary>
    public Technology getTechnologyByID(int id)
    {
        if (this.m == null || this.m.technology == null)
        {
            return null;
        }
        else
        {
            foreach (Technology temp in this.m.technology)
            {
                if (temp != null && temp.techid == id)
                {
                    return temp;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Needs m set; General_scienceM.tolog also needs technology and next to be non-null.
    /// </summary>
    public string tolog()
    {
        return tocmd() + "\n" + m.tolog();
    }
}
public class General_scienceM
{
    public PlayerupdateInfo playerupdateinfo;
    public List<Technology> technology;
    public int techcdusable;
    public int cd;
    public TechnologyNext next;

    public General_scienceM()
    {

    }

    public string tolog()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("techcdusable:" + techcdusable + "   cd:" + cd + "\n");
        foreach (Technology temp in technology)
        {
            sb.Append(temp.tolog() + "\n");
        }
        sb.Append(next.tolog() + "\n");
        return sb.ToString();
    }

}


public class Technology
{
    public int cdtime;
    public string intro;
    public int jyungong;
    public int maxtechlevel;
    public int techid;
    public int techlevel;
    public string techname;
    public int upgradelevel;

    public Technology()
    {
    }



    public string tolog()
    {
        return techid + " techname:" + techname + "  techlevel:" + techlevel + "  maxtechlevel:" + maxtechlevel;
    }
}
/// <summary>
/// tolog prints only nextlevel; the nexttech items are not included in the log line.
/// </summary>
public class TechnologyNext
{
    public int nextlevel;
    public List<TechnologyNextItem> nexttech;

    public TechnologyNext()
    {

    }

    public string tolog()
    {
        return " nextlevel:" + nextlevel;
    }
}

public class TechnologyNextItem
{
    public string name;
    public int pic;
    public TechnologyNextItem()
    {

    }
}

#endregion


#region 阵法
/// <summary>
/// 阵法
/// </summary>
public class General_zf
{
    private static General_zf instance;

    public int u;
    public int r;
    public int h;
    public General_zfM m;

    public General_zf()
    {

    }

    /// <summary>
    /// 阵法
    /// </summary>
    public static void setInstance(General_zf instance)
    {
        General_zf.instance = instance;
    }

    /// <summary>
    /// 阵法
    /// </summary>
    public static General_zf getInstance()
    {
        if (instance == null)
        {
            return instance = new General_zf();
        }
        else
        {
            return instance;
        }
    }

    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }



    public FormationDto getFormationDtoByID(int id)
    {
        if (this.m == null || this.m.formationdto == null)
        {
            return null;
        }
        else
        {
            foreach (FormationDto temp in this.m.formationdto)
            {
                if (temp != null && temp.formationid == id)
                {
                    return temp;
                }
            }

        }

        return null;
    }
    /// <summary>
    /// Same first-match scan as GeneralZhaoMuData.getGeneralDtoByID, but over the formation reply's
    /// general list.
    /// </summary>
    public Generaldto getGeneralDtoByID(int id)
    {
        if (this.m == null || this.m.general == null)
        {
            return null;
        }
        else
        {
            foreach (Generaldto temp in this.m.general)
            {
                if (temp != null && temp.generalid == id)
                {
                    return temp;
                }
            }

        }

        return null;
    }



    /// <summary>
    /// Finds the first formation whose formationid equals zfid and returns its grid cell p1 to p9
    /// chosen by nineGridIndex. It returns 0 when m or the list is missing, and -1 when no
    /// formation matches or the index is outside 1 to 9. Example: zfid 3 with nineGridIndex 5
    /// returns p5 of formation 3.
    /// </summary>
    public int getPositionOfFormation(int zfid, int nineGridIndex)
    {
        if (this.m == null || this.m.formationdto == null)
        {
            return 0;
        }

        int pgrindex = -1;
        for (int i = 0; i < this.m.formationdto.Count; i++)
        {
            FormationDto TFD = this.m.formationdto[i];
            if (TFD != null && TFD.formationid == zfid)
            {
                if (nineGridIndex == 1)
                {
                    pgrindex = TFD.p1;
                }
                if (nineGridIndex == 2)
                {
                    pgrindex = TFD.p2;
                }
                if (nineGridIndex == 3)
                {
                    pgrindex = TFD.p3;
                }
                if (nineGridIndex == 4)
                {
                    pgrindex = TFD.p4;
                }
                if (nineGridIndex == 5)
                {
                    pgrindex = TFD.p5;
                }
                if (nineGridIndex == 6)
                {
                    pgrindex = TFD.p6;
                }
                if (nineGridIndex == 7)
                {
                    pgrindex = TFD.p7;
                }
                if (nineGridIndex == 8)
                {
                    pgrindex = TFD.p8;
                }
                if (nineGridIndex == 9)
                {
                    pgrindex = TFD.p9;
                }
                // Stops at the first matching formation even when nineGridIndex picked no cell, so
                // a later duplicate id is never read.
                break;
            }
        }

        return pgrindex;
    }

    public string tolog()
    {
        return tocmd() + "\n" + m.tolog();
    }
}
public class General_zfM
{
    public List<FormationDto> formationdto;
    public List<Generaldto> general;
    public FormationDto formation;

    public General_zfM()
    {

    }

    /// <summary>
    /// A missing formation table or hero table is logged as NULL, but formation must be non-null
    /// for the last line.
    /// </summary>
    public string tolog()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(" -------------------阵法表----------------------------\n");
        if (formationdto != null)
        {
            int LEN = formationdto.Count;
            for (int i = 0; i < LEN; i++)
            {
                sb.Append(formationdto[i].tolog() + "\n");
            }
        }
        else
        {
            sb.Append(" --阵法表----NULL------------------------\n");
        }

        sb.Append(" -------------------英雄表----------------------------\n");
        if (general != null)
        {
            int LEN = general.Count;
            for (int i = 0; i < LEN; i++)
            {
                sb.Append(general[i].tolog() + "\n");
            }
        }
        else
        {
            sb.Append(" -英雄表---null-------------------------\n");
        }

        sb.Append("          墨认：" + formation.tolog() + "\n");

        return sb.ToString();
    }


    /// <summary>
    /// Returns the first general whose generalid equals id, or null when the list is null or
    /// nothing matches; unlike General_zf.getGeneralDtoByID it does not skip null entries.
    /// </summary>
    public Generaldto getGeneraldtoByID(int id)
    {
        if (general == null) return null;

        Generaldto g = null;
        for (int i = 0, size = general.Count; i < size; i++)
        {
            Generaldto tempg = general[i];
            if (tempg.generalid == id)
            {
                g = tempg;
                break;
            }
        }

        return g;
    }
}
/// <summary>
/// p1 to p9 are the nine grid cells; getPositionOfFormation reads them by index 1 to 9.
/// </summary>
public class FormationDto
{
    public bool defaultformation;
    public int p7;
    public int p6;
    public int p5;
    public int p4;
    public int p3;
    public int p2;
    public int p1;
    public int p9;
    public int p8;
    public int formationlevel;
    public int formationid;
    public string formationintro;
    public string formationname;

    public FormationDto()
    {

    }

    public string tolog()
    {
        return toString1() + "\n" + toStringC0() + "\n" + toStringC1() + "\n" + toStringC2();
    }

    public string toString1()
    {
        return " id :" + formationid + " lv:" + formationlevel + "  name:" + formationname + "  default:" + defaultformation;
    }
    /// <summary>
    /// Prints the grid as three rows: p7 p4 p1, then p8 p5 p2, then p9 p6 p3. So p1, p2 and p3 are
    /// the last column and p7, p8 and p9 the first.
    /// </summary>
    public string toStringC0()
    {
        return "" + p7 + " " + p4 + " " + p1;
    }
    public string toStringC1()
    {
        return "" + p8 + " " + p5 + " " + p2;
    }
    public string toStringC2()
    {
        return "" + p9 + " " + p6 + " " + p3;
    }
}
#endregion


#region    阵法  ->  阵法详情点击
public class General_ClickFormationInfo
{
    public int u;
    public int r;
    public int h;
    public General_ClickFormationInfoM m;

    public General_ClickFormationInfo()
    {

    }

    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }

    /// <summary>
    /// Needs m and m.formation set.
    /// </summary>
    public string tolog()
    {
        return tocmd() + "\n" + m.formation.tolog();
    }
}

public class General_ClickFormationInfoM
{
    public FormationDto formation;
    public General_ClickFormationInfoM()
    {

    }

}
#endregion


#region 商城 仓库 数据

///
/// 商城 仓库  数据
///

public class CMDGood
{
    public CMDGood()
    {

    }

    /// <summary>
    /// A negative page is refused with a warning and nothing is sent; other pages go out as string
    /// params, page first, then total.
    /// </summary>
    public static void cmdStorgeInit(int page, int total)
    {
        if (page < 0)
        {
            UnityEngine.Debug.LogWarning(" cmdStorgeInit39100   page < 0 ");
            return;
        }
        string[] param = { "" + page, "" + total };
        int uid = NIOSocket.uid;
        // Command is built as code, uid, params and then 39100; every sender in CMDGood passes
        // that same last value whatever its own code is.
        Command cmd = new Command(39100, uid, param, 39100);
        NIOSocket.getInstance().send(cmd);
    }

    /// <summary>
    /// The four ints are sent in their argument order as decimal strings.
    /// </summary>
    public static void cmdShopInit(int id1, int id2, int page, int total)
    {
        string[] param = { "" + id1, "" + id2, "" + page, "" + total };
        int uid = NIOSocket.uid;
        Command cmd = new Command(15100, uid, param, 39100);
        NIOSocket.getInstance().send(cmd);
    }

    public static void cmdReforceInit(int type, int page, int total)
    {
        string[] param = { "" + type, "" + page, "" + total };
        int uid = NIOSocket.uid;
        Command cmd = new Command(39301, uid, param, 39100);
        NIOSocket.getInstance().send(cmd);
    }

    public static void cmdWeiPaiInit()
    {
        string[] param = { "" };
        int uid = NIOSocket.uid;
        Command cmd = new Command(40101, uid, param, 39100);
        NIOSocket.getInstance().send(cmd);
    }




    public static void cmdBuyGoodInShop(int flag, int goodid, int id3)
    {
        string[] param = { "" + flag, "" + goodid, "" + id3 };
        int uid = NIOSocket.uid;
        Command cmd = new Command(15102, uid, param, 39100);
        NIOSocket.getInstance().send(cmd);
    }

    public static void cmdReforceEquip(int storeId, int usegold, int magic)
    {
        string[] param = { "" + storeId, "" + usegold, "" + magic };
        int uid = NIOSocket.uid;
        Command cmd = new Command(39302, uid, param, 39100);
        NIOSocket.getInstance().send(cmd);
    }

    public static void cmdDegradeEquip(int storeId, int magic)
    {
        // The second slot is sent as a fixed "0" between storeId and magic.
        string[] param = { "" + storeId, "0", "" + magic };
        int uid = NIOSocket.uid;
        Command cmd = new Command(39103, uid, param, 39100);
        NIOSocket.getInstance().send(cmd);
    }

    public static void cmdStorageSellout(int storeId)
    {
        // Sends storeId with a fixed "-1" in the second slot; cmdStorageGetin uses the same layout
        // under its own code.
        string[] param = { "" + storeId, "-1" };
        int uid = NIOSocket.uid;
        Command cmd = new Command(39101, uid, param, 39100);
        NIOSocket.getInstance().send(cmd);
    }

    public static void cmdStorageGetin(int storeId)
    {
        string[] param = { "" + storeId, "-1" };
        int uid = NIOSocket.uid;
        Command cmd = new Command(15101, uid, param, 39100);
        NIOSocket.getInstance().send(cmd);
    }

    public static void cmdAddStoragePosition()
    {
        // A single empty string is sent as the only param.
        string[] param = { "" };
        int uid = NIOSocket.uid;
        Command cmd = new Command(39102, uid, param, 39100);
        NIOSocket.getInstance().send(cmd);
    }
}


public class CangKu : MonoBehaviour, UICommonListener
{
    private static Dictionary<string, int> ff;
    private static Dictionary<string, int> fg;

    /// <summary>
    /// F_INIT_OK and F_ADD_POSITION equal the codes of the storage list and add-position commands,
    /// and cmdCallBack compares h against them. F_NEXT_PAGE and F_LAST_PAGE are only values stored
    /// in rflag.
    /// </summary>
    private const int F_INIT_OK = 39100;
    private const int F_ADD_POSITION = 39102;
    private const int F_NEXT_PAGE = 110;
    private const int F_LAST_PAGE = 119;

    void Start()
    {
        setTitleLabel();
    }

    /// <summary>
    /// Shows msg in the shared tip with an empty title. listener is null for plain notices and this
    /// panel when a confirmation is wanted; a missing tip object or component only logs a warning.
    /// </summary>
    void showTips(string msg, UICommonListener listener)
    {
        if (null != MainCityControl.objCommonTips)
        {
            UICommonTip tip = MainCityControl.objCommonTips.GetComponent<UICommonTip>();
            if (null != tip)
            {
                tip.setTipUIVisble(string.Empty, msg + string.Empty, listener);
            }
            else
            {
                Debug.LogWarning("can not show tips:  UICommonTip == null ,showTips  in maincitycontrol.cs  ");
            }
        }
        else
        {
            Debug.LogWarning(" can not show tips: objCommonTips == null ,showTips in maincitycontrol.cs  ");
        }
    }

    /// <summary>
    /// The cost is read from the StorageInfo singleton, so its m must be set; the brackets around
    /// the price are NGUI colour markup. UICommonTip.FLAG is set before the tip is shown.
    /// </summary>
    private void addStorePosition()
    {
        Debug.Log("addStorePosition");

        string msg = string.Format("扩充仓库能存放更多物品.\n您确定花费[7070ff]{0}钻石[-]增加一个仓库位置么?", StorageInfo.getInstance().m.cost);

        UICommonTip.FLAG = F_ADD_POSITION;
        showTips(msg, this);
    }



    /// <summary>
    /// Only F_ADD_POSITION is acted on. The callback is added before the send so that a reply
    /// arriving right away still finds it.
    /// </summary>
    public void doConfirm(int flag, System.Object obj)
    {
        if (flag == F_ADD_POSITION)
        {
            DParsetItem.getInstance().handler += new DParsetItem.DParserHandler(cmdCallBack);
            CMDGood.cmdAddStoragePosition();
        }
    }

    public void doCancel()
    {

    }

    /// <summary>
    /// Pages are numbered from 0, and currentPage does not change here; cmdLastPageCallBack lowers
    /// it only after a successful reply. Example: on page 0 the check gives -1, so the first-page
    /// tip is shown.
    /// </summary>
    private void clickBtnPageUp()
    {
        Debug.Log("clickBtnPageUp        ,currentPage:" + CtrlCangkuList.currentPage);
        if ((CtrlCangkuList.currentPage - 1) >= 0)
        {
            DParsetItem.getInstance().handler += new DParsetItem.DParserHandler(cmdLastPageCallBack);
            CMDGood.cmdStorgeInit((CtrlCangkuList.currentPage - 1), 8);
        }
        else
        {
            showTips("当前就是第一页!", null);
        }
    }

    /// <summary>
    /// A move is allowed only when the next index is below the page count. Example: currentPage 1
    /// with 3 pages requests page 2; currentPage 2 shows the last-page tip. A count of -1 or 0
    /// always shows it.
    /// </summary>
    private void clickBtnPageDown()
    {


        int totalpage = getTotalPage();
        Debug.Log("clickBtnPageDown   total:" + totalpage + "      ,currentPage:" + CtrlCangkuList.currentPage);

        if (totalpage > 0 && ((CtrlCangkuList.currentPage + 1) < totalpage))
        {
            DParsetItem.getInstance().handler += new DParsetItem.DParserHandler(cmdNextPageCallBack);
            CMDGood.cmdStorgeInit((CtrlCangkuList.currentPage + 1), 8);
        }
        else
        {
            showTips("当前就是最后一页!", null);
        }
    }

    /// <summary>
    /// Static hand-off between the reply callbacks and Update: -1 means nothing pending, 1 means an
    /// error whose text is in reason, and other values pick a refresh.
    /// </summary>
    private static int rflag = -1;
    private static string reason = string.Empty;

    /// <summary>
    /// Each branch puts rflag back to -1 before acting, so a result is handled only once.
    /// </summary>
    void Update()
    {

        // F_INIT_OK matches the head of the storage list request, so a reply with that head
        // refreshes this panel.
        if (rflag == F_INIT_OK)
        {
            rflag = -1;
            setData();
        }

        if (rflag == F_ADD_POSITION)
        {
            rflag = -1;
            setData();
            MainCityControl.updatePlayBaseInfo();
        }

        if (rflag == F_NEXT_PAGE || rflag == F_LAST_PAGE)
        {
            rflag = -1;

            setData();

            // Assumes an object tagged subPanelGood with a Good component exists; after setData
            // refreshes the labels, the list adapter is rebuilt for the page the callback just
            // moved to.
            GameObject tab = GameObject.FindGameObjectWithTag("subPanelGood");
            Good good = tab.GetComponent<Good>();
            CtrlCangkuList ctrlcangku = good.CangKu_List.GetComponent<CtrlCangkuList>();
            ctrlcangku.setAdapter();
        }

        if (rflag == 1)
        {
            rflag = -1;
            showTips(string.Empty + reason, null);
        }
    }

    /// <summary>
    /// Removes itself before doing anything, so it runs for one reply only; a new delegate on the
    /// same target and method is equal to the one added, so -= removes it. The r check comes last,
    /// so an error overrides the h match. Example: h 39102 with r 1 leaves rflag at 1.
    /// </summary>
    private void cmdCallBack(int h, int r, object obj)
    {
        DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler(cmdCallBack);
        Debug.Log("    cmdCallBack   " + h + "   r:" + r);
        if (h == F_INIT_OK)
        {
            rflag = F_INIT_OK;
        }

        if (h == F_ADD_POSITION)
        {
            rflag = F_ADD_POSITION;
        }

        if (r == 1)
        {
            rflag = 1;
            reason = (string)obj;
        }

    }

    /// <summary>
    /// currentPage is advanced only when r is 0, so a failed request leaves the counter on the page
    /// still shown.
    /// </summary>
    private void cmdNextPageCallBack(int h, int r, object obj)
    {
        DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler(cmdNextPageCallBack);
        Debug.Log("    cmdNextPageCallBack   " + h + "   r:" + r);

        if (r == 0)
        {
            CtrlCangkuList.currentPage++;
            rflag = F_NEXT_PAGE;
        }

        if (r == 1)
        {
            rflag = 1;
            reason = (string)obj;
        }
    }


    /// <summary>
    /// Mirror of cmdNextPageCallBack: the page is stepped back only on success, and an r of 1 hands
    /// the error text to Update.
    /// </summary>
    private void cmdLastPageCallBack(int h, int r, object obj)
    {
        DParsetItem.getInstance().handler -= new DParsetItem.DParserHandler(cmdLastPageCallBack);
        Debug.Log("    cmdLastPageCallBack   " + h + "   r:" + r);

        if (r == 0)
        {
            CtrlCangkuList.currentPage--;
            rflag = F_LAST_PAGE;
        }

        if (r == 1)
        {
            rflag = 1;
            reason = (string)obj;
        }
    }


    /// <summary>
    /// Requests the page currentPage points at, eight entries per page, which matches the divisor
    /// used by getTotalPage and setData.
    /// </summary>
    private void initCangKu()
    {
        DParsetItem.getInstance().handler += new DParsetItem.DParserHandler(cmdCallBack);
        CMDGood.cmdStorgeInit(CtrlCangkuList.currentPage, 8);
    }

    /// <summary>
    /// Walks every child UILabel and lets the overload set text by object name; labels with other
    /// names keep their text.
    /// </summary>
    private void setTitleLabel()
    {
        UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
        if (labels != null)
        {
            foreach (UILabel temp in labels)
            {
                setTitleLabel(temp);
            }
        }
    }

    private void setTitleLabel(UILabel label)
    {
        switch (label.gameObject.name)
        {
            case "Label_Shang":
                label.text = "上一页";
                break;
            case "Label_Xia":
                label.text = "下一页";
                break;
            case "Label_AddPosition":
                label.text = "扩充仓库";
                break;
        }
    }

    /// <summary>
    /// Returns -1 when storage data is missing. Otherwise it divides the larger of storesize and
    /// the list length by 8 and rounds up. Example: storesize 20 and 13 items give max 20, 20 / 8 =
    /// 2 with remainder 4, so 3 pages; a max of 0 gives 0 pages.
    /// </summary>
    private int getTotalPage()
    {
        int total = -1;

        StorageInfo storageinfo = StorageInfo.getInstance();

        if (storageinfo == null || storageinfo.m == null)
        {
            return total;
        }

        int size = storageinfo.m.storesize;
        // storehousedto must be non-null here; only StorageInfo and m are checked above.
        int listsize = storageinfo.m.storehousedto.Count;

        int max = size > listsize ? size : listsize;

        int yu = max % 8;
        int shang = (max / 8);

        if ((shang >= 0) && (yu != 0))
        {
            shang += 1;
        }

        total = shang;
        return total;
    }


    /// <summary>
    /// Repeats the getTotalPage division to work out the page count, then fills the page and slot
    /// labels.
    /// </summary>
    public void setData()
    {
        StorageInfo storageinfo = StorageInfo.getInstance();

        if (storageinfo == null || storageinfo.m == null)
        {
            return;
        }

        int size = storageinfo.m.storesize;
        int listsize = storageinfo.m.storehousedto.Count;

        int max = size > listsize ? size : listsize;

        int yu = max % 8;
        int shang = (max / 8);

        if ((shang >= 0) && (yu != 0))
        {
            shang += 1;
        }

        int totalpage = shang;

        UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
        if (labels != null)
        {
            foreach (UILabel temp in labels)
            {
                switch (temp.gameObject.name)
                {
                    case "Label_Page":
                        // Shows the page as a 1-based number over the total. Example: currentPage
                        // 0 with 3 pages shows 1/3.
                        temp.text = ((CtrlCangkuList.currentPage + 1) + "/" + totalpage);
                        break;
                    case "Label_PositionCount":
                        // The slot text comes from StorageInfo.getStorageSizeInfo and follows the
                        // NGUI colour tag.
                        temp.text = "仓库位:[7070ff]" + storageinfo.getStorageSizeInfo();
                        break;
                }
            }
        }
    }
}
#endregion  


//------------------点将台-----------------
public class ClickDianJianListItem : MonoBehaviour
{

    /// <summary>
    /// Static, so it holds the id of the last item clicked across all list items; it is -1 until
    /// the first click.
    /// </summary>
    public static int clickedID = -1;
    private static Vector3 orginPos;
    /// <summary>
    /// The id is the parent object's name with the leading "hero" removed. Example: a parent named
    /// hero12 gives 12; a remainder that is not a number makes int.Parse throw a FormatException.
    /// </summary>
    void OnClick()
    {
        Debug.Log("----点将台的列表item------" + gameObject.name + "     parent:" + gameObject.transform.parent.gameObject.name);

        string idStr = gameObject.transform.parent.gameObject.name.Substring("hero".Length);
        int id = int.Parse(idStr);
        clickedID = id;
        Debug.Log("        id:"+id);

        // Saves the current scale, enlarges x and y by 10 percent and leaves z as it is, then
        // schedules clickRelease for 0.5 seconds later.
        orginPos = gameObject.transform.localScale;
        gameObject.transform.localScale = new Vector3(orginPos.x * 1.1f, orginPos.y * 1.1f, orginPos.z);
        Invoke("clickRelease",0.5f);
    }

    /// <summary>
    /// Restores the saved scale, then reaches the dianjian UI through the subPanelGeneral tag,
    /// General20, ZhenFa and CtrlZFDianJian, and passes it the matching general from General_zf;
    /// when no general matches, null is passed on.
    /// </summary>
    private void clickRelease()
    {
        gameObject.transform.localScale = orginPos;

        GameObject tabgeneral = GameObject.FindGameObjectWithTag("subPanelGeneral");
        General20 general20 = tabgeneral.GetComponent<General20>();
        ZhenFa zhenfa = general20.Zhenfa.GetComponent<ZhenFa>();
        CtrlZFDianJian dianjian = zhenfa.objDianjianUI.GetComponent<CtrlZFDianJian>();
        dianjian.setGeneralNewData(General_zf.getInstance().getGeneralDtoByID(clickedID));
    }
}
