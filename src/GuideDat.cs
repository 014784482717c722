/*
 * Static guide state: the current step and count, which screen controllers read and change, plus a
 * key-to-text table loaded once from an XML resource.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Collections.Generic;


public class GuideDat {
     
	
	public static Dictionary<string,string> dict;
	public static int guideStep=-1;//1,背包  2.征战 4.生产
	public static int guideCount=-1;
	
	
	public static string getValue(string key){
		if(null == dict || null==key ){ 
			return null;
		}
		// Returns null before loading or for a null key; a missing key throws
		// KeyNotFoundException.
		return dict[key];
	}
	
	public static string tolog(){ 
		return "\t\t\tgamestate:"+GameSetting.state+"\t\tguideStep:"+guideStep+"\t\t\tguideCount:"+guideCount; 
	}
	
	public static void reset(){
		guideStep=-1;
		guideCount=-1; 
	}
	
	public static void gc(){ 
		if(null != dict ){
			dict.Clear(); 
			dict=null;
		}
	}
	
	public static void initGuideData(){
		if(null == dict ){
			string path="guide/str_guide";  
			StringBuilder sb= CaltenoFile.readTextASStringBuilder(path);
			parserGuideData (sb.ToString());
			sb=null; 
			path=null;
		}else{
			Debug.LogWarning("引导XML 不用加载");
		}
	}
	
	private static void parserGuideData (String data) {
	  	 
		TextReader text=new StringReader(data);
    	XElement element=XElement.Load(text);
    	// Every element at any depth becomes an entry keyed by its first attribute, with its text
    	// as the value; an element without attributes, or a repeated key, throws.
    	IEnumerable<XElement>firsts=from el in element.Descendants() select el  ; 
    	dict=new Dictionary<string, string>() ; 
    	foreach ( XElement firstEl  in firsts ) {  
    		 dict.Add(firstEl.FirstAttribute.Value,firstEl.Value);
    	} 
    	element=null;
    	text=null;
	}
	 
}
