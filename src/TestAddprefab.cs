/*
 * Test component whose click runs a parser for an item reference in braces inside a message
 * string. The text between the first { and the first } is split on | into a name, an id and a
 * count. spilt is the shared splitting step. testHomeoffice places an instance of a prefab under a
 * parent object.
 */
using UnityEngine;
using System;
public class TestAddprefab : MonoBehaviour
{
    public GameObject prefabHomeoffice;
    public GameObject parent;


    public const char SEP = '=';
    public const string SEP_NEW = "=";
	
	
	
    private const char SEP_SEP = '|';

    void Start()
    {    
    }

    void Update()
    {    
    }

    /// <summary>
    /// Splits on '|' (SEP_SEP), not on SEP; a null input returns null instead of throwing.
    /// </summary>
    public static String[] spilt(String dat)
    {
        String temp = dat;
        String[] temps = temp == null ? null : temp.Split(SEP_SEP);
        return temps;
    }
    void tttt()
    {
	    string a = "测试员100委派获得了{闪耀穷奇战靴碎片|6|472}（碎片1/20）";

        Debug.Log(a);
        int lFlag= a.IndexOf("{");
		int rFlag= a.IndexOf("}");
        
        Debug.Log("leftFlag:"+lFlag+"       rightFlag:"+rFlag);
		
	
		// lFlag > 0 also rejects a { at index 0, and rFlag < a.Length holds whenever a } was
		// found. A missing brace gives -1 and falls to the error branch.
		if(lFlag> 0 && rFlag > 0 && lFlag< rFlag && rFlag<a.Length)
        {
           // For "{A|6|472}" the inner text is "A|6|472", which spilt turns into A, 6 and 472,
           // giving url = A, id = 6 and num = 472.
           string newStr= a.Substring(lFlag+1, rFlag-lFlag-1);
           String preStr= a.Substring(0, lFlag);
           String postStr= a.Substring(rFlag+1);
           Debug.Log(newStr+"   ,  "+preStr+"  ,   "+postStr);
            String url = string.Empty;
            int id = 0;
            int num = 0;
            String[] tempss = spilt(newStr);
            if (tempss != null && tempss.Length >= 3)
            {
                foreach(string s in tempss){
                    Debug.Log("\t\t"+s+"\n");
                }
                url = tempss[0];
                // int.Parse throws FormatException if the second or third field is not a number.
                id = int.Parse(tempss[1]);
                num = int.Parse(tempss[2]);
            }
         
        }
        else{
           Debug.Log("  error  ");
        }
    }

	void OnClick()
	{
        Debug.Log("                       "+this.gameObject.name);
        tttt();
	}

    void testHomeoffice()
    {
        String[] dat = new String[]{"中国人民", "外国要在", "枯扔"};
        GameObject goHomeoffice = (GameObject)Instantiate(prefabHomeoffice);
        goHomeoffice.transform.parent = parent.transform;
        goHomeoffice.transform.localPosition = new Vector3(-1, 0.5f, 0);
        goHomeoffice.transform.localScale = new Vector3(1, 1, 1);
    }
}
