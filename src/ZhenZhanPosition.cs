using System.Collections.Generic;

/// <summary>
/// Icon positions of the armies of one power, read from the text asset battle/&lt;powerid&gt;.
/// </summary>
public class ZhenZhanPosition
{
    public List<SPPosition> position;

    /// <summary>
    /// Null when no position has that army id.
    /// </summary>
    public SPPosition getByID(int armyId)
    {
        foreach (SPPosition sp in position)
        {
            if (null != sp && sp.id == armyId)
            {
                return sp;
            }
        }
        return null;
    }
}
