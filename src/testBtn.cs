/*
 * While the static flag is 0, a click calls init immediately and again after half a second through
 * Invoke. loadZZBattleScene sends cmdUpdate12200 and then loads s_zhenzhan_detail_11
 * asynchronously.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using JsonFx.Json;

public class testBtn : MonoBehaviour {
    public UIInput input;
   
    private AsyncOperation asynOper = null;    
    void Start() { }
    void Update() { }
    void OnClick()
    {
        Debug.Log("****************************************");
        if (flag == 0)
        {
            Invoke("init", 0.5f);
             init();
        }
        else
        {
            
        }
    }
    private static int flag = 0;
    void init()
    { }

    IEnumerator loadZZBattleScene()
    {
        CMDMainCity.cmdUpdate12200();

       asynOper = Application.LoadLevelAsync("s_zhenzhan_detail_11");
       
       yield return asynOper;
    }

}
