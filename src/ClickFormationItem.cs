/*
 * Handles a click on a formation cell whose name is one letter followed by its index. Cells with
 * status 0 in the current formation are ignored. Any other cell stores its index in clickedIndex
 * and grows by 10%. After 0.5 s, clickRelease restores a fixed scale and calls showDianjianUI,
 * which activates the dialog and its list, sets both to unit x/y scale and fills the list through
 * setData.
 */
using UnityEngine;

public class ClickFormationItem : MonoBehaviour {  
		
		public static int clickedIndex = -1;
		
		void OnClick(){
			Debug.Log(" -------阵型点击了---------------------"+this.gameObject.name+"      clickZhenFaItemid："+ClickZhenFaItem.clickZhenFaItemid );
			string a=this.gameObject.name.Substring("p".Length);
			
			int index = int.Parse( a );		
			
			//positionstatus：0：未开启。2：已开启且未上阵。3：已开启且已上阵
			int positionstatu = General_zf.getInstance().getPositionOfFormation(  General_zf.getInstance().m.formation.formationid , index);
	         // A closed cell returns before storing anything, so clickedIndex keeps its previous
	         // value.
	         if(positionstatu == 0){
	         		UnityEngine.Debug.LogWarning( "该格子未开放!" );
	         		return;
	         }
			   		
			
			 
			clickedIndex = index;         
			
             Debug.Log("        index:"+index);
			
			orginPos = this.gameObject.transform.localScale; 
			 this.gameObject.transform.localScale = new Vector3(orginPos.x*1.1f,orginPos.y*1.1f, orginPos.z); 
			 
			 
			 Invoke("clickRelease",0.5f);
		}
		
		static Vector3 orginPos = new Vector3();
		void clickRelease(){
		    
			
			 this.gameObject.transform.localScale = new Vector3(0.3023009f, 0.2272743f, orginPos.z);
			 
			 GameObject objPanelRoot = GameObject.FindGameObjectWithTag("subPanelGeneral"); 
	
	         General20  g20 = objPanelRoot.GetComponent<General20>();
	           
	         showDianjianUI(g20);
			
		}
		
		//////---------点将弹框-------------////////////
		private void showDianjianUI(General20 g20 ){
		     ZhenFa zf = g20.Zhenfa.GetComponent<ZhenFa>();
		    zf.objDianjianUI.SetActive(true);
		    // The dialog is made visible at full x/y scale, with z at 240, before its list is
		    // shown and filled.
		    zf.objDianjianUI.transform.localScale = new Vector3(1.0f, 1.0f, 240);
		    
		     CtrlZFDianJian ctrlZFDianJian = zf.objDianjianUI.GetComponent<CtrlZFDianJian>();
		     ctrlZFDianJian.objListDianJian.SetActive(true);
		     ctrlZFDianJian.objListDianJian.transform.localScale =  new Vector3(1.0f,1.0f,1.0f);
	 		  ctrlZFDianJian.setData();
		}
		
}
