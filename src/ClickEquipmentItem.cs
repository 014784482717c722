/*
 * Handles a click on an equipment list entry. The ID is parsed from the parent's name after its
 * four-letter prefix and kept in clickedEquipID. CtrlEquipList.updateListBackground then
 * highlights that entry, and the matching equipment goes into the center slot.
 */
using UnityEngine;

public class ClickEquipmentItem : MonoBehaviour { 
		
		public static int clickedEquipID = -1;
		
		void OnClick(){
		     Debug.Log("-------- "+this.gameObject.name +"                    parent:"+this.gameObject.transform.parent.name );
		     
		    try{

				string a=this.gameObject.transform.parent.name.Substring("good".Length);
				
				int tagid = int.Parse( a );	
				
				clickedEquipID = tagid;         
				
				
				GameObject objPanelRoot = GameObject.FindGameObjectWithTag("subPanelGeneral"); 
	
		        General20  g20 = objPanelRoot.GetComponent<General20>();
		        
		        
		        CtrlEquipList cel = g20.objEquipList.GetComponent<CtrlEquipList>() ;
		        cel.updateListBackground(clickedEquipID);
		        
		        EquipCtrl ec = g20.Equip.GetComponent<EquipCtrl>(); 
		        ec.setCenterBotton( EquipmentDto.getInstance().getEquipmentByID(tagid) , false);
		    }
			 catch(System.Exception e){
			    // Any failure in parsing or lookup sets the shared ID back to -1.
			    clickedEquipID = -1;
			    UnityEngine.Debug.LogWarning("       ERROR   "+e.StackTrace); 
			}
			
			
		}
}
