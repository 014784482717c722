/*
 * Repairs area sprite materials at start. checkAndFixMaterial checks every child sprite regardless
 * of name. When one lacks an atlas or a material, it loads the area atlas material from Resources
 * and assigns it to the atlas of each child sprite that has one. Status goes to text and isLock,
 * and test1 reports the same check without repairing.
 */
using UnityEngine;
using System.Text;

public class LoadMatrialArea : MonoBehaviour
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
        // Local flag set to -1 for a broken sprite; it shadows the bool field, which is set
        // through this below.
        int isLock = 0;
        string temp = "p";
        // Unlike the icon loaders, no name filter applies here: any child sprite is checked and
        // later given the material.
        foreach (UISprite sp in uisprites)
        {
            // A single sprite with no atlas triggers the repair; that same sprite is then skipped
            // at the assignment below.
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
        // 不明原因贴图材质会错误-- 
        if (isLock < 0)
        {
            // Loaded only when the static cache is empty; the cache is cleared at the end of each
            // call, so every repair loads it again from this path.
            if (null == mUI_Atals_Material)
            {
                string temp2 = "Area_atals/area_Atlas";
                mUI_Atals_Material = Resources.Load(temp2, typeof(Material)) as Material;
                temp2 = null;
            }
            if (null != mUI_Atals_Material)
            {
                // 修复BUG
				
				
                foreach (UISprite sp in uisprites)
                {
                    if (sp.atlas != null)
                        sp.atlas.spriteMaterial = mUI_Atals_Material;
                }
                temp = null;
				this.isLock = true;
				text = "已加载完毕";
				
            }
            else
            {
				this.isLock = true;
				// Reached when Resources.Load returns null for the path; no sprite is changed.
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
        // The static is shared by all instances, so clearing it makes the next instance's repair
        // load the material again.
        mUI_Atals_Material = null;
    }
    
    /// <summary>
    /// Diagnostic: records the first sprite missing an atlas or a material, and whether that
    /// atlas's material is also null, without repairing anything.
    /// </summary>
    private void test1()
    {
        StringBuilder sb = new StringBuilder();
        
        UISprite[] uisprites = this.gameObject.GetComponentsInChildren<UISprite>();
        UILabel[] uilabels = this.gameObject.GetComponentsInChildren<UILabel>();
        int isLock = 0;
        foreach (UISprite sp in uisprites)
        {
            if (sp.atlas == null)
            {
                sb.Append(sp.name + " UISprite atlas NULL\n ");
                isLock = -1;
                break;
            }
            else
            {
                if (sp.material == null)
                {
                    sb.Append(sp.name + " UISprite material NULL\n ");
                    if (sp.atlas.spriteMaterial == null)
                    {
                        sb.Append(sp.name + " UISprite sp.atlas.spriteMaterial NULL\n ");
                    }
                    isLock = -1;
                    break;
                }
            }
            
        }
        if (isLock == 0)
        {
            // Every sprite passed the check to get here, so the first sprite's atlas is non-null
            // when its name and depth are appended.
            sb.Append(uisprites [0].atlas.name + "SP 正常" + uisprites [0].depth+ "\n");
        }
        isLock = 0;
        text = sb.ToString();
        Debug.Log(text);
    }
}
