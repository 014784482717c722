/*
 * Carries one building sprite's id, name, text, offsets, position and collider size, and tolog
 * joins id, name and info with fixed spacing.
 */
using UnityEngine;

public class BuildingSpriteBean
{
    public int id;
    public string name;
    public string info;
    public int offsetx;
    public int offsety;
    
    public int x;
    public int y;
    // 碰撞体
    public int collx;
    public int colly;
    
    public BuildingSpriteBean()
    {
    }
    public string tolog()
    {
        return id + "    " + name + "          " + info;
    }
    
}
