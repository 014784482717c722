/*
 * Shows and hides the world-area detail menu and records which area was opened. setVisble stores
 * the index, activates panelMenuObj, scales it for the screen and fills its CtrlWorldCityDetail
 * from WorldMapInfo. The static buildingClickedId it sets is later read by the invest dialog to
 * pick its area.
 */
using UnityEngine;




public class CSWorldCityMenu : MonoBehaviour
{

    
    public GameObject panelMenuObj;
    public GameObject uiCommTipPanel;

    public static int buildingIndex = 0;
    /// <summary>
    /// Static, so one selection is shared by every instance and other classes. It is set only when
    /// the lookup finds an area, so an index with no area keeps the previous id.
    /// </summary>
    public static int buildingClickedId;

    public void setGone()
    {
        if (null != panelMenuObj)
        {
            panelMenuObj.SetActive(false);
            Debug.Log("  世界 子UI 关闭 ");
        }
    }


    public void setVisble(int index)
    {
        Debug.Log("  世界 子UI 打开  世界ID：" + index);
        buildingIndex = index;


        if (null != panelMenuObj)
        {
            panelMenuObj.SetActive(true);
            adapterLcd();
            CtrlWorldCityDetail ct = panelMenuObj.GetComponent<CtrlWorldCityDetail>();
            SingleWorldArea area = WorldMapInfo.getAreaByID(index);

            if (area != null)
            {
                buildingClickedId = area.areaid;
                Debug.Log("\t\t\t\t" + area.tolog());

                if(ct != null){
                    ct.setLabel();
                    ct.setLabelData(area);
                }
            }
            else {
                Debug.Log("  世界 子UI 打开  世界ID：   不能点击  因为未开放   " + index);
            }
        }
    }


    public void adapterLcd()
    {
        float scalex = 0;
        float scaley = 0;
      

        if (null != panelMenuObj)
        {
            // Scaling runs only while the x scale is at most 1, so once enlarged the panel keeps
            // its scale on later opens.
            if(panelMenuObj.transform.localScale.x <=1)
            {
                if ((GameSetting.LCDW > 800 || GameSetting.LCDH > 480))
                {
                    scalex = (GameSetting.LCDW) / (800.0f);
                    scaley = (GameSetting.LCDH) / (480.0f);
                    if (null != panelMenuObj && scalex > 0)
                    {
                        // The width ratio is snapped: 1440 wide gives 1.8 and is used as 1.2, and
                        // 1920 gives 2.4 and is used as 1.4. The values 1.6 (from 1280) and
                        // exactly 2.0 fall in neither range and are used as they are. scaley is
                        // only logged.
                        if (scalex < 2.0f && scalex > 1.6f)
                        {
                            scalex = 1.2f;
                        }
                        if (scalex > 2.0f)
                        {
                            scalex = 1.4f;
                        }
                        panelMenuObj.transform.localScale = new Vector3(scalex, scalex, 1);
                    }
                }
                else
                {

                }
                Debug.Log("screen scale:  " + scalex + "     " + scaley);
            }
        }
    }
}
