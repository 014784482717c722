/*
 * Plain data holders for the army list of a power and for battle report text. ArmyInfoOfPower and
 * PKReportList each keep one static instance. ArmyInfoOfPower.getInstance returns null until
 * setInstance is called, while PKReportList creates an empty instance the first time it is
 * requested.
 */
using System.Collections.Generic;
using System.Text;

public class Army
{

    /// <summary>
    /// Key used by getArmyByArmyID and in item names. The scenes read complete and attackable as 0
    /// or 1 flags.
    /// </summary>
    public int armyid;
    public int armylevel;
    public int armymaxnum;
    public string armyname;
    public int armynum;
    public int attackable;
    public int complete;
    public string intro;
    public string itemname;
    public int jyungong;
    public string pic;
    public int position;
    public string prearmyname;
    public int qgcost;
    public int type;

    public Army()
    {
    }

    /// <summary>
    /// Maps type codes 1 to 5 to display names. Any other value gives an empty string.
    /// </summary>
    public string getArmyType()
    {
        //3:主将，2:精英，1:普通
         string result = string.Empty;
         switch (type)
         {
             case 1:
                 result = "普通部队";
                 break;
             case 2:
                 result = "精英部队";
                 break;
             case 3:
                 result = "主将部队";
                 break;
             case 4:
                 result = "类型4";
                 break;
             case 5:
                 result = "军团部队";
                 break;
             default:
                 break;
         }
         return result;
    }

    public string tolog()
    {
        return "ARMY:  " + armyid + "  " + armylevel + "  " + armyname + "  " + intro + "  complete:" + complete + " " + pic + " type:" + type + " attackable: "+ attackable + "     "+armymaxnum+"/"+armynum;
    }
    
}

public class ArmyInfoOfPower
{

    public int u;
    public int r;
    public int h;
    public ArmyInfoOfPowerM m;

    private static ArmyInfoOfPower instance;
    
    public ArmyInfoOfPower() { }
    //------------------------------------------------------
    public static ArmyInfoOfPower getInstance()
    {
        return instance;
    }
    public static void setInstance(ArmyInfoOfPower instance)
    {
        ArmyInfoOfPower.instance = instance;
    }

    public string tolog()
    {
        return (m != null) ? m.tolog() : "data NULL";
    }

    /// <summary>
    /// Linear search that returns the first army whose armyid matches, or null when the list is
    /// missing or has no match.
    /// </summary>
    public Army getArmyByArmyID(int areaid)
    {
        if (m != null && m.army != null)
        {
            foreach (Army tmp in m.army)
            {
                if (tmp != null)
                {
                    if (tmp.armyid == areaid)
                    {
                        return tmp;
                    }
                }
            }
        }
        return null;
    }
    
    /// <summary>
    /// Empties and then drops the list. m itself stays, so callers must check m.army for null.
    /// </summary>
    public void clear()
    {
       if(m!= null && m.army != null)
        { 
           m.army.Clear();
            m.army = null;
        }
    }
}//---end---------------
public class ArmyInfoOfPowerM
{
    public List<Army> army;
    
    public ArmyInfoOfPowerM() { }

    /// <summary>
    /// Expects a non-null list with no null entries: it writes one line per army.
    /// </summary>
    public string tolog()
    {
        StringBuilder sb = new StringBuilder(); 
        foreach (Army tmp in army)
        {
            sb.Append(tmp.tolog() + "\n");
        }
        return sb.ToString();
    }
}

//战报的数据
public class PKReportList
{
    public int u;
    public int r;
    public int h;
    public PKReportListM m;
    public PKReportList()
    { }
    private static PKReportList instance = null;

    /// <summary>
    /// Never returns null: the first call creates an empty report whose m is null.
    /// </summary>
    public static PKReportList getInstance()
    {
        if (instance == null)
        {
            instance = new PKReportList();
        }
        return instance;
    }

    public static void setInstance(PKReportList src)
    {
        instance = src;
    }
    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }
    /// <summary>
    /// Expects m to be set, because it calls m.tolog.
    /// </summary>
    public string tolog()
    {
        return this.tocmd() + " \n" + this.m.tolog();
    }
}

public class PKReportListM
{
    public string title;

    public string[] msg;

    public PKReportListM()
    {
    }

    public string tolog()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(title + "\n");
        foreach (string tmp in msg)
        {
            sb.Append(tmp + "\n");
        }
        return sb.ToString();
    }
}
