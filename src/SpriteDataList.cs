/*
 * Keeps the building sprite list as a shared instance, created on first use or replaced by
 * setInstance, and looks up entries by id.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

/**
 * 城池 建筑物精灵数据
 * **/
public class SpriteDataList {
    public  SpriteDataList() { }
    private static SpriteDataList instance = null;
    public List<BuildingSpriteBean> spritedatalist;
    public static SpriteDataList getInstance(){
        if(instance == null){
            instance = new SpriteDataList();
        }
        return instance;
    }
    public static void setInstance(SpriteDataList instance){
        SpriteDataList.instance = instance;
    }
    
    /// <summary>
	/// 根据 ID 获取建筑Bean
    /// </summary>
    public BuildingSpriteBean getSpriteBean (int id)
    {
        if (spritedatalist != null) {
            foreach(BuildingSpriteBean bsb in spritedatalist){
                if(bsb!=null){
                       // Returns the first non-null bean whose id matches. Any id of 0 or less
                       // returns null, even if a bean carries that id.
                       if(bsb.id == id && id >0){
                            return bsb;
                       }
                }
            }
        }
        return null;
    }
    public string tolog(){
        StringBuilder sb = new StringBuilder();
        sb.Append("主场景十人物");
        
        // A null list yields only the fixed header text.
        for (int i = 0; spritedatalist!=null && i < spritedatalist.Count; i++) {
            sb.Append(spritedatalist[i].tolog()+"\n");
        }
        return sb.ToString();
    }
}
