/*
 * Opens the warehouse detail panel for a clicked slot. OnClick reads the ID from the parent's
 * name, which CtrlCangkuList.setAdapter sets to good plus the storage id, and starts the shared
 * counter m; after twelve scale steps Update asks CtrlCangkuList to fill objCommonCangKu.
 */
using UnityEngine;

public class ClickStoreItem : MonoBehaviour {
	public static GameObject rootPanel;                  //仓库UI根
	private static Good good;
	private static int m =0;



	//-------------------------------------------------------
	public static int clickedID = -1;
	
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
			good.objCommonCangKu.transform.localScale += new Vector3(1,0.5f,0);
			m++;
		}else if( 13 == m ){
			m=0;
			
			CtrlCangkuList cs = good.CangKu_List.GetComponent<CtrlCangkuList>();
			// setStorageItem looks the item up by the static clickedID set in OnClick.
			cs.setStorageItem( good.objCommonCangKu );
		}
	}
	
	void OnClick(){
        Debug.Log("---------ClickStoreItem---------------" + gameObject.name+"    "+ gameObject.transform.parent.name);
		int id = -1;
		try {
			string o = gameObject.transform.parent.name.Substring("good".Length);
			id= int.Parse(o);
			clickedID = id;
			m=1;
			Debug.Log("   仓库点击ID：" + clickedID);	
		} catch (System.Exception) {
			Debug.LogWarning("   ERROR    in class ClickGoodInShopItem");
			m=0;
		}
	}
}
