/*
 * Handles a click on a formation-method list entry. The ID follows "zfitem" in the parent's name
 * and is stored in clickZhenFaItemid, which ClickFormationItem reads in its log. The ID is then
 * passed to the ZhenFa component's cmdClickZhenFaItem. On any exception the ID is reset to -1 and
 * the stack trace is logged.
 */
using UnityEngine;

public class ClickZhenFaItem : MonoBehaviour {  
		
		public static  int clickZhenFaItemid = -1;
		
		void OnClick(){
			Debug.Log(" -------英雄阵法点击了---------------------"+this.gameObject.name+" -------parent:"+this.gameObject.transform.parent.name );
			
			
			
			try{
			    
				    string a=this.gameObject.transform.parent.name.Substring("zfitem".Length);
				
				    int tagid = int.Parse( a );   
				    
				    Debug.Log(" -------"+tagid );
				    
				    clickZhenFaItemid = tagid;
				    
				    
				      GameObject objPanelRoot = GameObject.FindGameObjectWithTag("subPanelGeneral"); 
	
		 		      General20  g20 = objPanelRoot.GetComponent<General20>();
		           
		             ZhenFa kj =  g20.Zhenfa.GetComponent<ZhenFa>();
		             
		             kj.cmdClickZhenFaItem(tagid);
		             
			}catch(System.Exception e){
			       clickZhenFaItemid = -1; 
			       
			       UnityEngine.Debug.LogWarning(" ClickZhenFaItem ERROR  "+e.StackTrace);
			}
		}
}
