/*
 * Keeps a draggable world map from being dragged past its edges. Start finds the Panel_Map_World
 * object and its UIPanel and caches both. Update then reruns updateDragMovement every frame while
 * the base class's mDragStarted is set. Each run recomputes the bounds from the current screen
 * size and the panel's clip size, then pulls both the panel transform's local position and the
 * clip centre back inside them. The public size and edge fields are overwritten on every run, so
 * values set in the Inspector do not last.
 */
using UnityEngine;

public class CSUIDragWorldMapControl : UIDraggablePanel
{
    public UIPanel panel;
    GameObject objPanel;

    public float lcdw; 
    public float lcdh; 
    public float mapw;   
    public float maph;

    public float edgeLeft;
    public float edgeRight;
    public float edgeTop;
    public float edgeBottom;

    void Start()
    {
        GameSetting.state = 32;
        Debug.Log("CSUIDragWorldMapControl-Start \t\tstate:" + GameSetting.state);
        Resources.UnloadUnusedAssets(); 

        // Switched off so that the limits come from updateDragMovement.
        restrictWithinPanel = false;
        objPanel = GameObject.Find("Panel_Map_World");
        panel = objPanel.GetComponent<UIPanel>(); 

      

        if (null == objPanel)
        {
            Debug.LogError("  objPanel NULL ");
        }
        if (null == panel) {
            Debug.LogError(" can not find UIPanel in objPanel");
        }

    }



    void Update()
    {
        // deal with dragging 
        if (mDragStarted){ 
            updateDragMovement(); 
        }
    }


    void updateDragMovement() {
         if (null != objPanel && null != panel) {

            Transform target = objPanel.transform;
            
            lcdw = Screen.width;
            lcdh = Screen.height;
            // The z and w of clipRange are read as the map's width and height; its x and y are the
            // clip centre, clamped below.
            mapw = panel.clipRange.z;
            maph = panel.clipRange.w;

            // Each edge is half the amount by which the map exceeds the screen. A 1600x960 map on
            // an 800x480 screen gives edgeLeft 400, edgeRight -400, edgeTop -240 and edgeBottom
            // 240, so x stays in [-400, 400] and y stays in [-240, 240].
            edgeLeft =(mapw - lcdw)*(0.5f); 
            edgeRight =- edgeLeft;

            
            
            edgeTop = - (maph - lcdh)*(0.5f) ;
            edgeBottom =-edgeTop; 

            // edgeLeft is the upper limit for x and edgeRight the lower. When the map is narrower
            // than the screen the signs flip: a 600-wide map on an 800-wide screen gives edgeLeft
            // -100 and edgeRight 100, so x ends at 100 after both checks.
            if( target.localPosition.x > edgeLeft ){
                target.localPosition = new Vector3(edgeLeft, target.localPosition.y , target.localPosition.z);
            }
            if( target.localPosition.x<edgeRight){
                target.localPosition = new Vector3(edgeRight, target.localPosition.y, target.localPosition.z);
            }
            // The clip centre is clamped to the same range as the transform position.
            if(panel.clipRange.x < edgeRight){
                panel.clipRange = new Vector4(edgeRight , panel.clipRange.y, panel.clipRange.z, panel.clipRange.w) ;
            }
            if(panel.clipRange.x>edgeLeft){
                panel.clipRange = new Vector4(edgeLeft , panel.clipRange.y ,panel.clipRange.z ,panel.clipRange.w) ;
            }


            if (target.localPosition.y > edgeBottom){
                target.localPosition = new Vector3(target.localPosition.x, edgeBottom , target.localPosition.z); 
            }
            if (target.localPosition.y < edgeTop){
                target.localPosition = new Vector3(target.localPosition.x, edgeTop , target.localPosition.z); 
            }
            if(panel.clipRange.y > edgeBottom ){
                panel.clipRange = new Vector4(panel.clipRange.x,edgeBottom,panel.clipRange.z, panel.clipRange.w)    ;
            }
            if(panel.clipRange.y < edgeTop ){
                panel.clipRange = new Vector4(panel.clipRange.x, edgeTop , panel.clipRange.z , panel.clipRange.w); 
            }




        }
    }





}
