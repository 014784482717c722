/*
 * Routes a click on a general's portrait to the module open in General20. The ID is parsed from
 * the parent's name after "hero". General20.itemid then sends it to Train (0), Recruit (1),
 * EquipCtrl (3) or PeiYangCtrl (6); any other value does nothing.
 */
using UnityEngine;

public class ClickGeneralItem : MonoBehaviour {  
		
		void OnClick(){
			
			string a=this.gameObject.transform.parent.name;
			string b =a.Substring("hero".Length);
			// For example, a parent named "hero12" gives ID 12.
			int generalid = int.Parse( b );
			Debug.Log("------ClickGeneralItem--------------"+this.gameObject.name+"       "+this.gameObject.transform.parent.name +"    generalid:"+generalid);
			
			if( General20.itemid == 0){
			         //训练
			        
			        Train.CMDClickGeneral( generalid );
			          
			}else if(General20.itemid == 1 ){
			       //招募的小头像
			         ClickZhaoMuListItem.clickedGeneralid= -1;   //每次初始化完成后 清除 招募后的被点击的武将的id
			        Recruit.CMDClickGeneralInZhaoMu( generalid );
			        
			        
			}else if(General20.itemid == 3){
			         //装备
			         
			         EquipCtrl.cmdClickGeneral(generalid);
			}else if(General20.itemid == 6){
			         //培养
			         
			         PeiYangCtrl.cmdClickPeiyangGeneral( generalid );
			}
			
			
		}
}
