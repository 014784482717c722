/*
 * Shows a page of mails as rows built from the shared MailInfo, with a select-all checkbox and a
 * delete button. Rows are cloned from objListItem and named "email" plus the mail id, and that
 * prefix is how later clearing and ticking find them again. Deleting and reloading send requests
 * through CMDMail and hook cmdCallBack onto DParserLetter's handler. The callback only records the
 * reply code in the static rfalg, and Update acts on it on a later frame: it reloads after a
 * delete and rebuilds the rows once a page arrives.
 */
using UnityEngine;
using System;using System.Text;public class QuanBu:MonoBehaviour{ public const string TAG_ITEM = "email"; public UICheckbox Checkbex; public GameObject objContainer, objListItem, QuanBu_List; private bool b = false; public QuanBu(){}
	const int F_UPDATE_PAGE = 45100;static int rfalg = -1;static string reason = string.Empty;const int F_DELTE_OK = 45106; void Start () {setTitleLabel();}
	public void adapterLcd() {
		float w = (float)Screen.width / 800f;
		// The aspect ratio is rounded to two decimals before the exact comparisons. 960x640 gives
		// 1.5 and takes the adjusting branch, while 800x480 gives 1.67 and matches no branch,
		// leaving the layout as it is.
		float scale = (float)Screen.width / (float)Screen.height;
		scale = float.Parse(scale.ToString("0.00"));
		if(scale == 1.6f){
		}else if(scale == 1.5f){
			QuanBu_List.transform.localPosition = new Vector3(-65.0f, 65.0f, 0.0f);
			UIPanel panel = QuanBu_List.GetComponent<UIPanel>();
			panel.clipRange = new Vector4(panel.clipRange.x, panel.clipRange.y, 550.0f, 260.0f);
			panel = null;
			objContainer.transform.localScale = new Vector3(0.8f,0.8f,1f);
		}else if(scale == 1.33f){
		}
	}
	public void setData() {
		setListAdapter();
	}
	public void setPosition() {
		// Resets the clip and position to defaults first, so the 1.5 adjustment in adapterLcd is
		// applied on top of them each time.
		QuanBu_List.GetComponent<UIPanel>().clipRange = new Vector4(130, -100, 600, 320);
		QuanBu_List.transform.localPosition = new Vector3(-65.64575f, 112.6215f, 0);
		adapterLcd();
	}
	public void setMailDetail(MailItem item) {
	}
	public void clearListItems() {
		if(null != objContainer && objContainer.transform.childCount > 0){
			UIButton[] items = objContainer.GetComponentsInChildren<UIButton>();
			foreach(UIButton btn in items){
				if(null != btn && btn.transform.parent.gameObject.name.StartsWith(TAG_ITEM)){
					// Removes the whole row that owns the button, not just the button. Unity
					// defers Destroy to the end of the frame, so rows cleared here still exist
					// until then.
					UnityEngine.Object.Destroy(btn.transform.parent.gameObject);
				}
			}
		}
	}
	void setListAdapter() {
		clearListItems();
		float beginPointX = 30.0024f;
		float baginPointY = -23.85188f,dx,dy;
		float gridwidth = beginPointX;
		float gridheigt = -76.00491f;
		// dx is 0, so every row shares one x, and dy is -52.15303. Row 2 therefore lands at y =
		// -23.85188 + 2 * -52.15303 = -128.15794.
		dx = gridwidth-beginPointX;dy = gridheigt-baginPointY;
		MailInfo mailinfo = MailInfo.getInstance();
		if(mailinfo == null || mailinfo.m == null || (object)mailinfo.m.mail == null){
			return;
		}
		var list = mailinfo.m.mail;
		int count = list.Count;
		for(int i= 0;i<count;i++){
			MailItem item = list[i];
			if(item != null){
				GameObject obj = Instantiate(objListItem) as GameObject;
				obj.SetActive(true);
				obj.transform.parent = objContainer.transform;
				obj.name = TAG_ITEM + item.id;
				int r = i % 1;
				int c = i;
				obj.transform.localPosition = new Vector3(beginPointX + 0 * dx, baginPointY + c * dy, -80);
				obj.transform.localScale = new Vector3(0.9f,1,1);
				setItem(obj,item);
				int temp =count-1;
				// Marks the rows as built. If the header checkbox is unticked, the next Update
				// sees b true, unticks every row and sets b back to false.
				if(i == temp){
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
					case "Label_BiaoTi": label.text = string.Empty + itemdat.title; 
					    // A read value of 1 draws the text in mid grey; any other value keeps the
					    // prefab's color.
					    if(itemdat.read==1){
					        label.color = new Color(0.5f,0.5f,0.5f,1);
					    }
					    break;
					case "Label_FaXinRen": label.text = itemdat.fromname; 
					    if(itemdat.read==1){
					        label.color = new Color(0.5f,0.5f,0.5f,1);
					    }
					    break;
					case "Label_LeiXing": label.text = MailItem.LeiaXing(itemdat.type);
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
		// Unsubscribes before anything else, so each subscription handles exactly one reply.
		// ShanChuOnClick and GengXin add it again for each request.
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
		// b tracks the header checkbox, so selectAll or selectAll1 runs once per change instead of
		// every frame.
		if (!b && Checkbex.isChecked) {
			selectAll();
			b = true;
		}
		if (b && !Checkbex.isChecked) {
			selectAll1();
			b = false;
		}
		if(rfalg == F_DELTE_OK)
		{
			rfalg = -1;
			GengXin();
		}
		if(rfalg == F_UPDATE_PAGE)
		{
			rfalg = -1;
			setListAdapter();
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
    void selectAll1(){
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
            // Checkboxes are paired with mails by position: the index advances for every checkbox
            // found, so the n-th checkbox must belong to the n-th mail.
            MailItem obj = list[index];
            if (null != item && item.transform.parent.gameObject.name.StartsWith(TAG_ITEM) && item.isChecked) {
                // Ids are joined with a trailing comma, so mails 12 and 15 give "12,15,". With
                // nothing ticked, an empty string is sent.
                mids += obj.id + ",";
            }
            index++;
        }
        DParserLetter.getInstance().handler += cmdCallBack;
        CMDMail.cmdMailDelete(mids);
    }
    public void GengXin(){
        DParserLetter.getInstance().handler += cmdCallBack;
        CMDMail.cmdMailInit(0,1,20);
    }
}
