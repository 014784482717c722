using UnityEngine;


public class ClickBtnHomeoffice : MonoBehaviour
{

    /// <summary>
    /// A static frame counter shared by every instance. 0 means idle, 1–9 means shrinking, 10 means
    /// destroy, and 60 means finished. The first button to see 1 takes the count (closing), so a
    /// panel opened while another one closes stays open.
    /// </summary>
    public static int m = 0;

    private bool closing;

    private Vector3 orginLocalScale;

    public GameObject objSubuiRoot;

    void Start()
    {
    }

    void Update()
    {
        if (m >= 1 && m < 10 && (closing || m == 1))
        {
            closing = true;
            // Runs nine frames, from m=1 to m=9, for a total shrink of 1.08 in x and 0.9 in y.
            objSubuiRoot.transform.localScale -= new Vector3(0.12f, 0.1f, 0f);
            m++;
        }
        else if (m == 10 && closing)
        {
            // The seg object is hidden here so it does not stay active after the panel is gone.
            if (null != MainCityControl.objectSEG && MainCityControl.objectSEG.activeSelf)
            {
                Debug.LogWarning("ERROR : seg 未能关闭   try again");
                MainCityControl.objectSEG.SetActive(false);
            }

            ClickZhenFaItem.clickZhenFaItemid = -1;
            Object.Destroy(objSubuiRoot);
            // 60 matches neither branch, so Update does nothing until OnClick sets m to 1 again.
            m = 60;
            objSubuiRoot = null;
        }
    }

    void OnClick()
    {
        Debug.Log("    ========================内政UI:" + gameObject.name);
        
        // The scale is saved here so ClickRelease can restore it. ClickRelease relies on OnClick
        // having run first.
        orginLocalScale = gameObject.transform.localScale;
        gameObject.transform.localScale = new Vector3(orginLocalScale.x * 1.2f, orginLocalScale.y * 1.2f, 1f);
        m = 1;
    }

    void ClickRelease()
    {
        gameObject.transform.localScale = orginLocalScale;
        this.doButtonClick();
    }

    private void doButtonClick()
    {
        if ( this.gameObject.name == "close")
        {
            Debug.Log(" ClickBtnHomeoffice doButtonClick ");
            MainCityControl.setSeg(2);
			
            // Destroys at once rather than at the end of the frame, so the panel is gone before
            // anything else this frame looks it up.
            DestroyImmediate(objSubuiRoot);
        }
    }
}
