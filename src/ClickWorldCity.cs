/*
 * Handles taps on world-map area buttons and on the close and btnUpdate buttons, showing a short
 * press effect before acting. OnClick darkens an area button's sprite, or enlarges a close or
 * btnUpdate button, and then schedules ClickRelease by name. ClickRelease undoes the effect. It
 * then opens the shared CSWorldCityMenu for the area parsed from the object's name or, for close,
 * hides it.
 */
using System;
using UnityEngine;

public class ClickWorldCity : MonoBehaviour
{
    public int buildIndex;

    /// <summary>
    /// Static, so the first instance to start finds the menu and every later button reuses it.
    /// </summary>
    public static CSWorldCityMenu menu;

    void Start()
    {
        
        Resources.UnloadUnusedAssets();

        if (null == menu)
        { 
            Debug.LogWarning("  menu is  NULL in script ClickBuilding");
            menu = GameObject.Find("Panel_Map_World").GetComponent<CSWorldCityMenu>();
        }
    }

    
    void OnClick()
    {


        Debug.Log(" 世界 点击了 " + this.gameObject.name);
        if (!this.gameObject.name.Equals("close") && !this.gameObject.name.Equals("btnUpdate"))
        {

            UISprite buildBg = this.gameObject.GetComponentInChildren<UISprite>();
            if (null == buildBg)
            {
                Debug.LogError("   can not find UISprite:background in script ClickBuilding");
                return;
            }
            buildBg.color = new Color(0.4f, 0.4f, 0.4f, 1);
            // Invoke by method name delays the action by 0.4 s, so the darkened sprite is seen
            // before the menu opens.
            this.Invoke("ClickRelease", 0.4f);

        }
        else
        {
            this.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1);
            this.Invoke("ClickRelease", 0.5f);
        }

        
    }



    private void ClickRelease()
    {
   
        if (!this.gameObject.name.Equals("close") && !this.gameObject.name.Equals("btnUpdate"))
        {
            // The object name must be one leading character followed by the area id, so a name
            // such as x12 gives 12; int.Parse throws on anything else.
            string id = this.gameObject.name.Substring(1);
            int ctyInd = int.Parse(id);

            SingleWorldArea area = WorldMapInfo.getAreaByID(ctyInd);

            if (area != null)
            {
                menu.setVisble(ctyInd);
            }else{

                Debug.Log("  city NULL  " + ctyInd);
            }
         
       

            UISprite buildBg = this.gameObject.GetComponentInChildren<UISprite>();
            if (null == buildBg)
            {
                Debug.LogError("   can not find UISprite:background in script ClickBuilding");
                return;
            }
            buildBg.color = new Color(1f, 1f, 1f, 1);
        }
        else
        {
            this.gameObject.transform.localScale = new Vector3(1, 1, 1);

            // btnUpdate only gets the scale pulse; no action follows for it here.
            if (this.gameObject.name == "close")
            {
                menu.setGone();
            }
        }
    }

}
