/*
 * Performs the same start-up material repair as the prefix-based icon loader, but only for child
 * sprites named exactly icon, and it loads the icongood atlas material. If any such sprite lacks
 * an atlas or a material, that material is assigned to the atlas of every icon sprite that has
 * one. test1 reports the same check without repairing.
 */
using UnityEngine;
using System.Text;

public class LoadMaterialGoodIcon : MonoBehaviour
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
	/// <summary>
	/// Public, so it can be run again after Start; each run that repairs loads the material again,
	/// because the cache is cleared at the end.
	/// </summary>
	public void checkAndFixMaterial()
	{
		Debug.Log("检查UI");
		UISprite[] uisprites = this.gameObject.GetComponentsInChildren<UISprite>();
		int isLock = 0;
		string temp = "icon";
		foreach (UISprite sp in uisprites)
		{
			// This is an exact, case-sensitive match: a sprite named icon is checked, but icon1 or
			// Icon is not.
			if (sp.name == temp)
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
			if (null == mUI_Atals_Material)
			{
				string temp2 = "icons_atals/icongood_Atlas";
				mUI_Atals_Material = Resources.Load(temp2, typeof(Material)) as Material;
				temp2 = null;
			}
			if (null != mUI_Atals_Material)
			{
				// 修复BUG
				
				
				foreach (UISprite sp in uisprites)
				{
					if (sp.name == temp && sp.atlas != null)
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
			// Appending the object name tells instances apart in the status text.
			text ="正常不用加载"+this.gameObject.name;
		}
		isLock = 0;
		uisprites = null;
		mUI_Atals_Material = null;
	}
	
	/// <summary>
	/// Reports the first icon sprite lacking an atlas or a material, and whether its atlas material
	/// is null; nothing is changed.
	/// </summary>
	private void test1()
	{
		StringBuilder sb = new StringBuilder();
		
		UISprite[] uisprites = this.gameObject.GetComponentsInChildren<UISprite>();
		UILabel[] uilabels = this.gameObject.GetComponentsInChildren<UILabel> ();
		int isLock = 0;
		string temp = "icon";
		foreach (UISprite sp in uisprites)
		{
			if (sp.name == temp)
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
			// On a healthy scan, this appends the depth of the first child sprite, which need not
			// be named icon.
			sb.Append("SP 正常" + uisprites [0].depth + "\n");
		}
		isLock = 0;
		text = sb.ToString();
		Debug.Log(text);
	}
}
