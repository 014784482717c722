/*
 * Animates the closing of two panels. A click sets the counter to 1. Each Update then shrinks both
 * panels by 0.1 in x and y, for ten frames. On the following frame the scale is set to zero and
 * both panels are deactivated.
 */
using UnityEngine;

public class CloseZhenFaUI : MonoBehaviour {
	
	 
	/// <summary>
	/// The counter is static, so every instance's Update reads and advances the same value.
	/// </summary>
	private static int i = 0;
	void Start(){
	      
	}
	
	public GameObject ZhenFa_UI2;
    public GameObject ZhenFa_List2;
 	void Update(){
 	    if( i >= 1 && i<= 10  ){
			  	ZhenFa_UI2.transform.localScale -= new Vector3(0.1f, 0.1f, 0);
			 	ZhenFa_List2.transform.localScale -= new Vector3(0.1f, 0.1f, 0);
			    i++;     
			  	
        }else if( i > 10) {
            	i = 0;
				 ZhenFa_UI2.transform.localScale = new Vector3(0f, 0f, 240);
				 ZhenFa_List2.transform.localScale = new Vector3(0, 0, 1);
				 
				 ZhenFa_UI2.SetActive(false);
				 ZhenFa_List2.SetActive(false);
        }
	
	}
	
	void OnClick() {  
	     i = 1;  
	     
	}
}
