/*
 * Scales an NGUI list view to the current screen against an 800×480 reference. It then fills the
 * view with five prefab instances and has the UIGrid on the same object lay them out. Start is
 * empty, so nothing happens until initListView is called.
 */
using UnityEngine;

public class TestListView : MonoBehaviour
{
    public GameObject objBackGround;
    public GameObject prefabItem;
    void Start()
    {
    }

    public void initListView()
    {
        // - background width height
        float sWidth = Screen.width;
        float sHeight = Screen.height;
        // Ratios to the 800×480 reference: a 1600×960 screen gives 2 and 2.
        float serPercentX = sWidth / 800;
        float serPercentY = sHeight / 480;
        Debug.Log(sWidth + " * " + sHeight + "                  " + serPercentX + " * " + serPercentY);

        // -  uipanel 
        UIPanel panel = base.gameObject.GetComponent<UIPanel>();
        Debug.Log("uipanel.clipping:" + panel.clipRange.ToString());
        // Scales the clip size by those ratios but resets the clip center to 0,0, dropping any
        // offset set in the editor. With ratios of 2, a clip of 400 by 300 becomes 800 by 600.
        panel.clipRange = new Vector4(0, 0, panel.clipRange.z * serPercentX, panel.clipRange.w * serPercentY);
        Debug.Log("uipanel.clipping:" + panel.clipRange.ToString());
        // - add uigrid
        addListViewItem(serPercentX, serPercentY);
    }

    private void addListViewItem(float sx, float sy)
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject goItem = Instantiate(prefabItem) as GameObject;
            goItem.transform.parent = base.gameObject.transform;
            goItem.transform.localPosition = new Vector3(0, 0, 0);
            // Each item takes the screen ratios as its scale, with a z scale of 0.
            goItem.transform.localScale = new Vector3(sx, sy, 0);
        }

        UIDraggablePanel scrollView = base.GetComponent<UIDraggablePanel>();
        UIGrid grid = base.GetComponent<UIGrid>();
        // Tells UIGrid to reposition its children on its next update, so the new items are placed
        // in grid order instead of staying at the origin.
        grid.repositionNow = true;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
