/*
 * Handles a click on an equipment-type button. The type number is parsed from the object's name
 * after its three-letter prefix and kept in the shared equipmentClickedType, and the button grows
 * by 10%. After 0.5 s, clickRelease requests that type's equipment (types 1 to 7 only), resets the
 * button's scale and shows the type's equipment in the equipment panel's center slot.
 */
using UnityEngine;

public class ClickEquipUi : MonoBehaviour { 
		

		public static int equipmentClickedType=-1;
		 
		void OnClick(){
			Debug.Log("        "+this.gameObject.name );
			string a=this.gameObject.name.Substring("equ".Length); 
			
			int tagid = int.Parse( a );		
  
 			
			equipmentClickedType = tagid;    
			
            Debug.Log("        type:"+tagid ); 
			
			orginPos = this.gameObject.transform.localScale; 
			 this.gameObject.transform.localScale = new Vector3(orginPos.x*1.1f,orginPos.y*1.1f, orginPos.z);
 
			 Invoke("clickRelease",0.5f);
		}
		
		static Vector3 orginPos = new Vector3();
		void clickRelease(){
		      //请求某类装备
		      
		      if( equipmentClickedType >=1 && equipmentClickedType <= 7){
		      		EquipCtrl.cmdGetEquipmentByType(equipmentClickedType);
		      }
		     

			
			 // The scale goes back to fixed values rather than to orginPos; only orginPos.z is
			 // reused.
			 this.gameObject.transform.localScale = new Vector3(0.28f,0.196f,orginPos.z);
			 
			  GameObject objPanelRoot = GameObject.FindGameObjectWithTag("subPanelGeneral"); 
	
	          General20  g20 = objPanelRoot.GetComponent<General20>();
	           
	          EquipCtrl ec = g20.Equip.GetComponent<EquipCtrl>();
	          
	          
	          Equipment eqt = GeneralEquipInfo.getInstance().getEquipmentByType( equipmentClickedType);
	          ec.setCenterBotton(eqt , true);
			
		} 
}
