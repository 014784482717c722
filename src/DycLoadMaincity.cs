/*
 * Repairs broken UI materials on the main menu when the scene starts. Start runs
 * checkAndFixMaterial, which finds the object tagged globalmenu and scans its child sprites. If a
 * sprite lacks an atlas or a material, it loads one material from Resources and assigns it to
 * every child label font and every sprite atlas, recording the outcome in text and isLock. Besides
 * Start, loadMenuui instantiates the menu prefab under this object, and test1 writes a diagnostic
 * report. loadMaterial fills the static material and atlas, which setMateral then applies and
 * clears, so setMateral must follow loadMaterial.
 */
using UnityEngine;
using System.Text;
/**
 *  动态加载主场景
 *  
 *  */ 
public class DycLoadMaincity : MonoBehaviour
{
    
    /// <summary>
    /// Status message written by checkAndFixMaterial, test1 and setMateral; the initial value stays
    /// until one of them runs.
    /// </summary>
    private string text = "this is\ntext";
    /// <summary>
    /// Report from loadMaterial on whether the material and the atlas were found.
    /// </summary>
    private string text1 = "test1";

    private bool isLock = true;
    /// <summary>
    /// Shared by every instance of this component. loadMaterial and the repair path fill it, while
    /// checkAndFixMaterial and setMateral reset it to null, so each repair loads it again from
    /// Resources.
    /// </summary>
    private static Material mUI_Atals_Material = null;
    /// <summary>
    /// Filled only by loadMaterial and cleared by setMateral.
    /// </summary>
    private static UIAtlas mUIAtlas = null;
    
    void Start()
    {
        checkAndFixMaterial();  
    }
    /**
     * 加载主菜单
     * */ 
    private void loadMenuui()
    {
        // Resources.Load returns null if no prefab exists at this path.
        string path = "ui/maincity/ui_main";
        Debug.Log("加载 菜单"+path);
        GameObject go = Resources.Load(path) as GameObject;

        GameObject gochild = (GameObject)GameObject.Instantiate(go);
        // The menu is parented first, so the zero localPosition and the scale that follow are
        // relative to this object.
        gochild.transform.parent = gameObject.transform;
        gochild.transform.localPosition = new Vector3(0, 0, 0);
        gochild.transform.localScale = new Vector3(7.33f, 4.4f, 1);
        gochild = null;
        go = null;
    }
    /**
     * 
     *  检查主场MATONUI
     * */ 
    private void checkAndFixMaterial()
    {
        Debug.Log("检查主菜单");

        // An active object tagged globalmenu must exist, because FindGameObjectWithTag returns
        // null otherwise and the next line dereferences the result.
        GameObject go = GameObject.FindGameObjectWithTag("globalmenu");
		
        UISprite[] uisprites =  go.GetComponentsInChildren<UISprite>();
        UILabel[] uilabels = go.GetComponentsInChildren<UILabel>();
        // The value -1 marks that a broken sprite was found. This int local shadows the bool
        // field, which is why the field is set through this below.
        int isLock = 0;
        // The scan stops at the first sprite lacking an atlas or a material. Labels are not
        // inspected, yet the repair still rewrites every label font. For example, three sprites
        // where only the second has no material trigger a repair of all three sprites and all
        // labels.
        foreach ( UISprite sp in uisprites)
        {
            if(sp.atlas == null )
            {
                isLock = - 1;
                break;
            }else{
                if(sp.material == null)
                {
                    isLock = -1;
                    break;
                }
            }
           
        }
        // 不明原因贴图材质会错误-- 
        if(isLock < 0 )
        {
            // The material is loaded only when the static cache is empty; because the end of this
            // method clears the cache, each call that reaches here loads it again.
            if(null == mUI_Atals_Material)
            {    
                string matPath = "ui_atals/ui_Atlas";
                mUI_Atals_Material = Resources.Load(matPath, typeof(Material)) as Material;
            }
            if(null != mUI_Atals_Material)
            {  
                // 修复BUG
                
                foreach ( UILabel lb in uilabels){
                    // Labels receive the same material that the sprite atlases get below.
                    lb.font.material = mUI_Atals_Material;
                }
                foreach ( UISprite sp in uisprites)
                {
                    // A sprite whose atlas is null (one of the two triggers above) is skipped here,
                    // because only the material is reloaded, not the atlas.
                    if(sp.atlas != null)
                    {
                        sp.atlas.spriteMaterial = mUI_Atals_Material ;
                    }
                }
            }
            // Both branches leave the field true; only text distinguishes a repair from a healthy
            // scan.
            this.isLock = true;
            text = "已加载完毕";
            
        }
        else{
            this.isLock = true;
            text ="正常不用加载";
        }
        isLock = 0;
        go = null;
        uisprites = null;
        uilabels = null;
        // Clearing the static means the next checkAndFixMaterial, or a setMateral without a
        // preceding loadMaterial, finds it null.
        mUI_Atals_Material = null;
    }
    /// <summary>
    /// Diagnostic only: records the first sprite lacking an atlas or a material and whether its
    /// atlas material is null, then checks labels for a missing font or font material. Nothing is
    /// repaired.
    /// </summary>
    private void test1()
    {
        StringBuilder sb = new StringBuilder();
        GameObject go = GameObject.FindGameObjectWithTag("globalmenu");
        CSPlayerValue playerValue = go.GetComponent<CSPlayerValue>();
        UISprite[] uisprites =  go.GetComponentsInChildren<UISprite>();
        UILabel[] uilabels = go.GetComponentsInChildren<UILabel>();
        int isLock = 0;
        foreach ( UISprite sp in uisprites)
        {
            if(sp.atlas == null )
            {
                sb.Append(sp.name + " UISprite atlas NULL\n ");
                isLock = - 1;
                break;
            }else{
                if(sp.material == null)
                {
                    sb.Append(sp.name+ " UISprite material NULL\n ");
                    if(sp.atlas.spriteMaterial == null )
                    {
                        sb.Append(sp.name+  " UISprite sp.atlas.spriteMaterial NULL\n ");
                    }
                    isLock = -1;
                    break;
                }
            }
            
        }
        // A healthy sprite scan appends the depth of the first sprite as a sample.
        if( isLock == 0 )
        {
            sb.Append("SP 正常"+ uisprites[0].depth+ "\n");
        }
        isLock = 0;
        foreach ( UILabel lb in uilabels){
            if(lb.font ==null)
            {
                sb.Append("\nUILabel font NULL \n" );
                isLock = -1;
                break;
            }
            if(lb.font.material ==null)
            {
                sb.Append("\nUILabel material NULL \n" );
                isLock = -1;
                break;
            }
        }
        if( isLock == 0 )
        {
            sb.Append("UILabel 正常"+ uilabels[0].depth+ "\n");
        }
           
        isLock = 0;
        text = sb.ToString();
        Debug.Log(text);
            
        
    }
    /// <summary>
    /// Loads the same path twice, once as a Material into the static cache and once as a UIAtlas.
    /// It writes one success or failure line per load into text1.
    /// </summary>
    private void loadMaterial()
    {
        StringBuilder sb = new StringBuilder();
        string atlasPath = "UI_atals/UI_Atlas";
        string isLoadStatus = string.Empty;
        mUI_Atals_Material = Resources.Load(atlasPath, typeof(Material)) as Material;
        if(null != mUI_Atals_Material)
        {
             isLoadStatus = " Material 已经加载\n";
        }
        else{
            
            isLoadStatus = " Material 加载失败\n";
        }
        sb.Append(isLoadStatus);
       
        isLoadStatus = string.Empty;
        mUIAtlas  = Resources.Load(atlasPath, typeof(UIAtlas)) as UIAtlas;
        if(null == mUIAtlas)
        {
             isLoadStatus = " UIAtlas 加载失败\n";
        }
        else{
			
            isLoadStatus = " UIAtlas 加载OK\n";
        }
        sb.Append(isLoadStatus);
              
        text1 = sb.ToString();
        Debug.Log(text1);
    }
    /// <summary>
    /// Applies the cached material to every label font and sprite atlas under the globalmenu
    /// object, then clears both statics. A second call without loadMaterial in between only reports
    /// that the data is null.
    /// </summary>
    private void setMateral()
    {
        if(null != mUI_Atals_Material)
        {
            GameObject go = GameObject.FindGameObjectWithTag("globalmenu");
			
            UISprite[] uisprites =  go.GetComponentsInChildren<UISprite>();
            UILabel[] uilabels = go.GetComponentsInChildren<UILabel>();
            int isLock = 0;
            foreach ( UILabel lb in uilabels){
                lb.font.material = mUI_Atals_Material;
            }
            foreach ( UISprite sp in uisprites)
            {
                sp.atlas.spriteMaterial = mUI_Atals_Material ;
            }
            uisprites = null;
            uilabels = null;
            go = null;
            this.isLock = true;
            text = "设置完毕";
            mUI_Atals_Material = null;
            mUIAtlas = null;
        }
        else{
            this.isLock = true;
            text = "数据为NULL无法设置";
        }
    }
}
