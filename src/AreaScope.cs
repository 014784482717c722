/// <summary>
/// Data holder for an area's id, name, picture and scope. reset clears the count to 0 and sets
/// scopeid to -1.
/// </summary>
public class AreaScope  {

    public int areaid;
    public string areaname;
    public int pic;
    public int scopecount;
    public int scopeid;

    public AreaScope(){
	}

    public void reset()
    {
        scopecount = 0;
        scopeid = -1;
    
    }

    public string tolog()
    {
        return "areaid:" +areaid +"  areaname:" +areaname +"  scopeid:" +scopeid +"  scopecount:" +scopecount;
    }
}
