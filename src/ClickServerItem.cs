/*
 * When clicked, stores the parent object's name minus its leading "ssitem" prefix in a static
 * field that other code can read.
 */
using UnityEngine;
using System;






public class ClickServerItem : MonoBehaviour
{

    public static string clickedServerID = "1";

    void OnClick()
    {
        try
        {
            // A parent name shorter than the prefix throws, and the catch keeps the previously
            // stored ID.
            clickedServerID = this.gameObject.transform.parent.gameObject.name.Substring("ssitem".Length);
        }
        catch (Exception e1)
        {

        }
        Debug.Log("  " + this.gameObject.name + "        parent:" + this.gameObject.transform.parent.name + "    clickedServerID:" + clickedServerID);
    }
}
