/*
 * Unity test behaviour that, on an NGUI button click, fetches a web page through WWW in a
 * coroutine and shows the page text in a label, and also shows login success or failure results on
 * that same label.
 */
using System.Collections;
using UnityEngine;


public class CSHttpTest : MonoBehaviour,WWWListener
{

    public UIButton btn;


    public delegate void doCallBack(int h, int r, System.Object obj);

    public UILabel uilabel;

    public static CSHttpTest instance;

    void Awake()
    {
        // With several instances in a scene, the static field points at whichever one ran Awake
        // last.
        instance = this;

    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void loginSucced(int flag)
    {
        Debug.Log("成功  接口调 用  flag="+flag);
        uilabel.text = "成功  接口调用 " + flag;
    }

    public void loginFailed(int flag,int code, string reason)
    {
        Debug.Log("flag="+flag + "       "  + code + "       失败  接口调 用      resson:" + reason);
        uilabel.text = "flag="+flag + "       " + code + "       失败  接口调 用      resson:" + reason;
    }

    IEnumerator request()
    {
        Debug.Log("WWW 测试");
        WWW  www = new WWW("www.baidu.com");
        yield return www;
        Debug.Log("请求完毕" + www.isDone);
        Debug.Log("错误:" + www.error);
        Debug.Log(www.text);
        // The label is looked up by the GameObject name "Label" each time, which overwrites
        // whatever uilabel held before.
        uilabel = GameObject.Find("Label").GetComponent<UILabel>();
        uilabel.text = www.text;
    }
    void OnClick()
    {
        Debug.Log("  NGUI button OnClick     " + btn.name);
        StartCoroutine(request());
    }

    public void heartCMD()
    {
       
    }

}
