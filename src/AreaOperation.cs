/*
 * Holds an area's operation reply behind a static instance, in the same way as AreaKuanInfo. tolog
 * writes the header fields and then needs m to be set.
 */
using UnityEngine;

public class AreaOperation  {

    private static AreaOperation instance;
    public int u ;
    public int r;
    public int h ;
    public AreaOperationM m;


    public AreaOperation(){
	}

    public static void setInstance(AreaOperation oper)
    {
        instance = oper;
    }

    public static AreaOperation getInstance() {
        return instance;
    }

    private string tocmd()
    {
        return "uid:" +this.u +" r:" +this.r +" head:" +this.h +"\n";
    }

    public string tolog()
    {
        return tocmd() +this.m.tolog();
    }
}
