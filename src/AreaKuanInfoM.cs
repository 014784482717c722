/*
 * Payload for AreaKuanInfo: one area scope plus its city list. tolog needs both set and writes one
 * line per city after the area and count lines.
 */
using System.Collections.Generic;
using System.Text;

public class AreaKuanInfoM  {

    public AreaScope area;
    public List<City> city;

    public AreaKuanInfoM(){
	}

    public string tolog()
    {
        StringBuilder sb = new StringBuilder ();
        sb.Append(area.tolog() + "\n");
        sb.Append("数量city count:" + city.Count + "\n");
        foreach (City c in city)
        {
                sb.Append(c.tolog() + "\n");	
        }
        return sb.ToString();
    }
}
