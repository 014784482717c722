/*
 * Loads the help prefab from Resources, instantiates it, and attaches it under the camera whose
 * name equals ShopClicked.parentName, then fills it through CtrlHelp.setData. If no camera
 * matches, the instance stays unparented and keeps its default transform.
 */
using System;
using UnityEngine;

public class SelmelinUIManager
{
    public SelmelinUIManager()
    {
    }

    public static void showHelpUI(int gamestate)
    {
        GameObject prefab = Resources.Load("SELMELIN/Prefab/selmelinHelp") as GameObject;
        GameObject target = UnityEngine.Object.Instantiate(prefab) as GameObject;
        Camera[] cameras = Camera.allCameras;
        int uBound = cameras.GetUpperBound(0);
        for (int i = 0; i <= uBound; i++)
        {
            Camera camera = cameras[i];
            // The first matching camera wins, and break ends the search.
            if (camera.gameObject.name == ShopClicked.parentName)
            {
                target.transform.parent = camera.transform;
                target.SetActive(true);
                target.transform.localPosition = Vector3.zero;
                target.transform.localScale = Vector3.one;
                break;
            }
        }
        CtrlHelp component = target.GetComponent<CtrlHelp>();
        component.setData();
    }
}
