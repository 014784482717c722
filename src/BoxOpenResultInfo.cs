/*
 * Holds the reply to opening a box as one lazily created shared object, with header codes and a
 * payload giving count, quality and a single reward item. setInstance replaces it, and tolog
 * writes header and payload as log text.
 */
using System;

public class BoxOpenResultInfo {
	
	private static BoxOpenResultInfo instance;
	
	/** 操作码*/
	public int u;
	/** 返回码*/
	public int r;
	/** 功能码*/
	public int h;	
	
	public BoxOpenResultInfoM m;
	
	public static void setInstance(BoxOpenResultInfo instance){
		BoxOpenResultInfo.instance = instance;
	}
	
	public static BoxOpenResultInfo getInstance(){
		if(instance == null){
			return instance = new BoxOpenResultInfo();	
		}else{
			return instance;
		}
	}
	
	private String tocmd(){
		return "uid:" + u +  " r:" + r + " head:" + h;
	}
	
	public String tolog(){
		return tocmd() + "\n" + m.tolog();
	}

}


public class BoxOpenResultInfoM{
	public PlayerupdateInfo playerupdateinfo;
	
	public int num;
	public int quality;
	public BoxRewardItem award;
	
	
	
	public String tolog(){
		// award has to be set, since its tolog is called without a check.
		return "   num:" + num +"   quality" + quality + "      award:" + award.tolog();
	}
}
