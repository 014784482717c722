/*
 * Builds the equipment grid and keeps it up to date. Start moves and scales the list for 3:2 and
 * 4:3 screens. setListAdapter removes old entries and copies objItem once per Equipment in the
 * EquipmentDto singleton, four to a line. Each copy is named "good" plus its store ID, and
 * updateListBackground later parses that name to highlight the clicked entry.
 */
using UnityEngine;

public class CtrlEquipList : MonoBehaviour {
	
	public GameObject  parent;
	//武将列表中的顶层对象
	public GameObject  objItem;
	//绘制武将列表时用的模板
	
	void  Start(){
	     
	     adapterLcd();
	}
	
	private void adapterLcd() {
		
		int width1 =Screen.width;
		int height1 =Screen.height;
		
		float ratioCoefficient =  ( (float)Screen.width / 800 );
		
		float division = (float)Screen.width / (float)Screen.height;
		 
		 // The ratio is rounded to two decimals through a string so that the equality tests can
		 // match. For example, 1024x768 gives 1.3333, which becomes "1.33" and then 1.33.
		 division = float.Parse( division.ToString("0.00") );
				  
		 // 16:10 screens keep the layout exactly as set in the scene.
		 if(division == (float)1.6 ){
		        //16:10
		        
		 			
		 			
		 }else if(division ==(float)1.5  ){
		        //2:3
	              this.transform.localPosition = new Vector3(24.21805f,93.18323f,-79.9999f);
	              
	              UIPanel up = this.GetComponent<UIPanel>();
	              up.clipRange =new Vector4(-44f,-95f, 280f, 180f);
	              
	              parent.transform.localScale = new Vector3(0.8f,0.8f, parent.transform.localScale.z);
	              
	              up = null;
		       
		       
		}else if(  division == (float)1.33  ){
		        //3:4
		         this.transform.localPosition = new Vector3(96.04216f,128.2333f,-79.9999f);
		           
		        UIPanel up = this.GetComponent<UIPanel>();
	            up = null;
	              
	              parent.transform.localScale = new Vector3(0.8f,0.8f, parent.transform.localScale.z);
	              
	             
		}
		
		
	}
	
	
	
	private void test(){
		EquipmentDto dto = new EquipmentDto();
		dto.m = new EquipmentDtoM();
		dto.m.equipdto = new System.Collections.Generic.List<Equipment>();
		// Creates eleven type-1 items with store IDs 0 to 10 and random levels 1 to 49, since the
		// integer Range excludes its upper bound.
		for(int i =0;i<11;i++){
		    Equipment equipment = new Equipment();
			equipment.equipname = "name"+i;
			equipment.equiplevel = UnityEngine.Random.Range(1,50);
			equipment.equiptype = 1;
			equipment.storeid = i;
			equipment.pic = "kaijia_baihushanwenzijia";
			dto.m.equipdto.Add(equipment );
		} 
		
		EquipmentDto.setInstance(dto); 
	}
	
	
	/// <summary>
	/// 根据从服务器传递过来的数据 
	/// 刷新列表的各个子项
	
	/// 根据数据的size来生成列表的子项
	/// </summary>
	public void  setListAdapter(){
		
		Debug.Log(" 装备列表 设置 ");
		   
		    // Old entries are found through their child sprite named background and destroyed via
		    // that sprite's parent. Destroy takes effect at the end of the frame, so the old
		    // entries still exist while the new ones are added.
		    if( null != parent  && parent.transform.childCount > 0 ){
				
			   UISprite[] arrsprite = parent.GetComponentsInChildren<UISprite>();
			   
			   foreach( UISprite item in arrsprite ){
			   
			     if( null != item && item.gameObject.name == "background" ){
            	              Destroy( item.transform.parent.gameObject);
            	     }
        }
        } 
		
		EquipmentDto dto = EquipmentDto.getInstance();
		// The singleton and its m must exist here; only a null list skips building.
		System.Collections.Generic.List<Equipment>  data =  dto.m.equipdto;
		
		//1、创建模板
		
		
		if(null != data ){
			//2、计算单个模板的宽高
			float w = 0;
			float h = 0;
			//3、计算两两模板之间的宽高间隙   如果是从左及至右、上到下的方向则   间隙等于前一个模板的宽度 - 后一个模板的宽度 
			float x= 76.55987f;
			float y= -80.47888f;
			
			// With w and h at zero, offsetY holds the horizontal step (76.56) and offsetX the
			// vertical step (-80.48).
			float offsetY = x - w;
			float offsetX = y - h;
			//4、根据模板数量及列表尺寸 计算设置产生的平左上、垂直上的模板中心离列表中心的偏移值
			
			
			int equipCount = data.Count;
		    for( int t =0 ; t < equipCount ; t++){
		    
		    	 Equipment item = data[t];
		    
			   //5、生成子模板并向其中赋值 
			   GameObject child = GameObject.Instantiate( objItem) as GameObject;
		       child.SetActive(true);
			   child.transform.parent = parent.transform;
			   child.name = "good"+item.storeid;
										//位置信息 
   					  int row =  t%4;
		              int col =  t/4;
		             
					    child.transform.localScale = new Vector3(1,1,1);
						child.transform.localPosition = new Vector3(w + row* offsetY ,   h + col* offsetX  ,0f);
			   
			   //赋值
			
			   setItem(child , item);
			 }
		}
		
		
	}
	
	/*数据格式1：
	{
	"m":{"generalid":hero10001,"equipdto":[{"storeid":"1","pic":"kaijia_baihushanwenzijia","equiptype":"1","equipname":"敢死系列","youjinorxieyi":"youjin","equiplevel":"1","isget":"Y"}]}
	*/
	/// <summary>
	/// 向模板中赋值
	/// 根据模板中的 icon_good 精灵的命名来区分赋值项
	/// 如果有的话，则把装备图片名放入其 spriteName 属性
	/// </summary>
	private void  setItem( GameObject obj , Equipment equ){
		 
		  //可能为空 
		  if(null != obj && null != equ ){
		      
		       // 取trunk对象下的所有子项
			 UISprite[] uisprites = obj.GetComponentsInChildren<UISprite>();
		  
		    foreach(UISprite sprite in uisprites){
			    // Only sprites named icon_good receive the picture; other sprites keep what the
			    // template had.
			    if( sprite.gameObject.name == "icon_good" ){
			       
			       sprite.spriteName = equ.pic;
			    }
			}
		  }
		}
	
	public void updateListBackground(int clickedid){
		
		if(null != parent){
		    UISprite[] uisprites = parent.GetComponentsInChildren<UISprite>();
		     foreach(UISprite sprite in uisprites){
		             if(null != sprite && sprite.gameObject.name == "background"){
		                          // Every background sprite's parent must be named "good" followed
		                          // by digits, or int.Parse throws.
		                          string a= sprite.gameObject.transform.parent.gameObject.name.Substring("good".Length);
		                          
		                          int tagid = int.Parse( a );	
		                          
		                          if( clickedid ==  tagid ){
		                              // The clicked entry gets an opaque black background, and
		                              // every other entry gets white at half alpha.
		                              sprite.color = new Color(0,0,0,1);
		                          }else {
		                               sprite.color = new Color(1,1,1,0.5f);
		                          }
		             }
		   }
		}
	} 
 
	
}
