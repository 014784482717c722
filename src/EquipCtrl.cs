/*
 * Drives an equipment screen. Button handlers and static request helpers attach cmdCallBack to the
 * DParserGeneral handler and send a CMDGeneral request. cmdCallBack detaches itself and stores the
 * reply code in the static rfalg. Update checks rfalg every frame, resets it to -1, and then
 * either refreshes the equipment list, redraws the hero's slots or shows a tip. setData and
 * setCenterBotton fill the slot sprites and detail labels, pick a default item when none is
 * selected, and move the install button along z according to the level requirement. State is
 * shared through static fields here and in ClickEquipmentItem and ClickEquipUi, and rfalg holds a
 * single value at a time.
 */
using UnityEngine;


public class EquipCtrl : MonoBehaviour
{

	public GameObject objEquipItem;
	public GameObject objEquipDetal;

	UILabel labelLevelLimit;

	Vector3 oldScale;

	/// <summary>
	/// Reply codes compared with the first argument of cmdCallBack. Each is also a possible value
	/// of rfalg, which is -1 when nothing is pending and 1 after an error reply.
	/// </summary>
	private const int F_EQUIP_TYPE_OK = 0X9926;
	private const int F_CLICKED_GENERAL = 0X9920;
	private const int F_INSTALL_OK = 0X9921;
	private const int F_UNINSTALL_OK = 0X9922;
	private const int F_UNINSTALL_ALL_OK = 0X9923;

	/// <summary>
	/// Written by the static cmdCallBack and consumed in Update. Being static, a reply reaches
	/// whichever EquipCtrl instance runs Update next.
	/// </summary>
	static  int rfalg = -1;
	static  string reason = System.String.Empty;
	static  int timeCounter = -1;

	/// <summary>
	/// Must be greater than 0 before any install or uninstall request is sent. setCenterBotton may
	/// overwrite it with the generalid returned by getGeneralByClickedIndex.
	/// </summary>
	public static int clickedGeneralID = -1;   // 武将位置  从下标1开始


	// Use this for initialization
	void Start ()
	{
		setTitleLabel();

	}

	/// <summary>
	/// Does nothing when the common tip object is missing or msg is null or empty. Otherwise it
	/// passes msg with empty strings and null for the other arguments.
	/// </summary>
	void showTips (string msg)
	{
		if (null != MainCityControl.objCommonTips) {
			if (msg != null && msg.Length > 0) {
				UICommonTip uict = MainCityControl.objCommonTips.GetComponent<UICommonTip> ();
				uict.setTipUIVisble (System.String.Empty, System.String.Empty + msg,null);
			}
		}
	}

	/// <summary>
	/// The handler is attached before sending, so a reply that arrives right after the request
	/// finds cmdCallBack subscribed.
	/// </summary>
	public static void cmdGetEquipmentByType (int type)
	{
		DParserGeneral.getInstance ().handler += new DParserGeneral.DParserHandler (cmdCallBack);
		CMDGeneral.cmdEquipmentListByType (type);
	}
	
	public static void cmdClickGeneral (int generalid)
	{
		DParserGeneral.getInstance ().handler += new DParserGeneral.DParserHandler (cmdCallBack);
		// Stored before the request so that Update can highlight this hero in the list when the
		// reply arrives.
		clickedGeneralID = generalid;  
		CMDGeneral.cmdClickEquipmentGeneral (generalid);
	}
	
	
	/// <summary>
	/// Detaches itself on every call, so each request must attach it again first. h selects which
	/// code lands in rfalg, and unlisted codes leave rfalg unchanged. When r is 1, rfalg becomes 1
	/// and obj is cast to the reason string, overriding any code set above. Example: h =
	/// F_INSTALL_OK with r = 1 ends with rfalg = 1, so Update shows a tip instead of refreshing.
	/// </summary>
	public static void cmdCallBack (int h, int r, object obj)
	{
		Debug.Log ("    cmdCallBack   " + h + "   r:" + r);
		DParserGeneral.getInstance ().handler -= new DParserGeneral.DParserHandler (cmdCallBack);
		if (h == F_EQUIP_TYPE_OK) {
			rfalg = F_EQUIP_TYPE_OK;
		}

		if (h == F_CLICKED_GENERAL) {
			rfalg = F_CLICKED_GENERAL;
		}
		if (h == F_INSTALL_OK) {
			rfalg = F_INSTALL_OK;
		}
		if (h == F_UNINSTALL_OK) {
			rfalg = F_UNINSTALL_OK;
		}
		if (h == F_UNINSTALL_ALL_OK) {
			rfalg = F_UNINSTALL_ALL_OK;
		}

		if (r == 1) {
			rfalg = 1;
			reason = (string)obj;
		}
		
	}

	
	void clickBtnInstallEquip ()
	{

		Debug.Log ("  安装装备  clickedGeneralID:" + clickedGeneralID + "    clickedEquipID: " + ClickEquipmentItem.clickedEquipID);

		// Sends nothing unless both ids are positive, so the -1 defaults block the request.
		if (ClickEquipmentItem.clickedEquipID > 0 && clickedGeneralID > 0) { 
			DParserGeneral.getInstance ().handler += new DParserGeneral.DParserHandler (cmdCallBack); 
			CMDGeneral.cmdEquipInstall (ClickEquipmentItem.clickedEquipID, clickedGeneralID);

		} else {
		}
	}
	
	
	void clickBtnUnstallEquip ()
	{
		Debug.Log ("  卸载装备 clickedGeneralID:" + clickedGeneralID 
		           + "    clickedEquipID: " + ClickEquipmentItem.clickedEquipID 
		           + "   equipmentClickedType:" + ClickEquipUi.equipmentClickedType);
		
		int eid = ClickEquipmentItem.clickedEquipID;
		// With no list item picked, falls back to the storeid of the item the hero wears in the
		// currently clicked slot type.
		if (eid <= 0) {
			Equipment e = GeneralEquipInfo.getInstance ().getEquipmentByType (ClickEquipUi.equipmentClickedType);
			if (e != null)
				eid = e.storeid;
		}
		if (eid > 0 && clickedGeneralID > 0) {
			DParserGeneral.getInstance ().handler += new DParserGeneral.DParserHandler (cmdCallBack);
			CMDGeneral.cmdEquipUNInstall (eid, clickedGeneralID);
		}
	}
	
	
	void clickBtnUnstallAllEquip ()
	{
		
		Debug.Log ("  ALL卸载装备 clickedGeneralID:" + clickedGeneralID + "    clickedEquipID: " + ClickEquipmentItem.clickedEquipID);

		// Needs only a positive hero id; no equipment id is checked.
		if (clickedGeneralID > 0) {
			DParserGeneral.getInstance ().handler += new DParserGeneral.DParserHandler (cmdCallBack); 
			CMDGeneral.cmdEquipUNInstallAll (clickedGeneralID);
		}
	}

	
	// Update is called once per frame
	
	void Update ()
	{
		
		// Reply to a list-by-type request. The list selection is cleared to -1, and the list held
		// by the subPanelGeneral-tagged object is rebuilt.
		if (rfalg == F_EQUIP_TYPE_OK) {
			rfalg = -1;
			
			ClickEquipmentItem.clickedEquipID = -1;
			
			GameObject objSubPageList = GameObject.FindGameObjectWithTag ("subPanelGeneral");
			General20 goldGeneral = objSubPageList.GetComponent<General20> ();
			
			
			CtrlEquipList cel = goldGeneral.objEquipList.GetComponent<CtrlEquipList> ();
			
			cel.setListAdapter ();
			
			//  装备列表 
			
		}
		
		// Reply to a hero click. Redraws the slot sprites and updates the hero list background for
		// clickedGeneralID.
		if (rfalg == F_CLICKED_GENERAL) {
			rfalg = -1;
			setGeneralEquipItem ();
			
			
			GameObject objSubPageList = GameObject.FindGameObjectWithTag ("subPanelGeneral");
			General20 goldGeneral = objSubPageList.GetComponent<General20> ();
			
			CtrlGeneralList cel = goldGeneral.Hero_List.GetComponent<CtrlGeneralList> ();
			cel.updateGeneralListBackground (clickedGeneralID);
			
			
		}
		// After any install or uninstall, requests the list again for the clicked slot type,
		// falling back to EquipmentDto's type when none is clicked. Only types 1 to 7 are sent;
		// other values are logged. Example: equipmentClickedType 0 with an EquipmentDto type of 3
		// sends type 3. Its reply is later handled by the F_EQUIP_TYPE_OK branch.
		if (rfalg == F_INSTALL_OK || rfalg == F_UNINSTALL_OK || rfalg == F_UNINSTALL_ALL_OK) {
			rfalg = -1;
			
			int stype = ClickEquipUi.equipmentClickedType;
			if (stype <= 0) {
				stype = EquipmentDto.getInstance ().getEquipType ();		
			}
			if (stype > 0 && stype <= 7) {
				cmdGetEquipmentByType (stype);
				
				
			} else {
				Debug.Log (" error  equipmentClickedType:" + ClickEquipUi.equipmentClickedType + "  equiptype:" + stype);
			}
			
			//  装备列表 
			setGeneralEquipItem ();
		}
		
		if (rfalg == F_UNINSTALL_OK) {
			rfalg = -1;

		}
		
		
		if (rfalg == F_UNINSTALL_ALL_OK) {
			rfalg = -1;

		}
		
		
		// Error reply: shows the reason string stored by cmdCallBack as a tip.
		if (rfalg == 1) {
			rfalg = -1;
			showTips (System.String.Empty + reason);
		}
		
		
		if (timeCounter >= 0) {
			
		}
		
	}
	
	/// <summary>
	/// Sets fixed captions on child labels, chosen by each label's object name. Labels with other
	/// names keep their text.
	/// </summary>
	void setTitleLabel ()
	{
		UILabel[] ulAry = gameObject.GetComponentsInChildren<UILabel> ();	
		foreach (UILabel ful in ulAry) {
			setTitleLabel (ful);
		}
		ulAry = null;
	}
	void setTitleLabel (UILabel label)
	{
		// [ffffff] is an NGUI colour tag that makes the text after it white.
		string colFFFFFF = "[ffffff]";
		switch (label.gameObject.name) {
		case "Label_wujiang": 
			label.text = colFFFFFF + "英雄列表"; 
			break;
		case "Label_Item":
			label.text = "全卸"; 
			break;
		case "Label_Item2": 
			label.text = "卸载"; 
			break;
		case "Label_zhuangBei": 
			label.text = "装备"; 
			break;
		case "Label_WuQiAtt1": 
			label.text = colFFFFFF + "名称:"; 
			break;
		case "Label_WuQiAtt2":
			label.text = colFFFFFF + "等级:"; 
			break;
		case "Label_WuQiAtt3": 
			label.text = colFFFFFF + "英雄:"; 
			break;
		case "Label_WuQiAtt4": 
			label.text = colFFFFFF + "主属:"; 
			break;
		case "Label_WuQiAtt5": 
			label.text = colFFFFFF + "副属:"; 
			break;
				
				

		}
		
		colFFFFFF = null;
	}
	
	/// <summary>
	/// Parses a GeneralEquipInfo from a local text resource through CaltenoJson, installs it as the
	/// shared instance and logs it.
	/// </summary>
	void test ()
	{
		System.Text.StringBuilder sb = CaltenoFile.readTextASStringBuilder ("39205");
		GeneralEquipInfo ge = CaltenoJson.ToObject<GeneralEquipInfo> (sb.ToString ());
		GeneralEquipInfo.setInstance (ge);
		Debug.Log (GeneralEquipInfo.getInstance ().tolog ());
		
	}
	/// <summary>
	/// Redraws the hero slots, then chooses what the detail panel shows. When no item is selected
	/// (id below 0), it picks the first item the hero wears and marks it as equipped. Failing that,
	/// it picks the first EquipmentDto item. With neither, it clears the panel and shows a toast.
	/// When an id is already selected, the panel is cleared.
	/// </summary>
	public void setData ()
	{
		//  英雄
		setGeneralEquipItem ();
		// 中间按钮
		GeneralEquipInfo ge = GeneralEquipInfo.getInstance ();
		if (ClickEquipmentItem.clickedEquipID < 0 && ge != null && ge.m != null && ge.m.equip.Count > 0) {
			Equipment e = ge.m.equip [0];
			ClickEquipmentItem.clickedEquipID = e.storeid;
			setCenterBotton (e, true);
			
			
		} else
		if (ClickEquipmentItem.clickedEquipID < 0) {
			EquipmentDto eqdto = EquipmentDto.getInstance ();
			if (eqdto != null && eqdto.m != null && eqdto.m.equipdto != null && eqdto.m.equipdto.Count > 0) {
				
				Equipment e = eqdto.m.equipdto [0];
				ClickEquipmentItem.clickedEquipID = e.storeid;
				setCenterBotton (e, false);
				
			} else {
				setCenterBotton (null,false);
				GameObject obj = GameObject.FindGameObjectWithTag ("labeltoast");
				ToastLabel tl = obj.GetComponent<ToastLabel> ();
				tl.startToastChat ("无装备,赶紧到商铺买几样吧!");
			}
		}else
		{
			setCenterBotton (null,false);
			
		}
	}
	
	/// <summary>
	/// Each child sprite named equ plus a number takes that number as its slot type. It also takes
	/// the next entry of dealGeneralEquips as its flag, so flags are matched to sprites in
	/// GetComponentsInChildren order. Flag 1 shows the worn item's picture, or the sprite equ plus
	/// the 1-based match count when no item is found. Any other flag shows icon_kuan. Example: the
	/// third match, named equ5, with flag 1 and no item gets sprite equ3.
	/// </summary>
	void setGeneralEquipItem ()
	{
		
		if (null != objEquipItem && null != GeneralEquipInfo.getInstance () && null != GeneralEquipInfo.getInstance ().m) {
			//  中下布局
			GeneralEquipInfo ge = GeneralEquipInfo.getInstance ();
			int[] ary = ge.m.dealGeneralEquips ();  // 顺序是 武 防 靴 饰 甲 御 犀
			UISprite[] usAry = objEquipItem.GetComponentsInChildren<UISprite> ();
			int index = 0;
			for (int i=0; i<usAry.Length; i++) {    //  圆圈
				UISprite us = usAry [i];
				if (us.gameObject.name.StartsWith ("equ")) {
					string sEquipType = us.gameObject.name.Substring ("equ".Length);
					// int.Parse throws if the text after equ is not a number.
					int type = int.Parse (sEquipType);
					int typeflag = ary [index];
					index++;
					if (typeflag == 1) {
						Equipment e = ge.getEquipmentByType (type);
						if (e != null) {
							us.spriteName = e.pic;
						} else {
							us.spriteName = "equ" + ((int)(index));
						}
						
					} else {
						us.spriteName = "icon_kuan";
					}
					
				}
				
			}
			index = 0;
			
		}
		
	}
	
	/// <summary>
	/// Fills the five detail labels, found by name, with equ's data in its quality colour, or
	/// clears them when equ is null. It also remembers the level-limit label and its scale for
	/// labelScaleAnimationFinished. The Button_Install object is then placed on z: it stays at
	/// 999999 for a worn item.
	/// </summary>
	public void setCenterBotton (Equipment equ, bool isGeneralEquip)
	{
		if(null == equ)
		{
			Debug.LogWarning(" setCenterBotton   equ NULL ,in EquipCtrl.cs");
		}
		//  中间文字
		if (null != objEquipDetal) {
			
			string sColor = string.Empty;
			if (equ != null) {
				sColor = "[" + GoodEquip.getStringColorOfEquipByQuality (equ.quality) + "]";     //  装备颜色
			} else {
				sColor = "[ffffff]";
			}
			
			UILabel[] ulAry = objEquipDetal.GetComponentsInChildren<UILabel> ();
			
			foreach (UILabel ul in ulAry) {
				switch (ul.gameObject.name) {
				case "Label_Var1": 
					if (null != equ && isGeneralEquip) {
						ul.text = sColor + equ.equipname + "   已装备"; 
					} else if (null != equ) {
						ul.text = sColor + equ.equipname;
						
					} else {
						ul.text = System.String.Empty;
					}
					break;
				case "Label_Var2":
					if (null != equ) {
						ul.text = sColor + equ.equipstagename + equ.equiplevel + "星"; 
					} else {
						ul.text = System.String.Empty;
					}
					break;
				case "Label_Var3": 
					if (null != equ) {
						ul.text = sColor + string.Format ("{0}级以上可装备", equ.equiplimitlv); 
					} else {
						ul.text = System.String.Empty;
					}
					
					labelLevelLimit = ul;
					oldScale = ul.transform.localScale;
					break;
					
				case "Label_Var4": 
					if (null != equ) {
						// Any + inside attribute is removed because one is already placed after
						// the attribute name; a null attribute shows a space.
						ul.text = sColor + Equipment.getMainAttrDes (equ.equiptype) + "+" 
							+ (equ.attribute != null ? equ.attribute.Replace ("+", System.String.Empty) : " ");
					} else {
						ul.text = System.String.Empty;
					}
					break;
				case "Label_Var5": 
					if (null != equ) {
						ul.text = sColor + "生命+" + equ.hp;
					} else {
						ul.text = System.String.Empty;
					}
					break;
				}
			}
			
			UIButton[] uiBtnAry = objEquipDetal.GetComponentsInChildren<UIButton> ();
			foreach (UIButton btn in uiBtnAry) {
				if (null != btn && btn.gameObject.name == "Button_Install") {
					Vector3 pos = btn.gameObject.transform.localPosition;
					int z = 999999;
					if (isGeneralEquip) {   //  是右边的卸载按钮
						z = 999999;
						
					} else {           //  是左边的安装按钮
						// Maps the stored click value to a hero and replaces clickedGeneralID with
						// that hero's generalid, which later install requests then use.
						EquGeneral eg = GeneralEquipInfo.getInstance ().getGeneralByClickedIndex (clickedGeneralID);
						if (null != eg) {
							clickedGeneralID = eg.generalid;
						}
						if (equ != null && eg != null) {
							Debug.Log (equ.generalname + "  当前英雄： " + (eg != null ? eg.tolog () : "NULL"));
						}
						
						if (null != eg) {
							// Example: equiplimitlv 20 with generallevel 25 moves the button to z
							// 0. With generallevel 15 it stays at 999999 and timeCounter becomes
							// 0.
							if (null != equ && equ.equiplimitlv <= eg.generallevel) {
								z = 0;
							} else {
								timeCounter = 0;
								Debug.Log ("               不能安装 武装饰级别不够   ");
								if (null == labelLevelLimit) {
									Debug.Log ("               labelLevelLimit NULL   ");
								}
							}
						}
						
					}
					
					btn.gameObject.transform.localPosition = new Vector3 (pos.x, pos.y, z);
				}
			}
			
			
		}
		
	}

	/// <summary>
	/// Restores the level-limit label to the scale saved in setCenterBotton, with z set to 1.
	/// </summary>
	void labelScaleAnimationFinished()
	{
		Debug.Log ("               labelScaleAnimationFinished   ");
		if (null == labelLevelLimit) {
			Debug.Log ("               labelLevelLimit NULL   ");		
		}
		labelLevelLimit.gameObject.transform.localScale = new Vector3(oldScale.x, oldScale.y, 1f);
		
	}
	

}
