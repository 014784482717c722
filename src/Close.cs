using UnityEngine;

/// <summary>
/// Shrinks the parent over 12 frames, undoing the popup's grow step, and then hides it.
/// </summary>
public class Close : MonoBehaviour {

	// Use this for initialization
	public GameObject parent;
	public int m =0;

	void Start () {
		m=0;
	}
	
	// Update is called once per frame
	void Update () {
		if(m>=1 && m < 13){
			parent.transform.localScale -= new Vector3(1,0.5f,0);
			m++;
		}else if( 13 == m ){
			parent.SetActive(false);
			m=0;
			// Resetting the clicked IDs stops ClickGoodInShopItem from refilling a popup that has
			// been closed.
			ClickGoodInShopItem.clickedID = -1;
			ClickReforceItem.clickedID = -1;
		}
	}

	void OnClick(){
		m=1;
	}
}
