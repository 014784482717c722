/*
 * Marks the clicked tab among the sprites under the weipailine object: button btn3 gives ID 3,
 * sprite spr3 gets the lower alpha and every other sprite gets alpha 1, keeping its RGB.
 */
using UnityEngine;

public class ClickWeiPai : MonoBehaviour {
	private static GameObject objWeiPaiLine;
	
	// Use this for initialization
	void Start () {
		if( null == objWeiPaiLine ){
			objWeiPaiLine = GameObject.FindGameObjectWithTag("weipailine");
		}
	}

	void OnClick(){
		Debug.Log("                    "+ gameObject.name);
		int clickID = int.Parse( gameObject.name.Substring("btn".Length ) );

		updateMerchantSprite(clickID);
	}
	
	private void updateMerchantSprite( int clickID ){
		if( null == objWeiPaiLine){
			return;
		}
		UISprite[] tmps = objWeiPaiLine.GetComponentsInChildren<UISprite>();
		foreach (UISprite tmp in tmps) {
			// Every sprite under the line must be named spr plus an integer, or int.Parse throws.
			int itemID = int.Parse( tmp.name.Substring("spr".Length ) );
			if( itemID == clickID ){
				tmp.color = new Color(tmp.color.r, tmp.color.g, tmp.color.b, 0.7058824f);
			}else{
				tmp.color = new Color(tmp.color.r, tmp.color.g, tmp.color.b, 1f);
			}
		}
	}

}
