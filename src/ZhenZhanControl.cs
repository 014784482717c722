/*
 * Sets up the campaign world map on start. It collects every object tagged zzcity, orders them by
 * the number after "zz" in their names, shows and labels as many cities as PowerMapList has
 * entries, and adapts the layout to the screen's aspect ratio. setTips lets other scripts show an
 * error in the common tip panel. gc and gcother strip sprite, label and button references and
 * destroy the progress bar; OnDestroy runs both, and ClickZZMapBtn runs them before destroying the
 * map.
 */
using System.Collections.Generic;
using UnityEngine;


public class ZhenZhanControl : MonoBehaviour {

    public GameObject panelCommonTip;
    public GameObject panelProgressbar;

    private GameObject[] cityObjs;
	// Use this for initialization
	void Start () {

        cityObjs = GameObject.FindGameObjectsWithTag("zzcity");
	    GameSetting.state = 3;
        GameSound.setAudioPlay(GameSetting.state);
        Debug.Log("zzcity tag 数量：" + cityObjs.Length);
        sortObjects();
        updateCitys();
        adapterLcd();
	}

    private void adapterLcd()
    {
        float scalex = (Screen.width / 800f);
       float fz = ((float)Screen.width) / ((float)Screen.height);
       // The width-to-height ratio is rounded to two decimals through a string round trip so it
       // can be compared exactly. 1280x800 gives 1.6, 960x640 gives 1.5 and 1024x768 gives 1.33,
       // while 800x480 gives 1.67 and 1280x720 gives 1.78, so both of those fall to the last
       // branch.
       fz = float.Parse(fz.ToString("0.00"));
       
       if (fz == 1.6f)
       {
       }
       else if (fz == 1.5f)
       {
           GameObject groupObj = GameObject.Find("group");
           // At 1.5 the group shrinks to 0.9 and the main-city button moves to a fixed position;
           // only this branch and the last one change the layout.
           groupObj.transform.localScale = new Vector3(0.9f, 0.9f, 1);
           groupObj = null;

           GameObject titleBtnObj = GameObject.Find("btnGotoMain");
           titleBtnObj.transform.localPosition = new Vector3(-33.03302f, -34.79849f, 0);
           titleBtnObj = null;

       }
       else if (fz == 1.33f)
       {
           //不处理
       }
       else
       {
           GameObject groupObj = GameObject.Find("group");
           groupObj.transform.localScale = new Vector3(1.0f, 1.0f, 1);
           groupObj = null;
       }
       
    }

    private void btnClick()
    {
        gc();
        gcother();
    }

    private void sortObjects()
    {
        for(int i= 0; i< cityObjs.Length; i++){
           for(int j= i; j< cityObjs.Length; j++){
                // Each position i is compared with every later position and swapped whenever it
                // holds a larger number, so names zz3, zz1, zz2 end up as zz1, zz2, zz3. A name
                // without a number after zz makes int.Parse throw.
                int a =  int.Parse(cityObjs[i].name.Substring("zz".Length));
                int b =  int.Parse(cityObjs[j].name.Substring("zz".Length));

                if(a > b){
                    GameObject t = cityObjs[i];
                    cityObjs[i] = cityObjs[j];
                    cityObjs[j] = t;
                }
            }

        }
    }

    private void updateCitys(){
        PowerMapList powerlist =  PowerMapList.getInstance();
        if(powerlist  != null &&  powerlist.m != null){
             List<PowerItem> items = powerlist.m.powerList;
             if(items != null){
                // Only the number of entries counts, not which power ids they hold.
                int size = items.Count;
                updateLogic(size);
            }
        }
    }

    public static void createGuideData()
    {
        PowerMapList powerlist = PowerMapList.getInstance();
        // Existing data is left alone. Only when there is none is a list with one entry, powerId
        // 1, installed, so updateLogic shows just the first city.
        if (powerlist == null || powerlist.m == null)
        {
            powerlist = new PowerMapList();
            powerlist.m = new PowerMapDataM();
            powerlist.m.powerList = new List<PowerItem>();

            PowerItem item = new PowerItem();
            item.powerId = 1;
            powerlist.m.powerList.Add(item);
            PowerMapList.setInstance(powerlist);
        }
    }

    /**
     *  size 可了解 已解锁 size个
     * */
    private void updateLogic(int  size)
    {
        // size becomes the last visible index. With 3 entries, cities 0 to 2 get z 0 and their
        // names while the rest are pushed to z 1000; with no entries, every city is pushed back.
        size--;   
        if(cityObjs != null)
        {
            for(int i=0;i<cityObjs.Length;i++){
                if(i>size){
                    cityObjs[i].transform.localPosition = new Vector3(cityObjs[i].transform.localPosition.x,cityObjs[i].transform.localPosition.y , 1000);
                }else{
                    cityObjs[i].transform.localPosition = new Vector3(cityObjs[i].transform.localPosition.x,cityObjs[i].transform.localPosition.y , 0);
                    string cityId = cityObjs[i].name.Substring("zz".Length);
                    int powerid = int.Parse(cityId);

                    UILabel[] labels = cityObjs[i].GetComponentsInChildren<UILabel>();
                    foreach (UILabel lb in labels)
                    {
                        // Every label under the city gets the same name text.
                        lb.text = getPoweridName(powerid);
                    }
                    labels = null;
                }
            }
        }
    }



    public string getPoweridName(int pid)
    {
        string city = string.Empty;
        switch (pid)
        {
            case 1 :
                    city ="1.利斯沼泽";
                    break;
            case 2 :
                    city = "2.斯多森林";
                     break;
            case 3:
                    city = "3.根纳山谷";
                     break;
            case 4:
                    city = "4.奇尔高地";
                     break;
            case 5:
                    city ="5.哈隆海域";
                     break;
            case 6:
                    city = "6.富伦山脉";
                     break;
            case 7:
                    city = "7.丁坎海域";
                     break;
            case 8:
                    city = "8.河金沙漠";
                     break;
            case 9:
                    city = "9.都托港";
                     break;
            case 10:
                    city = "10.尔亚森林";
                    break;

        }
        // Ids other than 1 to 10 return the empty string.
        return city;
    }

    public void setTips(string tips)
    {
        if (null != panelCommonTip)
        {
            UICommonTip commtip = panelCommonTip.GetComponent<UICommonTip>();
            commtip.setTipUIVisble(string.Empty, tips, null);
        }

    }

    void OnDestroy()
    {
        // Here gc runs before gcother, so its per-city pass still sees cityObjs.
        gc();
        gcother();
        Resources.UnloadUnusedAssets();
    }
    public void gc()
    {
        Debug.LogWarning("ZhenZhanControl--OnDestroy");
        if (null == this.gameObject)
        {
            return;
        }

        if (cityObjs != null)
        {
            for (int i = 0; i < cityObjs.Length; i++)
            {
                UISprite[] sprites = cityObjs[i].GetComponentsInChildren<UISprite>();
                for(int j = 0; j<sprites.Length; j++)
                {
                    sprites[j].atlas = null;
                    sprites[j] = null;
                }
                sprites = null;
            }
        }
        cityObjs = null;

        // Button targets are cleared so the buttons hold no reference to the objects they message.
        UIButtonMessage[] btns = this.gameObject.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage btn in btns)
        {
            if (null != btn)
            {
                btn.target = null;
            }
        }
        btns = null;

        UISprite[] sps = this.gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite sp in sps)
        {
            if (null != sp)
            {
                sp.atlas = null;
                sp.spriteName = null;
            }
        }
        sps = null;

        UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel lb in labels)
        {
            if (null != lb)
            {
                lb.text = null;
                lb.font = null;
                
            }
        }
        labels = null;
    }
    public void gcother()
    {
        if (cityObjs != null)
        {
            for (int i = 0; i < cityObjs.Length; i++)
            {
               
                cityObjs[i] = null;
            }
        }
        cityObjs = null;

        if (null != panelCommonTip)
        {
            UICommonTip tip = panelCommonTip.GetComponent<UICommonTip>();
            if (null != tip)
            {
                tip.gc();
            }
        }
        panelCommonTip = null;
        if (null != panelProgressbar)
        {
            RotateProgress rotate = panelProgressbar.GetComponent<RotateProgress>();
            if (null != rotate)
            {
                rotate.gc();
            }
            // The progress bar object is destroyed outright after its RotateProgress cleanup. The
            // field is then nulled, so later lookups such as ClickZZMapBtn.closeProgressBar find
            // nothing to hide.
            GameObject.DestroyImmediate(panelProgressbar);
        }
        panelProgressbar = null;
    }
	
}
