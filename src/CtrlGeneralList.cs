/*
 * Builds the vertical list of generals for the module chosen by General20.itemid. setListAdapter
 * applies the screen-ratio layout and then calls the matching builder, clearing another module's
 * static selection for modules 0 and 6. Training and recruit both use setTrainGeneralList over
 * GeneralTranInfo, equipment reads GeneralEquipInfo, and setPeiyangGeneralList only logs. Each
 * builder destroys the previous entries, adds one copy of objListItem per general named "hero"
 * plus its ID, and fills it through updateGeneralListItem. updateGeneralListBackground parses
 * those names later.
 */
using UnityEngine;

public class CtrlGeneralList : MonoBehaviour {
	
	//武将列表中的顶层对象
	public GameObject objListItem;
    //绘制武将列表时用的模板
	
	public GameObject objContainer;
	
	/// <summary>
	/// This is the scale given to each new copy. adapterLcd sets it to 0.8 on 4:3 screens, and the
	/// value then stays for later builds.
	/// </summary>
	private Vector3 itemLocScale = new Vector3(1,1,1);
	private Vector3 itemLocPosition = new Vector3(0f, 0f, 0);
	
	
	
	private void adapterLcd() {
		
		int width1 =Screen.width;
		int height1 =Screen.height; 
		
		float ratioCoefficient =  ( (float)Screen.width / 800 );
		
		float division = (float)Screen.width / (float)Screen.height;
		 
		 // The ratio is rounded to two decimals so that the equality tests can match. For example,
		 // 800x480 gives 1.666..., which rounds to 1.67; that matches no case, so the layout is
		 // left unchanged.
		 division = float.Parse( division.ToString("0.00") ); 
				  
		 if(division == (float)1.6 ){
		        //16:10
		        
		 			
		 			
		 }else if(division ==(float)1.5  ){
		        //2:3
		       
		       
		}else if(  division == (float)1.33  ){
		        //3:4
		         this.transform.localPosition = new Vector3(-144.2936f,	73.16112f,	0f);
		          itemLocScale = new Vector3(0.8f,0.8f,1);
		             
		}
		
		
	}
	
	
	
	
	/// <summary>
	/// 根据从服务器传递过来的数据 
	/// 刷新列表的各个子项
	
	/// 根据数据的size来生成列表的子项
	/// </summary>
	public void  setListAdapter(){
		
		  
		  // The layout is applied on every call, before any entries are built.
		  adapterLcd();
		  
		  
		  // Values other than 0, 1, 3 and 6 build nothing.
		  switch(General20.itemid){
		       case 0:
		             //需要重新清除清除被点击的id ，否则两次被打开的时候 会出问题
		             PeiYangCtrl.clickedGeneralid = -1;
		       	
		             setTrainGeneralList();
		             break;
		       case 1: setZhaoMuGeneralList();
		            break;
		       case 3: setEquipGeneralList();
		            break;
		       case 6: 
		              //需要重新清除清除被点击的id ，否则两次被打开的时候 会出问题
		             Train.clickedGeneralid = -1;
		             
		             setPeiyangGeneralList();
		             
		            break;
		       
		       
		  }  
	}
	
	public void setTrainGeneralList(){
		Debug.Log("训练的英雄列表"); 
		
		GeneralTranInfo data = GeneralTranInfo.getInstance();
		// Without training data, nothing is cleared or built, so the old entries remain.
		if(data == null || data.m == null){
			return;
		} 
		
		
		
		    if( null != objContainer && objContainer.transform.childCount > 0 ){
				
			        UISprite[] arrsprite = objContainer.GetComponentsInChildren<UISprite>();
			        foreach( UISprite item in arrsprite ){
			         //武将被初始化的时候 的背景板 。被实例化到的位置
			             if( null != item && item.gameObject.name == "back" && item.transform.parent.gameObject.name.StartsWith("hero")){
            	              Destroy( item.transform.parent.gameObject);
            	         }
        	       } 
        } 
         
		 int firstgeneralid = -1;
		  if(null != objContainer){
		  		
		  		int markSize = data.m.general.Count; //整个列表应包含的标签个数 = 条数 
				
		   		//1、创建模板
		   
				
			//2、计算单个模板的宽高
			float w = 0;
			float h = 0; 
			//3、计算两两模板之间的宽高间隙   如果是从左及至右、上到下的方向则   间隙等于前一个模板的宽度 - 后一个模板的宽度 
			float x= 0f;
			// Only the vertical step is non-zero, so entry t sits at y = -48·t; for example, t=2
			// sits at -96.
			float y= -48;
			float offsetY = x - w;
			float offsetX = y - h;
			 
			for( int t =0 ; t< markSize  ;t++){
			 	
			 	//4、根据模板数量及列表尺寸 计算设置产生的平左上、垂直上的模板中心离列表中心的偏移值
			 	
			 	
			 	
			 	General item = data.m.general[t];
			 	
			 	
			 	//5、初始化需要减少默认值被赋值过 ,如果不匹配则需要清空内部的赋值数据并重新赋值
			 	
			 	
			 	
			 	
			 	//6、生成子模板并向其中赋值 
			 	GameObject child = GameObject.Instantiate( objListItem) as GameObject;
			    int i = t;
			    // row stays 0 and col equals t, so the entries form a single column.
			    int row =  0;
		        int col = t;
		       child.SetActive(true);
			   child.transform.parent = objContainer.transform;
			   child.transform.localPosition = new Vector3(w + row* offsetY ,   h + col* offsetX  ,0f);
			   child.transform.localScale = itemLocScale;
			   
			   child.name = "hero"+item.generalid; 
			   
			 	
			 	//赋值前的初始化
			 	
			 	
			 	if(t  == 0){
			 	    // Only the first entry gets a highlight ID, and it is generaldto's ID rather
			 	    // than the entry's own. The first entry therefore turns yellow only when the
			 	    // two IDs match, and every later entry passes -1.
			 	    firstgeneralid = data.m.generaldto.generalid;
			 	}else {
			 	    firstgeneralid = -1;
			 	}
			 	updateGeneralListItem(child  , item.generalname , item.generalid ,  item.generallevel , 
			                                 item.onformation , item.trainflag , firstgeneralid );
			 }
		   }
	}
	
	
	private void  updateGeneralListItem( GameObject obj , string generalname,   int generalid, int level 
	                  , int onformation , int trainflag , int clickedID){
		     
		        UILabel[] arraylabel = obj.GetComponentsInChildren<UILabel>();
		        UISprite[] arraySprite = obj.GetComponentsInChildren<UISprite>();
		        
		        
		        foreach(UILabel label in arraylabel ){
                    if(label.name == "Label"){
                         
                         // The "Lv:" suffix is added only for a positive level outside training
                         // (module 0). For example, a level-12 general reads "name Lv:12" in the
                         // equipment view.
                         if(level > 0){
                             if(General20.itemid == 0){
                                  label.text = generalname;  
                             }else{  
                                  label.text = generalname +" Lv:"+level;
                             }
                         }else {
                            label.text = generalname;  
                         }
                    }
		        }
		        
		        
		        foreach(UISprite sprite in arraySprite ){
		       
		              // Markers are hidden by pushing them to z 999999 rather than by deactivating
		              // them. They are shown by activating them and returning them to z 0.
		              if( sprite.name == "onformation"){
		                    if( onformation == 1){
		                        sprite.gameObject.SetActive(true); 
		                        sprite.transform.localPosition = new  Vector3(sprite.transform.localPosition.x , sprite.transform.localPosition.y , 0);
		                    }else {
		                        sprite.transform.localPosition= new  Vector3(sprite.transform.localPosition.x , sprite.transform.localPosition.y , 999999);
		                    } 
		                    
		              }else if(sprite.name == "istrain"){
		                       
		                       //trainflag;//是否已经选中训练 0未训练 1已参加训练
		                       if(trainflag == 1){
		                           sprite.gameObject.SetActive(true);
		                            sprite.transform.localPosition = new  Vector3(sprite.transform.localPosition.x , sprite.transform.localPosition.y , 0);
		                       }else  {
		                            sprite.transform.localPosition= new  Vector3(sprite.transform.localPosition.x , sprite.transform.localPosition.y , 999999);
		                       }
		                       
		              }else  if(sprite.name == "back"){
		                   //更换武将的背景色
		                     if(clickedID == generalid){
		                       sprite.color = Color.yellow;
		                     }else{
		                       
		                       sprite.color = Color.white;
		                     }
		              }
		        
		        }
		        
	}
	
	public void  updateGeneralListBackground(int clickid){
		        //需要更新背景
		        if(null != objContainer){
		        UISprite[] arraySprite = objContainer.GetComponentsInChildren<UISprite>();
		        foreach(UISprite sprite in arraySprite ){
			        // Every back sprite's parent must be named "hero" followed by digits, or
			        // int.Parse throws.
			        if(null != sprite && sprite.gameObject.name == "back"){
			            
			            string parentname = sprite.gameObject.transform.parent.gameObject.name;
			            
			            string  break1 = parentname.Substring("hero".Length);
			            
			            int generalid = int.Parse( break1);
			            
			            // Entries whose parsed ID equals clickid turn yellow. A clickid that no
			            // entry has leaves every entry white.
			            if(generalid == clickid){
			                sprite.color = Color.yellow;
			            }else{
			                sprite.color = Color.white;
			            }
			        } 
		        
		        }
		        }
	}
	
	/// <summary>
	/// 武将招募前的武将大头像列表
	/// </summary>
	private void setZhaoMuGeneralList() {
		// Recruit reuses the training data, so its list is identical to the training list.
		Debug.Log("招募的英雄列表"); 
		
		
		//利用在武将信息界面中预先加载的数据
		setTrainGeneralList();
		
		 
	}
	
	private void setEquipGeneralList() {
	    UnityEngine.Debug.Log("装备的英雄列表");
	    
	    GeneralEquipInfo data = GeneralEquipInfo.getInstance();
		if(data == null || data.m == null){
			return;
		} 
		
		
		
		    if( null != objContainer && objContainer.transform.childCount > 0 ){
				
			        UISprite[] arrsprite = objContainer.GetComponentsInChildren<UISprite>();
			        foreach( UISprite item in arrsprite ){
			         //武将被初始化的时候 的背景板 。被实例化到的位置
			             if( null != item && item.gameObject.name == "back" && item.transform.parent.gameObject.name.StartsWith("hero")){
            	              Destroy( item.transform.parent.gameObject);
            	         }
        	       } 
        } 
         
		 int firstgeneralid = -1;
		  if(null != objContainer){
		  		
		  		int markSize = data.m.general.Count; //整个列表应包含的标签个数 = 条数 
				
		   		//1、创建模板
		   
				
			//2、计算单个模板的宽高
			float w = 0;
			float h = 0; 
			//3、计算两两模板之间的宽高间隙   如果是从左及至右、上到下的方向则   间隙等于前一个模板的宽度 - 后一个模板的宽度 
			float x= 0f;
			float y= -48;
			float offsetY = x - w;
			float offsetX = y - h;
			 
			// This uses the same single-column layout as setTrainGeneralList, built from
			// EquGeneral entries.
			for( int t =0 ; t< markSize  ;t++){
			 	
			 	//4、根据模板数量及列表尺寸 计算设置产生的平左上、垂直上的模板中心离列表中心的偏移值
			 	
			 	
			 	
			 	EquGeneral item = data.m.general[t];
			 	
			 	
			 	//5、初始化需要减少默认值被赋值过 ,如果不匹配则需要清空内部的赋值数据并重新赋值
			 	
			 	
			 	
			 	
			 	//6、生成子模板并向其中赋值 
			 	GameObject child = GameObject.Instantiate( objListItem) as GameObject;
			    int i = t;
			    int row =  0;
		        int col = t;
		       child.SetActive(true);
			   child.transform.parent = objContainer.transform;
			   child.transform.localPosition = new Vector3(w + row* offsetY ,   h + col* offsetX  ,0f);
			   child.transform.localScale = itemLocScale;
			   
			   child.name = "hero"+item.generalid; 
			   
			 	
			 	//赋值前的初始化
			 	
			 	
			 	if(t  == 0){
			 	    // Here the first entry passes its own ID, so the first general in the
			 	    // equipment list always starts yellow.
			 	    firstgeneralid = item.generalid;
			 	}else {
			 	    firstgeneralid = -1;
			 	}
			 	updateGeneralListItem(child  , item.generalname , item.generalid ,  item.generallevel , 
			                                 item.onformation , item.trainflag , firstgeneralid );
			 }
		   }
	
	}
	 
	
	private void setPeiyangGeneralList() {
	    
	    UnityEngine.Debug.Log("培养的英雄列表");
	    
	    
	}
	
}
