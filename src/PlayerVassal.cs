/*
 * Data holder for a vassal player. tolog writes the name, update and playerid, but not coppers.
 */
using UnityEngine;

public class PlayerVassal  {

    public string playername;
    public string update;

    public int coppers;
    public int playerid;

    public PlayerVassal()
    {
    }

    public string tolog()
    {
        return "PlayerVassal:" + this.playername + "  update:" + this.update +"  playerid:" + this.playerid ; 
    }
}
