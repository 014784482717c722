/*
 * Fills the vassal panel's labels from the ShuChengInfo static instance; the Shut class closes
 * that panel with a short shrink. setData finds labels under labelGroupObj by object name.
 * LabelNone tells the player when the vassal list is empty, and LabelNumber shows the prestige
 * needed for the next vassal slot. After a click, Shut counts frames, then destroys the panel,
 * restores the saved GameSetting state and hides the seg object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ShuChengCtrl : MonoBehaviour {

	public GameObject labelGroupObj;
	// Use this for initialization
	void Start () {
	    
	}

	public void setData()
    {
        if (null != labelGroupObj)
        {
            UILabel[] ls = labelGroupObj.GetComponentsInChildren<UILabel>();
            ShuChengInfo s = ShuChengInfo.getInstance();
            if (null == s || null == s.m)
            {
                return;
            }
            // maxvassalnum picks the hint for the next slot. A value of 1 shows the 4000 prestige
            // step to a second vassal, and 4 shows the 500000 step to a fifth. Any other value
            // leaves the label empty.
            int maxNum = s.m.maxvassalnum;
            List<Vassal> list = s.m.vassal;
            foreach (UILabel l in ls)
            {
                if (l.gameObject.name == "LabelNone")
                {
                    if (list.Count <= 0)
                    {
                        l.text = "您暂时没有属臣";
                    }
                    else
                    {
                        l.text = string.Empty;
                    }
                }
                else if (l.gameObject.name == "LabelNumber")
                {
                    string tmp = string.Empty;
                    if (maxNum == 1)
                    {
                        tmp = "威望到达4000可拥有2个属臣";
                    }
                    else if (maxNum == 2)
                    {
                        tmp = "威望到达38000可拥有3个属臣";
                    }
                    else if (maxNum == 3)
                    {
                        tmp = "威望到达470000可拥有4个属臣";
                    }
                    else if (maxNum == 4)
                    {
                        tmp = "威望到达500000可拥有5个属臣";
                    }
                    l.text = tmp;
                }
            }
        }
    }
}

/*
 * 
 * 
 * 
 * 关闭属臣
 * */
public class Shut : MonoBehaviour {
    public GameObject _target;
    /// <summary>
    /// Frame counter: 0 is idle, 1 to 9 is shrinking, 10 is closing, and 60 is done, so Update does
    /// nothing more.
    /// </summary>
    int m = 0;
    void Update()
    {
        if(m >= 1 && m < 10)
        {
            // Nine frames each subtract (1, 0.55, 0.1), which takes (9, 4.95, 0.9) off the scale
            // in total.
            _target.transform.localScale -= new Vector3(1f, 0.55f,0.1f);
            m++;
        }
        else if(m == 10)
        {
           
            GameObject.Destroy(_target);
            GameSetting.state = GameSetting.oldstate;
            GameSetting.oldstate = -10240;
            if (null != MainCityControl.objectSEG)
            {
                MainCityControl.objectSEG.SetActive(false);
            }
            else
            {
               
                GameObject seggo = GameObject.FindGameObjectWithTag("seg");
                seggo.SetActive(false);
                
              
            }
            m = 60;
        }
        
    }

     void OnClick()
    {
        m = 1;
    }
}
