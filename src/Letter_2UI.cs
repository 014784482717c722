/*
 * Detail-panel buttons for an open mail. Reply closes the panel and switches the mail window to
 * the write tab. Delete closes it and sends a delete request for the mail id that ClickXinJianItem
 * stored when the mail was opened.
 */
using UnityEngine;

public class Letter_2UI : MonoBehaviour {
	public GameObject QuanBuPrefabs;
    public GameObject WanJiaPrefabs;
    public GameObject XieXinPrefabs;
    public GameObject QuanBu_List;
    public GameObject XinJian_List;
    public GameObject _target;
    private int m = 0;
	
	
	/// <summary>
	/// 回复按钮：关闭当前界面，
	///		将主控制界面切换为写信状态
	///		并激活显示写信界面
	/// </summary>
	private void CaltenoFuOnClick(){
        m = 1;
		clickClose();
		// Only the visuals change here, and Letter.itemid keeps its earlier value.
		for(int i=1;i<6;i++){
			if(i == 5){
				UnityEngine.GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_f";	
			}else{
                UnityEngine.GameObject.Find("Button_" + i).GetComponentInChildren<UISprite>().spriteName = "subui_btn_tag_n";
			}
		}
		QuanBuPrefabs.SetActive(false);
		WanJiaPrefabs.SetActive(false);
		XieXinPrefabs.SetActive(true);
		QuanBu_List.SetActive(false);
		XinJian_List.SetActive(false);
	}
	/// <summary>
	/// 删除短信
	/// </summary>
	private  void ShanChuOnClick(){
        m = 1;
		clickClose();
        DParserLetter.getInstance().handler += cmdCallBack;
        // ClickXinJianItem.id is static, so it always refers to the mail opened last.
        CMDMail.cmdMailDelete(ClickXinJianItem.id + string.Empty);
	}
	
	private void clickClose()
	{
        this.gameObject.SetActive(false);
	}

    void cmdCallBack(int h, int r, object obj)
    {

    }
}
