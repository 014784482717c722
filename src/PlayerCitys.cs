/*
 * Holds the main city state as a process-wide instance. getInstance creates an empty one on first
 * use, and setInstance replaces it. The building list and entries in m are searched by building id
 * or cooldown flag, and tolog prints the header fields followed by one line per building.
 */
using UnityEngine;
using System.Text;
/**
* 主页主城建筑相关 
**/
public class PlayerCitys {
    public  PlayerCitys() { }
    private static PlayerCitys instance = null;
    public int u;
    public int r;
    public int h;
    public PlayerCitysM m;
    /// <summary>
    /// Lazy creation means callers never get null. Before setInstance, though, they get an object
    /// whose m is null, so the lookups below return null or false.
    /// </summary>
    public static PlayerCitys getInstance(){
        if(instance == null){
            instance = new PlayerCitys();
        }
        return instance;
    }
    /// <summary>
    /// Replaces the shared instance; passing null makes the next getInstance create a fresh, empty
    /// one.
    /// </summary>
    public static void setInstance(PlayerCitys instance){
        PlayerCitys.instance = instance;
    }
    public string tolog(){
        StringBuilder sb = new StringBuilder();
        sb.Append(tocmd());
        // The m != null test sits in the loop condition, so a missing m produces only the header
        // line.
        for (int i = 0; m != null && i < m.maincitydto.Count; i++) {
            Building building = m.maincitydto[i];
            sb.Append(building.tolog()+"\n");
        }
        return sb.ToString();
    }
    private string tocmd(){
        return "uid:"+u+" r:"+r+" head:"+h;
    }
    /**
     *    根据 城市建筑 建筑 物ID buidlingID 找到 建筑
     * **/
    public Building getBulidingByID(int id)
    {
       
        if (m == null || null == m.maincitydto) {
            return null;
        }
        int size = m.maincitydto.Count;
        // A linear scan returning the first building whose buildid matches, not its id field. If
        // several buildings share a buildid, the later ones are never returned.
        for (int i = 0; i < size; i++) {
            Building build = (Building)m.maincitydto [i];
            if (build.buildid == id) {
              
                return build;
            }
        }
        return null;

    }
    /// <summary>
    /// Returns true as soon as any non-null entry has buildcdusable equal to 1; any other value,
    /// such as 0 or 2, does not count. An empty list or missing data gives false.
    /// </summary>
    public bool isBuildCDUseAble(){
        if (m == null || null == m.constructordto)  {
            return false;
        }
        int size = m.constructordto.Count;
        for (int i = 0; i < size; i++)
        {
           Constructordto cdto = (Constructordto)m.constructordto[i];
            if(cdto!=null && cdto.buildcdusable == 1){
                return true;
            }
        }
        return false;
    
    }

}
