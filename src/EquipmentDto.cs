/*
 * Keeps one shared equipment list and answers lookups on it. The list is reached through a lazily
 * created instance that setInstance can replace wholesale. Each lookup walks m.equipdto in order
 * and skips null entries. When m or its list is missing, a lookup falls back to -1 or null. tolog
 * builds a debug dump.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class EquipmentDto
{
    private static EquipmentDto instance;
    public int u;
    public int r;
    public int h;
    public EquipmentDtoM m;

    public static void setInstance(EquipmentDto instance)
    {
        EquipmentDto.instance = instance;
    }

    /// <summary>
    /// The first call creates an empty instance, so its m stays null until data is set or the
    /// instance is replaced.
    /// </summary>
    public static EquipmentDto getInstance()
    {
        if (instance == null)
        {
            instance = new EquipmentDto();
            return instance;
        }
        return instance;
    }


    /// 
    /// 清除数据
    /// 
    public void clearData()
    {
        if (m != null && m.equipdto != null)
        {
            m.equipdto.Clear();
        }
    }


    /// 
    /// 获取当前装备类型
    /// (即显示的是哪个类型的)
    public int getEquipType()
    {
        // The type of the first non-null entry stands for the whole list, so a mixed list reports
        // only its first type.
        if (m == null || m.equipdto == null)
        {
            return -1;
        }
        foreach (Equipment e in m.equipdto)
        {
            if (e != null)
            {
                return e.equiptype;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the first non-null entry whose storeid equals id, or null when none matches.
    /// </summary>
    public Equipment getEquipmentByID(int id)
    {
        if (m == null || m.equipdto == null)
        {
            return null;
        }
        foreach (Equipment e in m.equipdto)
        {
            if (e != null)
            {
                if (e.storeid == id)
                {
                    return e;
                }
            }
        }
        return null;
    }

    private string tocmd()
    {
        return "uid:" + u + " r:" + r + " head:" + h;
    }


    public string tolog()
    {
        return tocmd() + "\n" + m.tolog();
    }
}

public class EquipmentDtoM
{
    public List<Equipment> equipdto;
  
    public string tolog()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("EquipmentDto 装备表：\n");
        foreach (Equipment e in equipdto)
        {
            sb.Append("\t\t\t\t" + e.tolog() + "\n");
        }
        return sb.ToString();
    }
}
