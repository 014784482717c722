/*
 * Handles a click on a technology list entry. The ID follows "kejiitem" in the parent's name and
 * is stored in clickKejiItemid. The matching technology is then shown in the KeJi panel's
 * right-hand detail. Any exception resets the ID to -1 without logging.
 */
using UnityEngine;

public class ClickKejiItem : MonoBehaviour {  
		
		public static  int clickKejiItemid = -1;
		
		void OnClick(){
			Debug.Log(" -------英雄科技点击了---------------------"+this.gameObject.name+" -------parent:"+this.gameObject.transform.parent.name );
			
			
			
			try{
			    
				    string a=this.gameObject.transform.parent.name.Substring("kejiitem".Length);
				
				    int tagid = int.Parse( a );   
				    
				    Debug.Log(" -------"+tagid );
				    
				    clickKejiItemid = tagid;
				    
				      GameObject objPanelRoot = GameObject.FindGameObjectWithTag("subPanelGeneral"); 
	
		 		      General20  g20 = objPanelRoot.GetComponent<General20>();
		           
		             KeJi kj = g20.KeJi.GetComponent<KeJi>();
		             
		             kj.setRightDetail(   General_science.getInstance().getTechnologyByID(tagid)  );
		             
			}catch(System.Exception){
			       clickKejiItemid = -1;    
			}
		}
}
