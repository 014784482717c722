/*
 * Wraps the player record with a reward, resource limits and counters.
 */
using UnityEngine;
//玩家的消息结构
public class PlayerDataM {
    public string reward;
    public PlayerData player;
    public int books;
    public int login;
    public int egg;
    public int friend;
	public Limitvalue limitvalue;
    public PlayerDataM()
    {

    }
	public string toLog(){
		// player must be set, because its toLog is called directly; a null limitvalue prints NULL
		// instead.
		return "reward:"+reward+player.toLog()+"   \n上限:"+(limitvalue!=null?limitvalue.tolog():" NULL")+" books:"+books+"   login:"+login+"   egg:"+egg+"    friend:"+friend;
	}
}
