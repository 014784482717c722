/*
 * Opens one mail from the list in a detail panel. OnClick takes the mail id from the parent
 * object's name and fills the panel labels from MailInfo. For unread mail it sends a read command.
 * The reply comes through cmdCallBack, which only sets a static flag, and Update acts on that flag
 * on a later frame by refreshing whichever list Letter.itemid selects.
 */
using UnityEngine;

public class ClickXinJianItem : MonoBehaviour {
    private const int F_UPDATE_READ = 45102;
	public GameObject WanJiaPrefabs;
    public GameObject QuanBuPrefabs;
	public GameObject _target;
	private static int m = 0;
	public static int id;

    /// <summary>
    /// Shared by every instance, so whichever item's Update runs first handles the reply.
    /// </summary>
    static int rfalg = -1;

    static string reason = string.Empty;

    void Update()
    {
        // Only the read-reply value triggers work here. Letter.itemid 3 means the XinJian list is
        // showing, and any other value refreshes QuanBu.
        if (rfalg == F_UPDATE_READ)
        {
            rfalg = -1;
            if (Letter.itemid == 3)
            {
                XinJian xl = WanJiaPrefabs.GetComponent<XinJian>();
                xl.GengXinShuJu();
            }
            else
            {
                QuanBu qb = QuanBuPrefabs.GetComponent<QuanBu>();
                qb.GengXin();
            }
        }
    }

    void cmdCallBack(int h, int r, object obj)
    {
        // Unsubscribes first so one request gets one callback. An r of 1 overwrites the read flag,
        // so Update then does nothing.
        DParserLetter.getInstance().handler -= cmdCallBack;
        Debug.Log("    cmdCallBack   " + h + "   r:" + r);
        if (h == F_UPDATE_READ)
        {
            rfalg = F_UPDATE_READ;
        }
        if (r == 1)
        {
            rfalg = 1;
            reason = (string)obj;
        }
    }

	public void OnClick(){
		_target.SetActive(true);
        m = 1;
		try{
			// The parent name is "email" plus the id, so "email7" gives 7. A shorter name or a
			// non-number throws and falls back to id 0.
			string objName = this.gameObject.transform.parent.name.Substring(("email").Length);
			id = int.Parse(objName);
			objName = null;
		}catch(System.Exception e){
			id = 0; 	
		}
		
		MailItem mailItem = MailInfo.getInstance().getItemRankMail(id);
		// With no matching mail the panel that was just shown is hidden again.
		if(mailItem == null){  //表示邮件没有取到	
			_target.SetActive(false);
			return ;	
		}
		
		UILabel[] Label = _target.GetComponentsInChildren<UILabel>();
		foreach(UILabel _l in Label){
			switch(_l.gameObject.name){
			case "VLabel_FaXinRen":
				_l.text = mailItem.fromname;
				break;
			case "VLabel_ShiJian":
				_l.text = mailItem.time;
				break;
			case "VLabel_ZhuTi":
				_l.text = "       " + mailItem.title;
				break;
			case "VLabel_NeiRong":
				_l.text = mailItem.content;
				break;
			case "LabelDelete":
				_l.text = "删除";
				break;
			case "LabelAnswer":
				_l.text = "回复";
				break;
			case "Label_FaXinRen":
				_l.text = "发信人";
				break;
			case "Label_ShiJian":
				_l.text = "时间";
				break;
			case "Label_ZhuTi":
				_l.text = "主题";
				break;
			}
		}
		Label = null;
        // Subscribing before sending lets the reply reach cmdCallBack.
        if (mailItem.read == 0)
        {
            DParserLetter.getInstance().handler += cmdCallBack;
            CMDMail.cmdMailRead(id);
        }
	}
}
