/*
 * Plays an intro animation frame by frame. Every 41 frames the starry-sky sprite steps through
 * five names, while two objects drift a little each frame. The whole animation object is
 * deactivated once the scene object passes x = -1.35, or at once by the skip click handler.
 */
using UnityEngine;

public class CtrlGameLoginAnim : MonoBehaviour
{

		public GameObject DongHua;
		public GameObject XingKong;
		public GameObject ChangJing;
		public GameObject WenZi;
		private string YeKong;
		// Use this for initialization
		void Start ()
		{
				YeKong = "sgjch0101";
		}
		
		private int i;
		private int j = 1;
		// Update is called once per frame
		void Update ()
		{
				if (i < 40) {
						i++;
				} else {
						// The first swap reuses suffix 1 set in Start, then 2 to 5, then wraps
						// back to 1.
						YeKong = "sgjch010" + j;
						j++;
						if (j == 6) {
								j = 1;
						}
						i = 0;
				}
				XingKong.GetComponentInChildren<UISprite> ().spriteName = YeKong;
				ChangJing.transform.position = ChangJing.transform.position + new Vector3 (-0.002f, 0.0000613f, 0);
				WenZi.transform.position = WenZi.transform.position + new Vector3 (0, 0.002f, 0);
				if (ChangJing.transform.position.x <= -1.35) {
						DongHua.SetActive(false);
				}
		}
		
		private void TiaoGuoOnClick(){
			DongHua.SetActive(false);
		}
    		
}
