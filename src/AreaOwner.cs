/// <summary>
/// Data holder for an area owner's name and player id.
/// </summary>
public class AreaOwner  {

    public string playername;
    public int playerid;
    public AreaOwner(){
	}

    public string tolog()
    {
        return "所有者：" + this.playername + " " + this.playerid;
    }
}
