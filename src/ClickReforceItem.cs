/*
 * Opens the reinforce detail panel for a clicked slot. OnClick takes the ID from the parent's name
 * (good42 gives 42), stores it in the static clickedID and starts the shared counter m; after
 * twelve scale steps Update shows objCommonQiangHua and has CtrlReforceList fill it.
 */
using UnityEngine;

public class ClickReforceItem : MonoBehaviour {
	public static GameObject rootPanel;                  //仓库UI根
	private static Good good;


	//-------------------------------------------------------
	public static int clickedID = -1;
	public static int m =0;
	
	// Use this for initialization
	void Start () {
		if(null == rootPanel){
			rootPanel = GameObject.FindGameObjectWithTag("subPanelGood");
		}
		if(null == good){
			good = rootPanel.GetComponent<Good>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(m>=1 && m < 13){
			good.objCommonQiangHua.transform.localScale += new Vector3(1,0.5f,0);
			m++;
		}else if( 13 == m ){
			m=0;			
			
			good.objCommonQiangHua.SetActive(true);
			CtrlReforceList cs = good.QiangHua_List.GetComponent<CtrlReforceList>();
			cs.setReforceItem( good.objCommonQiangHua );
		}
	}
	
	void OnClick(){
		Debug.Log("--------ClickReforceItem------------" + gameObject.name+"    "+ gameObject.transform.parent.name);
		int id = -1;
		try {
			string o = gameObject.transform.parent.name.Substring("good".Length);
			id= int.Parse(o);
			clickedID = id;
			m=1;
			Debug.Log("   仓库点击ID：" + clickedID);	
		} catch (System.Exception) {
			// A parent name without a number after good throws in int.Parse; clearing m then
			// cancels the animation.
			Debug.LogWarning("   ERROR    in class ClickReforceItem");
			m=0;
		}
	}
}
