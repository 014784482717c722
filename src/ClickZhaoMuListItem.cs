/*
 * Handles a click on a recruit list entry. The ID follows "generalitem" in the parent's name and
 * is kept in clickedGeneralid. The recruit list highlights that entry, and the Recruit panel shows
 * the matching general's details. The panel root is found by tag in Start and cached in a static
 * that every entry shares.
 */
using UnityEngine;

public class ClickZhaoMuListItem : MonoBehaviour {  
		
		
		public static int clickedGeneralid = -1; //武将武将中被点击的武将的id
		
		//武将招募
		private static GameObject objPanelRoot;
		
		
		void Start () {
			
		 
			// Entries that start after the root is cached skip the tag lookup.
			if( null == objPanelRoot){
			   objPanelRoot = GameObject.FindGameObjectWithTag("subPanelGeneral");  
			    
			    
			}else{
			       UnityEngine.Debug.Log("  objPanelRoot NULL ,in class  ClickZhaoMuListItem.cs ");
			}
			
		 
		}
		
		void OnClick(){
		
			Debug.Log("-------ClickZhaoMuListItem---------------"+this.gameObject.name+"     parent:"+this.gameObject.transform.parent.name );
			
				  try{
				    
				        string a=this.gameObject.transform.parent.gameObject.name.Substring("generalitem".Length);
					
					    int tagid = int.Parse( a );	
					    
					    clickedGeneralid = tagid;
					    
					    UnityEngine.Debug.Log("   招募点击了：   "+clickedGeneralid);  
					    
					    
					    if( null != objPanelRoot){
					    
						    General20  g20 = objPanelRoot.GetComponent<General20>();
					    
					           //背景
					        CtrlZhaoMuList czml = g20.objItemZhaoMuList.GetComponent<CtrlZhaoMuList>();
					        czml.updateListBackground(tagid);
					        
					        //右侧人物信息
					        Recruit recr = g20.Recruit.GetComponent<Recruit>();
					        Generaldto generaldto = GeneralZhaoMuData.getInstance().getGeneralDtoByID(tagid);
					        
					        recr.updateGeneralInfo( generaldto);
					        
					    }else{
					        UnityEngine.Debug.Log("  objPanelRoot NULL ,in class  ClickZhaoMuListItem.cs ");
					    }
						
					}catch( System.Exception e){
							    // On failure the shared ID goes back to -1, so no stale selection
							    // remains.
							    clickedGeneralid = -1;
							    
							    UnityEngine.Debug.Log("  ERROR "+e.StackTrace ); 
							    
							}
			
		}
}
