/*
 * Shows the mail list for one category, chosen by the static tab value a. When a is 1, 2 or 3,
 * Update clears the rows, resets the panel and moves a to 10, 20 or 30 so this happens only once.
 * GengXinShuJu maps those values back to 1, 2 or 3 when it asks CMDMail for the first page of 20.
 * Rows, select-all and deletion work by name prefix and a one-shot DParserLetter callback. The
 * static rfalg carries reply codes to Update.
 */
using UnityEngine;
using System;using System.Text;public class XinJian:MonoBehaviour{ public const string TAG_ITEM = "email"; public static int a; public UICheckbox Checkbex; public GameObject objContainer, objListItem, XinJian_List; private bool b = false; public XinJian(){}
	const int F_UPDATE_PAGE = 45100;static int rfalg = -1;static string reason = string.Empty;const int F_DELTE_OK = 45106; void Start () {setTitleLabel();}
	public void setData() {
		setListAdapter();
	}
	public void setPosition() {
		XinJian_List.GetComponent<UIPanel>().clipRange = new Vector4(130, -100, 600, 320);
		XinJian_List.transform.localPosition = new Vector3(-63.30179f, 113.5353f, 0);
	}
	public void clearListItems() {
		if(null != objContainer && objContainer.transform.childCount > 0){
			UIButton[] items = objContainer.GetComponentsInChildren<UIButton>();
			foreach(UIButton btn in items){
				if(null != btn && btn.transform.parent.gameObject.name.StartsWith(TAG_ITEM)){
					UnityEngine.Object.Destroy(btn.transform.parent.gameObject);
				}
			}
		}
	}
	void setListAdapter() {
		clearListItems();
		float beginPointX = 0;
		float baginPointY = 0,dx,dy;
		float gridwidth = 0;
		float gridheigt = -40;
		// Rows are stacked 40 units apart from the origin: dx is 0 and dy is -40, so row 3 sits at
		// y = -120.
		dx = gridwidth-beginPointX;dy = gridheigt-baginPointY;
		MailInfo mailinfo = MailInfo.getInstance();
		var list = mailinfo.m.mail;
		int count = list.Count;
		for(int i= 0 ;i<count;i++){
			MailItem item = list[i];
			if(item != null){
				GameObject obj = Instantiate(objListItem) as GameObject;
				obj.SetActive(true);
				obj.transform.parent = objContainer.transform;
				obj.name = TAG_ITEM + item.id;
				int r = i % 1;
				int c = i;
				obj.transform.localPosition = new Vector3(beginPointX + 0*dx, baginPointY + c*dy, -80);
				obj.transform.localScale = new Vector3(1,1,1);
				setItem(obj,item);
				int temp =count-1;
				// b is set once the last row is built. If the header checkbox is off, the next
				// Update unticks all rows and resets b.
				if( i  == temp){
					b = true;
				}
			}
		}
	}
	void setItem(GameObject obj,MailItem itemdat){
		if(null != obj && itemdat != null){
			UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
			foreach(UILabel label in labels){
				switch(label.gameObject.name){
					// Only subject and time are filled in here, and read mails (read of 1) are
					// greyed.
					case "Label_ZhuTi": label.text = string.Empty + itemdat.title; 
					    if(itemdat.read==1){
					        label.color = new Color(0.5f,0.5f,0.5f,1);
					    }
					    break;
					case "Label_ShiJian":label.text = itemdat.time;
					    if(itemdat.read==1){
					        label.color = new Color(0.5f,0.5f,0.5f,1);
					    }
					    break;
				}
			}
		}
	}
	void setTitleLabel() {
		UILabel[] labels = GetComponentsInChildren<UILabel>();
		foreach(UILabel iterator in labels){
			setTitleLabel(iterator);
		}
	}
	void setTitleLabel(UILabel label){
		switch(label.gameObject.name){
			case "Label_ShanChu": label.text = "删除";break;
			case "Label_QuanXuan": label.text = "全选";break;
			case "Label_BiaoTi": label.text = "主题";break;
			case "Label_XuanZhong": label.text = "选中"; break;
			case "Label_ShiJian": label.text = "时间"; break;
			case "Label_FaXinRen": label.text = "发信人"; break;
			case "Label_LeiXing": label.text = "类型"; break;
		}
	}
	void cmdCallBack(int h,int r,object obj){
		// Removed first so that each request's callback fires once.
		DParserLetter.getInstance().handler -= cmdCallBack;
		Debug.Log("    cmdCallBack   "+h+"   r:"+r);
        if(h == F_UPDATE_PAGE){
        	rfalg = F_UPDATE_PAGE;
        }
        if(h == F_DELTE_OK)
        {
        	rfalg = F_DELTE_OK;
        }
        if(r == 1){
            reason = (string)obj;
        }
	}
	void Update(){
		if (!b && Checkbex.isChecked) {
			selectAll();
			b = true;
		}
		if (b && !Checkbex.isChecked) {
			selectAll2();
			b = false;
		}
		// Tab values 1, 2 and 3 clear the list and jump to 10, 20 and 30, which no case matches,
		// so the reset happens once per tab change.
		switch (a) {
			case 1:
				clearListItems();
				setPosition();
				a = 10;
				break;
			case 2:
				clearListItems();
				setPosition();
				a = 20;
				break;
			case 3:
				clearListItems();
				setPosition();
				a = 30;
				break;
		}
		if(rfalg == F_DELTE_OK)
		{
			rfalg = -1;
			// A confirmed delete reloads the current tab. GengXinShuJu sends nothing unless a is
			// already 10, 20 or 30.
			GengXinShuJu();
		}
		if(rfalg == F_UPDATE_PAGE)
		{
			rfalg = -1;
			setListAdapter();
			// Fresh rows start unticked, so the header checkbox is reset to match.
			Checkbex.isChecked = false;
		}else if(rfalg == 1){
			rfalg = -1;
		}
	}
    void selectAll(){
        if(null != objContainer){
            UICheckbox[] items = objContainer.GetComponentsInChildren<UICheckbox>();
            foreach(UICheckbox btn in items){
                if(null != btn && btn.transform.parent.gameObject.name.StartsWith(TAG_ITEM)){
                    btn.isChecked = true;
                }
            }
        }
    }
    void selectAll2(){
        if(null != objContainer){
            UICheckbox[] items = objContainer.GetComponentsInChildren<UICheckbox>();
            foreach(UICheckbox btn in items){
                if(null != btn && btn.transform.parent.gameObject.name.StartsWith(TAG_ITEM)){
                    btn.isChecked = false;
                }
            }
        }
    }
    public void ShanChuOnClick(){
        MailInfo mailinfo = MailInfo.getInstance();
        var list = mailinfo.m.mail;
        int count = list.Count;
        string mids = string.Empty;
        int index = 0;
        UICheckbox[] items = objContainer.GetComponentsInChildren<UICheckbox>();
        foreach (UICheckbox item in items) {
            // The checkbox index doubles as the mail index, so the n-th checkbox under the
            // container must belong to the n-th mail in the list.
            MailItem obj = list[index];
            if (null != item && item.transform.parent.gameObject.name.StartsWith(TAG_ITEM) && item.isChecked) {
                // Ids collect as a comma-terminated list such as "3,8,". With nothing ticked, an
                // empty string is sent.
                mids += obj.id + ",";
            }
            index++;
        }
        DParserLetter.getInstance().handler += cmdCallBack;
        CMDMail.cmdMailDelete(mids);
    }
    public void GengXinShuJu(){
        switch (a) {
            case 10:
                DParserLetter.getInstance().handler += cmdCallBack;
                // Tab 10 asks for page 1 of 20 with 1 as the first argument; 20 and 30 map to 2
                // and 3 in the same way.
                CMDMail.cmdMailInit(1,1,20);
                break;
            case 20:
                DParserLetter.getInstance().handler += cmdCallBack;
                CMDMail.cmdMailInit(2,1,20);
                break;
            case 30:
                DParserLetter.getInstance().handler += cmdCallBack;
                CMDMail.cmdMailInit(3,1,20);
                break;
        }
    }
}
