/*
 * Builds and runs a cooldown panel. It collects cooldown entries from player, impose and city data
 * into the static cdData list, lays them out as a two-column grid of cloned items, and ticks their
 * timers once a second. A click on an item resolves the entry from the item's object name and
 * sends a cost request. The server reply reaches the static cmdCallBack, which only stores a
 * result code in rflag; Update then shows a confirm tip, and confirming it sends the clear or
 * add-queue command. The final reply makes Update patch local cooldown fields and rebuild the
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CDControl : MonoBehaviour, UICommonListener
{
	private const bool IS_CD_DEBUG = true;//调试信息开关
	public GameObject parent;
	public GameObject Item;
	/// <summary>
	/// Shared by the static click path and the panel instance. Every setData call replaces it with
	/// a new list, so entries looked up before a rebuild are no longer in it.
	/// </summary>
	public static List<CDPannelEntity> cdData;
	public const string TAG_ITEM = "cditem";
	string LABEL_NAME = "Label_Nme";
	string LABEL_CDTIME = "Label_time";
	string SP_NAME = "cd_icon";
	string SP_NAME_ADD_POS = "Background";
	/// <summary>
	/// Each code is sent as a request head and matched again as the reply head in cmdCallBack, then
	/// stored in rflag for Update to act on.
	/// </summary>
	private	const int F_GETCDCOST_OK = 11300;
	private	const int F_CLEAR_CD_OK = 11301;
	private	const int F_GET_ADDPOS_COST_OK = 11303;
	private	const int F_ADDPOS_OK = 11304;
	/// <summary>
	/// Last cost returned by the server. Update sets it back to -1 after a confirm tip and shows no
	/// tip while it is negative.
	/// </summary>
	public static int cost;
	/// <summary>
	/// Handoff from cmdCallBack to Update: 0 at start, -1 once consumed, 1 for an error reply
	/// carrying reason, otherwise one of the F_ codes.
	/// </summary>
	static int rflag;
	
	/// <summary>
	/// Holds either a cooldown type (above 1000) or a building cid, as parsed from the item name,
	/// so doConfirm and the clear reply can find the same entry again.
	/// </summary>
	public static int clickedCidOrType = -1;
	static string reason = string.Empty;
	// Use this for initialization
	void Start ()
	{
		setData ();
	}
	void OnDestroy ()
	{
		CMDMainCity.cmd11102 ();
		CMDMainCity.cmdUpdate12200 ();
		
	}
	/// <summary>
	/// 点击 所有操作的时候都调用此方法
	/// </summary>
	/// <param name="tempcidOrType">缓存被点击的类型 或者 建筑的cid.</param>
	public static void cmdGetClearCostStub (int tempcidOrType)
	{
		//点击以后取得cd消除花费
		if (tempcidOrType >= 0) {
			// Negative ids are ignored. The add-queue entry (type 1024) goes straight to a cost
			// request. Other entries need remaining time and send their whichcd and cid. The
			// callback is subscribed just before sending and removes itself on the next reply.
			CDPannelEntity ce = getCDPannelEntity (tempcidOrType);
			if (ce != null) {
				UnityEngine.Debug.Log (" CDControl.cs   cmdGetClearCostStub        ce:" + ce.tolog ());
				//点击以后
				if (ce.type == 1024) {
					//--------建筑队列处理
					clickedCidOrType = tempcidOrType;
					DParserUser.getInstance ().handler += cmdCallBack;
					cmdGetAddCDPositionCost ();
				} else {
					//建筑队列没处理的
					if (ce.cdtime <= 0) {
						showTips ("冷却时间已经为0", null);
						return;
					}
					clickedCidOrType = tempcidOrType;
					DParserUser.getInstance ().handler += cmdCallBack;
					cmdGetCDCost (ce.whichcd, ce.cid);
				}				
			} else {
				UnityEngine.Debug.Log (" CDControl.cs     cmdGetClearCostStub        ce  NULL");
			}
		}
	}
	private static void showTips (string msg, UICommonListener listener)
	{
		// Does nothing when the shared tip object or its UICommonTip is missing. Update passes
		// this panel as listener for the two confirm tips and null for plain notices.
		if (null != MainCityControl.objCommonTips) {
			UICommonTip commonUI = MainCityControl.objCommonTips.GetComponent<UICommonTip> ();
			if (null != commonUI) {
				UICommonTip.FLAG = GameSetting.state;
				commonUI.setTipUIVisble (string.Empty, " " + msg, listener);
			}
		}
	}

	public void doConfirm (int flag, object obj)
	{
		UnityEngine.Debug.Log ("  doConfirm  h:" + flag);

		// Looks up the clicked id again in the current cdData, which may have been rebuilt since
		// the click. The callback must be subscribed again because cmdCallBack unsubscribed after
		// the cost reply.
		CDPannelEntity ce = getCDPannelEntity (clickedCidOrType);
		if (ce != null) {
			UnityEngine.Debug.Log ("          " + ce.tolog ());
			
			if (ce.type == 1024) {
				//--------建筑队列处理
				DParserUser.getInstance ().handler += cmdCallBack;
				cmdAddCDPosition ();
			} else {
				//建筑队列没处理的
				if (ce.cdtime <= 0) {
					showTips ("操作错误,冷却时间已经为0", null);
					return;
				}
				DParserUser.getInstance ().handler += cmdCallBack;
				cmdClearCD (ce.whichcd, ce.cid);
			
			} 
		}
	
	}

	public void doCancel ()
	{
	}

	public static void cmdCallBack (int h, int r, object obj)
	{
		UnityEngine.Debug.Log ("  cmdCallBack  h:" + h);
		
		// Unsubscribes on the first reply whatever its head is, then only records the outcome;
		// dialogs and rebuilds happen later in Update. An r of 1 overrides any head-based flag
		// with 1 and takes obj as the error text. For example, a cost reply with r 1 sets cost to
		// 1 but then rflag to 1, so Update shows the reason instead of a confirm tip.
		DParserUser.getInstance ().handler -= cmdCallBack;
		if (h == F_GETCDCOST_OK) {
			cost = r;
			rflag = F_GETCDCOST_OK;
		}
		if (h == F_CLEAR_CD_OK) {
			rflag = F_CLEAR_CD_OK;
		}
		
		if (h == F_GET_ADDPOS_COST_OK) {
			cost = r;
			rflag = F_GET_ADDPOS_COST_OK;
		}
		
		if (h == F_ADDPOS_OK) {
			rflag = F_ADDPOS_OK;
		}
		
		if (r == 1) {
			rflag = 1;
			reason = (string)obj;
		}
	}
	
	void Update ()
	{
		//---改变cost和tip,显示
		if (rflag == F_GETCDCOST_OK) {
			// Each branch resets rflag first so its action runs once per reply. Only one branch
			// can match a given rflag value.
			rflag = -1;
			if (cost >= 0) {
				showTips (string.Format("您确定花费[7070ff]{0}钻石[-]将等待时间清零么?",cost ), this);
				
			}
			cost = -1;
		}
		if (rflag == F_GET_ADDPOS_COST_OK) {
			rflag = -1;
			if (cost >= 0) {
				showTips (string.Format("您确定花费[7070ff]{0}钻石[-]增加一个建筑队列么?",cost ), this);
			}
			cost = -1;	
		}
		if (rflag == F_ADDPOS_OK) {
			rflag = -1;
			cost = 0;	
			// A new building queue changes the entry list, so the list is rebuilt from player
			// data.
			setData ();
		}
		if (rflag == F_CLEAR_CD_OK) {
			rflag = -1;
			// Resets local cooldown fields so the rebuilt list shows the entry as ready without
			// waiting for fresh player data. Type 1032 zeroes lastimposetime, and 1001 and 1008
			// zero the player's counters and mark them usable.
			MainCityControl.updatePlayBaseInfo ();
			cost = 0;	
			PlayerGameData pd = PlayerGameData.getInstance ();
			CDPannelEntity ce = getCDPannelEntity (clickedCidOrType);
			if (ce != null) {
				switch (ce.type) {
				case 1032:
					//征收CD需要特殊处理
					try {
						// The try covers a null anywhere in the chained instances.
						ZhengShouInitInfo.getInstance ().m.imposedto.lastimposetime = 0;
					} catch (Exception) {
						UnityEngine.Debug.LogWarning ("---- ERROR  ZhengShouInitInfo.getInstance().m.imposedto.lastimposetime = 0; ");
					}				
					break;
				case 1001:
					pd.m.player.techcd = 0;	
					pd.m.player.techcdusable = 1;
					break;
				case 1002:
					break;
				case 1008:
					pd.m.player.tokencd = 0;	
					pd.m.player.tokencdusable = 1;
					break;
				case 1016:
	
					break;
				case 1024:
	
					break;
				}
			}
		
			setData ();
		}
		if (rflag == 1) {
			rflag = -1;
			if (reason != null && reason.Length > 0) {
				showTips (reason, null);
			}
			reason = string.Empty;
		}
	}
	
	public void setData ()
	{
		setListAdapter ();
	} 
	
	public static CDPannelEntity getCDPannelEntity (int cidOrType)
	{
		//两个取值方法--建立cid or 取得优先级最高的建筑队列的cd(cid=0)_
		//点击cd条目.可获取原先的cid
		if (cidOrType > 1000)//根据type取
		{
			// Ids above 1000 are types and return the first entry of that type. Smaller ids match
			// only building-queue entries by cid, because the other entries hold cid 0 or -1. For
			// example, 1008 finds the PK entry, and 5 finds the building entry whose cid is 5.
			foreach (CDPannelEntity ce in cdData) {
				if (ce != null) {
					if (ce.type == cidOrType) {
						return	ce;
					}
				}
			}
		} else {//根据cid取
			foreach (CDPannelEntity ce in cdData) {
				if (ce != null) {
					if (ce.type == ICDCostanst.T_BUILDING_UPDATE_CD)//列表中type=1016的cid再判断
					if (ce.cid == cidOrType) {
						return	ce;
					}
				}
			}
		}
		return null;	
	}
	
	//计时器调用的是否需要继续计时----根据当前冷却剩余时间大于1秒
	public bool isCDInvoke ()
	{
		// True when at least one entry still has positive remaining milliseconds. An empty list
		// gives false.
		int tempsize = cdData.Count;
		int tempgt = 0;
		foreach (CDPannelEntity ce in cdData) {
			if (ce != null) {
				if (ce.cdtime > 0) {
					tempgt++;
				}
			
			}
		}
		
		if (tempgt == 0) {
			return false;
		}
		
		if (tempgt > 0) {
			return true;
		}
		
		return false;
	}
	
	private void clearItems ()
	{
		if (null != parent) {
			// Items are found through their UIButton children: the parent of each button is
			// destroyed when that parent's name starts with cditem. This relies on every item
			// holding a UIButton as a direct child.
			UIButton[] btArray = parent.GetComponentsInChildren<UIButton> ();
			foreach (UIButton bt in btArray) {
				if (null != bt) {
					if (bt.transform.parent.gameObject.name.StartsWith (TAG_ITEM)) {
						Destroy (bt.transform.parent.gameObject);
					}
				}
			}
		}
	}
	
	private void setListAdapter ()
	{
		//设置数据
		cdData = createAdapterData ();
		//清除原先的视图
		clearItems ();
		
		// Items form a two-column grid. The column is i%2 times 325 on x and the row is i/2 times
		// -113 on y, so index 3 lands at (325, -113) and index 4 at (0, -226).
		float startX = 0;
		float startY = 0;
		float endX =  325;
		float endY = - 113;
		float stepX = endX - startX;//x轴的step
		float stepY =  endY - startY;//y轴的step
		
		// When createAdapterData returns null, the old items are already cleared and the timer is
		// left as it was.
		if (null == cdData) {
			return;
		}
		int size = cdData.Count;
		if (null != cdData) {
			for (int i = 0; i < size; i++) {
				CDPannelEntity cde = cdData [i];
				if (null != cde) {
					//添加本地数据
					
					GameObject tempGO = Instantiate (Item) as GameObject;
					tempGO.SetActive (true);
					tempGO.transform.parent = parent.transform;
					// The name suffix is the lookup key for clicks and the timer. It is the type
					// for most entries and the cid for building-queue entries.
					tempGO.name = TAG_ITEM + cde.type;
					if (cde.type == ICDCostanst.T_BUILDING_UPDATE_CD) {
						tempGO.name = TAG_ITEM + cde.cid;
					}
					
					int x = i%2;
					int y = i/2;
					tempGO.transform.localScale = new Vector3 (1, 1, 1);
					tempGO.transform.localPosition = new Vector3 (startX +  x * stepX, startY + y * stepY, 0);
					setItemLabel (tempGO, cde);
					setItemSprite (tempGO, cde);
					
				}
			}
			
			// Cancelling first keeps rebuilds from stacking repeating timers. The timer restarts
			// only if some entry is still counting.
			CancelInvoke ();
			if (isCDInvoke ()) {
				InvokeRepeating ("updateCDTime", 1, 1);
			}
		}
		
	}
	

	
	private void setItemLabel (GameObject obj, CDPannelEntity ce)
	{
		if (null != obj && null != ce) {
			UILabel[] labels = obj.GetComponentsInChildren<UILabel> ();
			foreach (UILabel lb in labels) {
				// Only the name and time labels are written. Except for building queues, the time
				// label gets its ready text only below 1000 ms; otherwise its text is left for
				// updateCDTime to fill. Type 1002 writes no text.
				switch (ce.type) {
				case ICDCostanst.T_ZHENSHOU_CD:					
					if (lb.gameObject.name == LABEL_NAME) {
						lb.text = "征收冷却";
					} else if (lb.gameObject.name == LABEL_CDTIME) {
						if (ce.cdtime <= 999) {
							lb.text = "可征收";
						}
					}
					break;
				case ICDCostanst.T_KEJI_UPDATE_CD:
					if (lb.gameObject.name == LABEL_NAME) {
						lb.text = "科技冷却";
					} else if (lb.gameObject.name == LABEL_CDTIME) {
						if (ce.cdtime <= 999) {
							lb.text = "可升级科技";
						}
					}
					break;
				case ICDCostanst.T_SHANDUI_CD:
					break;
				case ICDCostanst.T_PK_CD:
					if (lb.gameObject.name == LABEL_NAME) {
						lb.text = "军令冷却";
					} else if (lb.gameObject.name == LABEL_CDTIME) {
						if (ce.cdtime <= 999) {
							lb.text = "可攻击";
						}
					}
					break;
				case ICDCostanst.T_BUILDING_UPDATE_CD:
					if (lb.gameObject.name == LABEL_NAME) {
						lb.text = "建筑队列";
					} else if (lb.gameObject.name == LABEL_CDTIME) {
						// Building queues show formatted time above 999 ms and the idle text
						// otherwise.
						if (ce.cdtime > 999) {
							lb.text = string.Empty + CDPannelEntity.getTimeByMillSecords (ce.cdtime);
						} else {
							lb.text = "空闲";
						}
					}
					break;
				case ICDCostanst.T_ADD_POS:
					if (lb.gameObject.name == LABEL_NAME) {
						lb.text = "增加建筑队列";
					} else if (lb.gameObject.name == LABEL_CDTIME) {
						lb.text = ("  ");
					}
					break;
				}
				
				
				
				
			}
		}
	}
	
	private void setItemSprite (GameObject obj, CDPannelEntity ce)
	{
		if (null != obj && null != ce) {
			UISprite[] tempSprites = obj.GetComponentsInChildren<UISprite> ();
			
			foreach (UISprite sp in tempSprites) {
				// The SP_NAME sprite gets a per-type icon. The Background sprite changes to the
				// add button only on the add-queue item.
				if (sp.gameObject.name == SP_NAME) {
					switch (ce.type) {
					case ICDCostanst.T_ZHENSHOU_CD:
						sp.spriteName = "cd_icon_zhenshou";
						break;
					case ICDCostanst.T_KEJI_UPDATE_CD:
						sp.spriteName = "cd_icon_keji";
						break;
					case ICDCostanst.T_SHANDUI_CD:
						sp.spriteName = "cd_icon_merchant";
						break;
					case ICDCostanst.T_PK_CD:
						sp.spriteName = "cd_icon_pk";
						break;
					case ICDCostanst.T_BUILDING_UPDATE_CD:
						sp.spriteName = "img_btn_cd";		
						break;
					case ICDCostanst.T_ADD_POS:
						sp.spriteName = "img_btn_cd";
						break;
					}
				} 
				if (sp.gameObject.name == SP_NAME_ADD_POS) {
					int tmp;
					tmp = ce.type;
					if (tmp == ICDCostanst.T_ADD_POS) {
						sp.spriteName = "cd_btn_add";
					}
				} 
			}
		}
	}
	
	private void updateCDTime ()
	{
		string cn = "[927206]"; // yellow
		string wc = "[ff0000]"; // red
		if (null != parent) {
			PlayerGameData pgd = PlayerGameData.getInstance ();
			UILabel[] labels = parent.GetComponentsInChildren<UILabel> ();
			foreach (UILabel lb in labels) {
				try {
					if (lb.gameObject.name == LABEL_CDTIME) {
						// Gets the id back from the parent item's name; for example, cditem1008
						// gives 1008. If a name fails to parse, the catch skips that label and the
						// other labels keep ticking.
						string tempidstr = lb.gameObject.transform.parent.gameObject.name.Substring (TAG_ITEM.Length);
						int id = int.Parse (tempidstr);
						
						string colorTemp = string.Empty;
						
						CDPannelEntity ce = getCDPannelEntity (id);
						if (ce != null && ce.cdtime > 0) {
							// Usable cooldowns are drawn in yellow, unusable ones in red.
							if(ce.cduseable == 1) {
								colorTemp = cn;
							}else {
								colorTemp = wc;
							}
							
							// The text shows the value before the decrement. 2500 ms shows
							// 00:00:02, then 00:00:01, then 00:00:00 with -500 left, and at that
							// point setItemLabel writes the ready text.
							lb.text = colorTemp+CDPannelEntity.getTimeByMillSecords (ce.cdtime);
							
							ce.cdtime = ce.cdtime - 1000;
							if (ce.cdtime <= 0) {
								setItemLabel (lb.gameObject.transform.parent.gameObject, ce);
							}
							switch (ce.type) {
							case ICDCostanst.T_ZHENSHOU_CD:
								// The impose source field is decreased too, so a rebuild from
								// ZhengShouInitInfo keeps the same remaining time.
								ZhengShouInitInfo.getInstance ().m.imposedto.lastimposetime = ZhengShouInitInfo.getInstance ().m.imposedto.lastimposetime - 1000;						
								break;
							case ICDCostanst.T_KEJI_UPDATE_CD:
								break;
							case ICDCostanst.T_SHANDUI_CD:
								break;
							case ICDCostanst.T_PK_CD:
								break;
							case ICDCostanst.T_BUILDING_UPDATE_CD:
								break;
							case ICDCostanst.T_ADD_POS:
								break;
							}
						}
						
					}
					
				} catch (Exception e) {
					UnityEngine.Debug.LogWarning ("  ERROR:       " + e.Message);
				}
				
			}
			
			//停止计时以后点击清CD.通过读服务器数据以后设置数据
			if (!isCDInvoke ()) {
				CancelInvoke ();
				
			}
			
		} else {
			// With no parent there are no labels to tick, so the timer stops.
			CancelInvoke ();
			
			
		}
	}
	
	public List<CDPannelEntity> createAdapterData ()
	{
		List<CDPannelEntity> ldt = new List<CDPannelEntity> ();
		PlayerGameData pd = PlayerGameData.getInstance ();
		// Returns null without player data.
		if (pd == null) {
			return null;
		}
		int level = pd.m.player.playerlevel;
		
			
		//1032   征收
		CDPannelEntity ccs032 = null;
		// Impose time comes from ZhengShouInitInfo's imposedto when present, otherwise from the
		// player's own impose fields.
		ZhengShouInitInfo zhengshou = ZhengShouInitInfo.getInstance();
		if (zhengshou != null) {
			Imposedto im = zhengshou.m.imposedto;
			if(im != null) {
				ccs032 = new CDPannelEntity (ICDCostanst.T_ZHENSHOU_CD, im.lastimposetime, im.imposecdusable);
			} else {
				ccs032 = new CDPannelEntity (ICDCostanst.T_ZHENSHOU_CD, pd.m.player.imposecd, pd.m.player.imposecdusable);
			}
		} else {
			if(pd.m.player.imposecd <= 0) {
				pd.m.player.imposecdusable = 1;   // 解决CD是0，但不能征收的问题
			}
			ccs032 = new CDPannelEntity (ICDCostanst.T_ZHENSHOU_CD, pd.m.player.imposecd, pd.m.player.imposecdusable);
		}		
				
		//1001 科技
		CDPannelEntity ccs001 = new CDPannelEntity (ICDCostanst.T_KEJI_UPDATE_CD, pd.m.player.techcd, pd.m.player.techcdusable);
		//1008   其他PK
		CDPannelEntity ccs008 = new CDPannelEntity (ICDCostanst.T_PK_CD, pd.m.player.tokencd, pd.m.player.tokencdusable);
		
		ldt.Add (ccs032);
		// Order is impose first, then PK alone below level 10, or tech then PK from level 10.
		if (level < 10) {					
			ldt.Add (ccs008);
			
		} else {
			ldt.Add (ccs001);
			ldt.Add (ccs008);
		}
	
		//1016 建筑CDmain city获取
		PlayerCitys ps = PlayerCitys.getInstance ();
		if (null != ps && null != ps.m && null != ps.m.constructordto) {
			List<Constructordto> ldc = ps.m.constructordto;
			int size = ldc.Count;
			for (int i = 0; i < size; i++) {
				Constructordto dc = ldc [i];
				// One entry per constructor. The cid is taken from the dto and set after
				// construction, because the constructor leaves building cids at -1.
				CDPannelEntity ccs016 = new CDPannelEntity (ICDCostanst.T_BUILDING_UPDATE_CD, dc.getCtime (), dc.buildcdusable);
				ccs016.cid = dc.getCid ();
				ldt.Add (ccs016);
			}
			
			// The add-queue item appears only when constructor data exists and there are at most
			// nine constructors.
			if (size <= 9) {
			CDPannelEntity ccs024 = new CDPannelEntity (ICDCostanst.T_ADD_POS, 0, 1);
			ldt.Add (ccs024);	
			}
		}
		
		//测试代码--
		UnityEngine.Debug.Log ("---------CD数据：\n");
		foreach (CDPannelEntity st in ldt) {
			UnityEngine.Debug.Log ("\t\t\t" + st.tolog () + "\n");
		}
		
		return ldt;
	}

	public static void cmdGetCDCost (int whichcd, int cid)
	{
		string[] pkg = new string[]{string.Empty + whichcd,
			string.Empty + cid};
		int u = NIOSocket.uid;
		// The head matches the F_ branch in cmdCallBack. Every command here passes 11102 as the
		// last argument.
		Command c = new Command (F_GETCDCOST_OK, u, pkg,11102);
		NIOSocket.getInstance ().send (c);
	}

	public static void cmdClearCD (int whichcd, int cid)
	{
		string[] pkg = new string[]{string.Empty + whichcd,
			string.Empty + cid};
		int u = NIOSocket.uid;
		Command c = new Command (F_CLEAR_CD_OK, u, pkg,11102);
		NIOSocket.getInstance ().send (c);
	}
	
	public static void cmdGetAddCDPositionCost ()
	{
		
		// Add-queue requests carry a single empty field.
		string[] pkg = new string[]{string.Empty};
		int u = NIOSocket.uid;
		Command c = new Command (F_GET_ADDPOS_COST_OK, u, pkg,11102);
		NIOSocket.getInstance ().send (c);
	}
	
	public static void cmdAddCDPosition ()
	{
		string[] pkg = new string[]{string.Empty};
		int u = NIOSocket.uid;
		Command c = new Command (F_ADDPOS_OK, u, pkg,11102);
		NIOSocket.getInstance ().send (c);
	}
}
/// <summary>
/// 处理cd条目点击事件
/// </summary>
public class ClickCDListItem : MonoBehaviour
{
	void OnClick() {
			UnityEngine.Debug.Log ("----------" + gameObject.name + "                  parent:" + gameObject.transform.parent.gameObject.name);
			dealClick ();
		}
		
	private	void dealClick () {
				try {
					// The button's parent is the list item, whose name carries the id. A parse
					// failure is logged and nothing is sent.
					string tempidstr = gameObject.transform.parent.gameObject.name
						.Substring (CDControl.TAG_ITEM.Length);
					int id = int.Parse (tempidstr);
					UnityEngine.Debug.Log ("---------点到的:" + id);
					
					
					CDControl.cmdGetClearCostStub (id);
				} catch (Exception e) {
					UnityEngine.Debug.LogWarning ("  ERROR:       " + e.Message);
				}
			
			}
}

public class CDPannelEntity
{
	public int type;
	public int titleStrID;
	public int cdtime;
	public int cduseable;
	public int whichcd;
	public int cid = -1;
	
	public CDPannelEntity ()
	{
	}

	public CDPannelEntity (int type, int cdtime, int cduseable)
	{
		this.type = type;
		this.cduseable = cduseable;
		this.cdtime = cdtime;
		cid = -1;
		// whichcd is the kind sent with clear requests: 2 impose, 1 building, 3 tech, 4 PK.
		// Non-building kinds get cid 0 here, and other types keep whichcd 0 and cid -1.
		switch (this.type) {
		case ICDCostanst.T_ZHENSHOU_CD:
			whichcd = 2;//该角色所有
			cid = 0;
			break;
		case ICDCostanst.T_BUILDING_UPDATE_CD:
			whichcd = 1;//获取这之前先取得cid和battime(优先级最高的建筑队列cd)
			break;
		case ICDCostanst.T_KEJI_UPDATE_CD:
			whichcd = 3;
			cid = 0;
			break;
		case ICDCostanst.T_PK_CD:
			whichcd = 4;
			cid = 0;
			break;
		}
	}
	
	public string tolog ()
	{
		return "type:" + type + "   cid:" + cid + "    cdtime:" + cdtime;
	}
	
	/**
	 * 
	 * 
	 * 
	 * 将毫秒转化为这样的格式
	 * 
	 * 23:03:34
	 *  
	 * 
	 * <param name="mill">毫秒</param>
	 */
	public static string getTimeByMillSecords (int mill, int style)
	{
		int hour = 0;
		int minute = 0;
		int second = 0;
		// 3723000 ms gives tsecond 3723, second 3, tminute 62, minute 2, hour 1, which is
		// "01:02:03". Hours do not wrap, so 90000000 ms gives "25:00:00".
		int tsecond = mill / 1000;
		second = tsecond % 60;//余数为秒
		int tminute = tsecond / 60;
		minute = tminute % 60;//余数为分
		hour = tminute / 60;//剩余为小时
		
		if (style == 0) {
			return string.Format (ICDCostanst.formatStyleNormal, numTransfer (hour), numTransfer (minute), numTransfer (second));
		} else if (style == 1) {
			return string.Format (ICDCostanst.formatStyleWord, hour, minute, second);
		}
		// Any style other than 0 or 1 gives plain numbers separated by spaces.
		return hour + " " + minute + " " + second;
		
	}
	
	public static string getTimeByMillSecords (int mill)
	{
		return getTimeByMillSecords (mill, 0);
		
	}
	
	public static string numTransfer (int num)
	{
		string tnum = string.Empty + num;
		// Pads single digits, so 7 becomes "07".
		if (num < 10) {
			tnum = "0" + tnum;
		}
		return tnum;
	}
	
}

public class ICDCostanst
{
	/// <summary>
	/// Every type code is above 1000, which getCDPannelEntity and the item names rely on to tell
	/// types apart from building cids.
	/// </summary>
	public const int T_ZHENSHOU_CD = 1032;
	public const int T_KEJI_UPDATE_CD = 1001;
	public const int T_SHANDUI_CD = 1002;
	public const int T_TRAIN_POS = 1004;
	public const int T_PK_CD = 1008;
	public const int T_BUILDING_UPDATE_CD = 1016;
	public const int T_ADD_POS = 1024;
	public const string formatStyleNormal = "{0}:{1}:{2}";
	public const string formatStyleWord = "{0}小时 {1}分钟{2}秒";
	
}

public class CDCostInfo
{
	public int u;
	public int r;
	public int h;
	public	CDCostInfoM m;
	
	private string tocmd ()
	{
		return "uid:" + u + " r:" + r + " head:" + h;
	}
}

public class CDCostInfoM
{
	public int cost;
}
