using UnityEngine;

public class testArea : MonoBehaviour {

    public GameObject pannelMap;
    public UIInput input;
    // Use this for initialization
    void Start () {
    
    }

    // Update is called once per frame
    void Update () {
    
    }

    void OnClick()
    {
        PlayerGameData m = new PlayerGameData ();
        PlayerData mm = new PlayerData ();
        mm.playerid = 3;
        m.m = new PlayerDataM ();
        m.m.player = mm;
        PlayerGameData.setInstance (m);
        AreaControl cc = pannelMap.GetComponent<AreaControl> ();
        try
        {
            string str = input.text;
            // Empty or non-numeric text throws here. The error goes to the log and to the map's
            // common tip panel, and no areas are built.
            int count = int.Parse(str);
            cc.createTestData(count);
            cc.initAreaItems ();
        }
        catch (System.Exception e)
        {
            Debug.Log ("ERROR " + e.Message + "\n" + e.StackTrace);
            UICommonTip cp = cc.panelCommonTip.GetComponent<UICommonTip>();
            cp.setTipUIVisble(string.Empty,"error : " + e.Message,null);
        }
    }
}
