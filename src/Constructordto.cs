/*
 * Holds an entry with a cooldown flag and a string id and time, which the getters parse to int.
 */
using UnityEngine;

public class Constructordto
{
	//	返回主城的数据  并不全现为的数据
    public int buildcdusable;
    public string cid;
    public string ctime;
	public Constructordto ()
	{
	}
    public int getCtime(){
        // int.Parse throws if ctime is null or not numeric.
        return int.Parse(ctime);
    }
    public int getCid()
    {
        return int.Parse(cid);
    }
	public string tolog()
	{
		
		return 	"        Constructordto   buildcdusable :"+buildcdusable+" ,cid:"+cid+" ,ctime:"+ctime;
	}
}
