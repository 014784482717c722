/*
 * Holds the box-list reply as one lazily created shared BoxInfo, with header codes and a BoxInfoM
 * payload that has a count and reward items. setInstance replaces the shared object that
 * getInstance then returns, and tolog flattens header and payload into a multi-line log string.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class BoxInfo {
	
	private static BoxInfo instance;
	
	/** 操作码*/
	public int u;
	/** 返回码*/
	public int r;
	/** 功能码*/
	public int h;	
	
	public BoxInfoM m;
	
	public static void setInstance(BoxInfo instance){
		BoxInfo.instance = instance;
	}
	
	public static BoxInfo getInstance(){
		if(instance == null){
			return instance = new BoxInfo();	
		}else{
			return instance;
		}
	}
	
	private String tocmd(){
		return "uid:" + u +  " r:" + r + " head:" + h;
	}
	
	public String tolog(){
		// Needs m, and its awardlist, to be set; if either is null, this call throws.
		return tocmd() + "\n" + m.tolog();
	}

}




public class BoxInfoM{
	
	public int num = 0;
	// 箱子物品的列表
	public List<BoxRewardItem> awardlist;
	
	public String tolog(){
		StringBuilder sb = new StringBuilder();
		sb.Append("   num:" + num + "\n");  
		foreach(BoxRewardItem biri in awardlist){
			sb.Append(biri.tolog() + "\n");
		}
		
		return sb.ToString();
	}
}


public class BoxRewardItem {
	// 物品名称
	public String itemname;
	// 物品图片
	public String itempic;
	
	public String tolog(){
		return "\t\titemname:" + itemname + "         itempic:" + itempic;
	}
}
