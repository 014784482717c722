/*
 * Start-up material repair for child sprites named exactly icon. If one lacks an atlas or a
 * material, the icongeneral atlas material is loaded from Resources and assigned to the atlas of
 * each icon sprite that has one. It uses the same path as the prefix-based icon loader but matches
 * names exactly.
 */
using UnityEngine;

public class LoadMatrialGeneralZhenZhang : MonoBehaviour
{

    private string text = "this is\ntext";
    private string text1 = "test1";
    
	private bool isLock = true;
    private static Material mUI_Atals_Material = null;
	
	// Use this for initialization
	void Start ()
	{
        checkAndFixMaterial();
	}
    
    private void checkAndFixMaterial()
    {
        Debug.Log("检查UI");
        
        UISprite[] uisprites = this.gameObject.GetComponentsInChildren<UISprite>();
        // Local flag set to -1 for a broken icon sprite; it shadows the bool field set through
        // this below.
        int isLock = 0;
        string temp = "icon";
        foreach (UISprite sp in uisprites)
        {
            // Only the exact, case-sensitive name icon is checked; other sprites are ignored both
            // here and in the repair loop.
            if(sp.name == temp)
            {
                if (sp.atlas == null)
                {
                    isLock = -1;
                    break;
                }
                else
                {
                    if (sp.material == null)
                    {
                        isLock = -1;
                        break;
                    }
                }
            }
           
        }
        // 不明原因贴图材质会错误-- 
        if (isLock < 0)
        {
            // Each class keeps its own static cache, so this load is separate from the other
            // loader's, even though the path is the same. Both caches are cleared after use.
            if (null == mUI_Atals_Material)
            {
                string temp2 = "icons_atals/icongeneral_Atlas";
                mUI_Atals_Material = Resources.Load(temp2, typeof(Material)) as Material;
                temp2 = null;
            }
            if (null != mUI_Atals_Material)
            {
                // 修复BUG
				foreach (UISprite sp in uisprites)
                {
                     if(sp.name == temp && sp.atlas != null)
                     {
                      	 sp.atlas.spriteMaterial = mUI_Atals_Material;
                     }
                }
                temp = null;
				this.isLock = true;
				text = "已加载完毕";
				
            }
            else
            {
				this.isLock = true;
				text = "材质为NULL";
                
            }
			
        }
        else
        {
			this.isLock = true;
			text ="正常不用加载";
        }
        isLock = 0;
        uisprites = null;
        mUI_Atals_Material = null;
    }
    
}
