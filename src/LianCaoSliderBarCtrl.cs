/*
 * Forwards a slider's value to the panel's LianCaoCtrl.updateSliderBar. The bar index is taken
 * from the digits after "Slider" in this object's name, so "Slider2" gives index 2.
 */
using UnityEngine;

public class LianCaoSliderBarCtrl : MonoBehaviour {
	
	public GameObject lianCaoPanel;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnSliderChange(float value){
		Debug.Log("OnSliderChange :"+value+"             name:"+gameObject.name);
		
		if(null != lianCaoPanel){
			LianCaoCtrl ctrl = lianCaoPanel.GetComponent<LianCaoCtrl>();
			
			if(null != ctrl){
				string sindex = gameObject.name.Substring("Slider".Length);
				
				int index = int.Parse(sindex);
				
				ctrl.updateSliderBar(index,value);
			}
		}
	}
}
