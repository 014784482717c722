/*
 * Payload for AreaOperation: the operation, owner, vassal list, protection countdown value and
 * hostility text. tolog needs owner, operation and vassal to be non-null, and it joins hostility
 * directly to the owner text.
 */
using System.Collections.Generic;
using System.Text;

public class AreaOperationM  {

    public Operation operation;

    public int protectcd;

    public AreaOwner owner;

    public List<PlayerVassal> vassal;

    /// <summary>
    /// 敌对军团
    /// </summary>
    public string hostility;

    public AreaOperationM(){
	}

    public string tolog()
    {
        StringBuilder sb = new StringBuilder ();
        string str = "protectcd:" + protectcd +"   hostility:" + this.hostility + this.owner.tolog () + "\n" + this.operation.tolog() +"\n";
        sb.Append(str);
        foreach (PlayerVassal ps in vassal)
        {
            sb.Append(ps.tolog() + "\n");
        }
        return sb.ToString();
    }

    public string getVassalInfo()
    {
        // Returns an empty string for a null or empty list. Otherwise each name is followed by two
        // spaces, so A and B give "A  B  ".
        if(vassal == null || vassal.Count <= 0)
        {
            return string.Empty;
        }
        StringBuilder sb = new  StringBuilder ();
        foreach(PlayerVassal vs in vassal)
        {
            sb.Append(vs.playername +"  ");
        }
        return sb.ToString();
    }
}
