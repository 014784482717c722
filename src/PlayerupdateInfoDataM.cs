/*
 * Pairs a message string with the player update info it carries.
 */
using UnityEngine;


public class PlayerupdateInfoDataM
{
    public string message;
    public PlayerupdateInfo playerupdateinfo;
    public PlayerupdateInfoDataM()
    {

    }
}
