/*
 * A three-tab panel in which each tab handler swaps the sprite names of three buttons it finds by
 * name, instantiates that tab's prefab under parent, and destroys the other tabs' instances. The
 * flags b_1 to b_3 are true for every tab that is not showing. A handler runs only while its flag
 * is true, so clicking the tab already shown does not add a second copy. The static m lets ins
 * queue a tab from outside, and the next Update opens it.
 */
using UnityEngine;

public class Homeoffice : MonoBehaviour
{
    public GameObject parent;
    public GameObject UI_1;
    public GameObject UI_2;
    public GameObject UI_3;

    public UIButton Button_1;
    public UIButton Button_2;
    public UIButton Button_3;

    /// <summary>
    /// Each flag becomes false when its tab opens and true again when another tab opens.
    /// </summary>
    private bool b_1 = true;
    private bool b_2 = true;
    private bool b_3 = true;

    private GameObject obj_1;
    private GameObject obj_2;
    private GameObject obj_3;

    /// <summary>
    /// Static, so a value set through ins on any instance is read by every instance's Update.
    /// </summary>
    private static int m = 0;
    
    void Start()
    {
        GameObject.Find("Button_wdxx").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
        // The first tab opens on start without going through OneOnClicked, so b_1 is cleared here.
        obj_1 = NGUITools.AddChild(parent, UI_1);
        b_1 = false;
    }

    /// <summary>
    /// Values 1 to 3 are acted on by Update; any other value leaves m unchanged and opens nothing.
    /// </summary>
    public void ins(int i)
    {
        m = i;
    }

    void Update()
    {
        // Cases 1 and 3 only highlight and add the prefab; they do not reset the other buttons,
        // flags or instances the way OneOnClicked and ThreeOnClicked do.
        if (m == 1)
        {
            GameObject.Find("Button_wdxx").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
            obj_1 = NGUITools.AddChild(parent, UI_1);
            m = 0;
        }
        else if (m == 2)
        {
            // Case 2 goes through TwoOnClicked, so it does nothing while b_2 is false.
            TwoOnClicked();
            // m is reset after each case, so a queued tab opens only once.
            m = 0;
        }
        else if (m == 3)
        {
            GameObject.Find("Button_sg").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
            obj_3 = NGUITools.AddChild(parent, UI_3);
            m = 0;
        }
    }

    void OneOnClicked()
    {
        if (b_1)
        {
            // This step turns off the parent's UIStretch when the first tab is clicked; neither of
            // the other two tab handlers does this.
            parent.GetComponent<UIStretch>().enabled = false;
            GameObject.Find("Button_wdxx").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
            GameObject.Find("Button_zs").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            GameObject.Find("Button_sg").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            obj_1 = NGUITools.AddChild(parent, UI_1);

            // b_1 is true here, so this sets it to false and blocks repeat clicks until another
            // tab opens.
            b_1 = !b_1;
            b_2 = true;
            b_3 = true;
            // The null checks cover tabs that were never opened, whose fields are still
            // unassigned.
            if (obj_2 != null)
                Destroy(obj_2);
            if (obj_3 != null)
                Destroy(obj_3);
        }
    }

    void TwoOnClicked()
    {
        if (b_2)
        {
            GameObject.Find("Button_zs").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
            GameObject.Find("Button_wdxx").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            GameObject.Find("Button_sg").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            obj_2 = NGUITools.AddChild(parent, UI_2);

            b_2 = !b_2;
            b_1 = true;
            b_3 = true;
            if (obj_1 != null)
                Destroy(obj_1);
            if (obj_3 != null)
                Destroy(obj_3);
        }
    }

    void ThreeOnClicked()
    {
        if (b_3)
        {
            GameObject.Find("Button_sg").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";
            GameObject.Find("Button_zs").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            GameObject.Find("Button_wdxx").GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
            obj_3 = NGUITools.AddChild(parent, UI_3);

            b_3 = !b_3;
            b_2 = true;
            b_1 = true;
            if (obj_1 != null)
                Destroy(obj_1);
            if (obj_2 != null)
                Destroy(obj_2);
        }
    }
}
