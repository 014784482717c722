/*
 * Repairs the materials of icon sprites under this object when it starts. Start calls
 * checkAndFixMaterial, which looks only at child sprites whose names begin with p. If one of them
 * has no atlas or no material, it loads the icongeneral atlas material from Resources and assigns
 * it to the atlas of each such sprite. The outcome goes into text and isLock, and test1 reports
 * the same check without changing anything.
 */
using UnityEngine;
using System.Text;
using System;

public class LoadMaterialGeneralIcon : MonoBehaviour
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
        // GetComponentsInChildren includes this object itself and, by default, only active
        // children.
        UISprite[] uisprites = this.gameObject.GetComponentsInChildren<UISprite>();
        // Local flag set to -1 once a broken p sprite is found; it shadows the bool field of the
        // same name.
        int isLock = 0;
        string temp = "p";
        foreach (UISprite sp in uisprites)
        {
            // StartsWith is case-sensitive, so a sprite named p01 is checked while P01 or bg is
            // skipped.
            if (sp.name.StartsWith(temp))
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
            // The material is loaded only when the static cache is empty, and the cache is emptied
            // at the end of every call, so each repair loads it again.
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
                    // This applies the same prefix filter as the scan. Sprites with a null atlas
                    // are left alone, because only a material is available, not an atlas.
                    if (sp.name.StartsWith(temp) && sp.atlas != null)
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
				// Reached when Resources.Load finds no material at the path; the sprites stay as
				// they were.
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
        // The static is shared by all instances, so clearing it makes another instance's repair
        // load it from Resources again.
        mUI_Atals_Material = null;
    }
    
    /// <summary>
    /// Diagnostic twin of checkAndFixMaterial: it names the first broken p sprite and whether its
    /// atlas material is also null, without repairing it.
    /// </summary>
    private void test1()
    {
        StringBuilder sb = new StringBuilder();
        
        UISprite[] uisprites = this.gameObject.GetComponentsInChildren<UISprite>();
        int isLock = 0;
        string temp = "p";
        foreach (UISprite sp in uisprites)
        {
            if (sp.name.StartsWith(temp))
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
        }
        if (isLock == 0)
        {
            // On a healthy scan, this logs the first child sprite's atlas name, depth and name,
            // whether or not that name starts with p.
            sb.Append(uisprites [0].atlas.name + "SP 正常" + uisprites [0].depth + "" + uisprites [0].name);
        }
        isLock = 0;
        uisprites = null;
        text = sb.ToString();
        Debug.Log(text);
    }
}
