/*
 * Holds the header fields u, r and h, with the update payload in m.
 */
using UnityEngine;


public class PlayerupdateInfoData
{
    public int u;
    public int r;
    public int h;
    public PlayerupdateInfoDataM m;
    public PlayerupdateInfoData()
    {

    }
}
