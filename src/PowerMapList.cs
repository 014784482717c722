using System.Collections.Generic;

/// <summary>
/// The campaign map reply (33200): which powers the player has opened.
/// </summary>
public class PowerMapList
{
    private static PowerMapList instance = null;
    public PowerMapDataM m;

    public PowerMapList() { }

    public static PowerMapList getInstance()
    {
        return instance;
    }

    public static void setInstance(PowerMapList inst)
    {
        instance = inst;
    }
}

public class PowerMapDataM
{
    public List<PowerItem> powerList;

    public PowerMapDataM() { }
}

public class PowerItem
{
    public int powerId;

    public PowerItem() { }
}
