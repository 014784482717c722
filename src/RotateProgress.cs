/*
 * Releases the UI resources of a progress widget. gcs empties the atlas, sprite name, text and
 * font of the static sprite and label shared by all instances, then drops both references. gc does
 * the same for each UISprite and UILabel found under this object and clears each UIButtonMessage
 * target. closeUI runs gcs before destroying the object.
 */
using UnityEngine;

public class RotateProgress : MonoBehaviour
{
      private static UISprite sprite=null;
      private static UILabel  label=null;
      
    void Start()
    {
     	
    }

    void Update()
    {

    }
    public static void addEvent()
    {

    }

    private  void closeUI(){
    	gcs();
    	// Destroying runs OnDestroy, whose gcs call then finds both static fields already null.
    	DestroyImmediate(base.gameObject);
    }
    
    void OnDestroy(){
    	gcs();
    	label = null;
    	sprite = null;
    }
    
    public static void gcs(){
    	if(null!=sprite){
    		sprite.atlas = null;
			sprite.spriteName = null;
    	}
		if(null!=label){
			label.text =null;
			label.font = null;
		}
		
		label=null;
		sprite = null;
    }
    
    public void gc(){
		Debug.LogWarning("RotateProgress--OnDestroy");
		gcs();
    	//清buttonmesage 的target
    	UIButtonMessage[] ms = base.gameObject.GetComponentsInChildren<UIButtonMessage>();
    	foreach(UIButtonMessage m in ms){
    		if(null!=m) {
    			m.target = null;
    		}
    	}
    	ms = null;
    	
    	
    	UISprite[] ss = base.gameObject.GetComponentsInChildren<UISprite>();
    	foreach(UISprite s in ss){
    		if(null!=s) {
    			s.atlas = null;
    			s.spriteName = null;
    		}
    	}
    	ss = null;
    	
    	
    	UILabel[] ls = base.gameObject.GetComponentsInChildren<UILabel>();
    	foreach(UILabel m in ls){
    		if(null!=m) {
    			m.text = null;
    			m.font=null;
    		}
    	}
    	ls = null;
    }
}
