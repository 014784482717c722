/*
 * Opens the purchase screen on click: it loads the prefab once, places an instance under the
 * camera named parentName, then fills that instance's item table, gid and grid.
 */
using UnityEngine;

public class ShopClicked : MonoBehaviour {
	public  readonly static string parentName="CameraNGUI_Map";
	private GameObject objRes;
	private bool isLocked;
	/**
	 * 点击后触发
	 */ 
	private void OnClick()
	{
		// Guards against re-entry while the screen is being built; cleared again before returning.
		if (!isLocked) {
			isLocked = true;
			if(null==objRes){
				 objRes = Resources.Load ("SELMELIN/Prefab/payUI") as GameObject;	
			}
			
			GameObject ui = Instantiate (objRes) as GameObject;
			ui.SetActive (true);
			
			Camera[] cameras = Camera.allCameras;
			foreach (Camera c in cameras) {
				if (c.gameObject.name == parentName) {
					ui.transform.parent = c.transform;
					ui.SetActive (true);
					ui.transform.localPosition = Vector3.zero;
					ui.transform.localScale = Vector3.one;
					break;
				}
			}
			cameras = null;
			GZPayControl payView = ui.GetComponent<GZPayControl> ();
			payView.initData();
			if (User.getUser () != null) {
				payView.setGid (User.getUser ().gid);
			}
			
			payView.setPayListAdapter ();
			payView = null;
			isLocked = false;
		}
	}

	private void Ondestroy(){
		Debug.Log ("  道具按钮释放 ");
		objRes = null;
		isLocked = false;
	}
}
