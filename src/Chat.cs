/*
 * Drives the chat panel. On start it fits the layout to the screen ratio, labels the channel
 * buttons, shows every stored message and picks the send channel: private if a private-chat name
 * is already set, otherwise area. A choice in the channel popup reaches OnSelectionChange, which
 * maps the chosen text to a 1-based category and lets dealPopupMenuSelected accept or refuse it;
 * choosing private opens a name dialog whose confirm button sets the channel instead. Filter
 * buttons write the static filterChanel and rebuild the list through CtrlChatList.setAdapter,
 * which reads that static. Sending passes the text, sender, category and receiver to
 * ChatInfo.cmdSend.
 */
using UnityEngine;

public class Chat : MonoBehaviour
{
	public	GameObject	objChatList;
	public	GameObject	objInputChat;
	public	GameObject	objPopupMenu;
	public	GameObject	objChannelFilterGroup;
	
	public	GameObject	objPersonalChatUI;
	/// <summary>
	/// Cached by loadPersonalUI from the child input named InputPlayerName; it stays null until the
	/// private-chat dialog has been opened once, and clickBtnPersonalConfirm skips its name checks
	/// while it is null.
	/// </summary>
	private	UIInput					inputPersonalName;
	/// <summary>
	/// True only while setPopupMenuText assigns a selection, so OnSelectionChange can ignore the
	/// event that assignment raises.
	/// </summary>
	private	bool		isPopupMenuFilter = false;

	public	GameObject  objMenu;
	
	/// <summary>
	/// Indexed by category minus one, so CATEGORY_PERSON (1) reads entry 0 and CATEGORY_GROUP (6)
	/// reads entry 5; entry 6 has no category and labels the show-all filter. OnSelectionChange
	/// maps back by matching text, so a popup item whose text is not in this array maps to -1.
	/// </summary>
	public	static string[]		channelName = { "私聊", "全服", "国家", "地区", "联盟", "战役", "全部"};
	/// <summary>
	/// Static so CtrlChatSevice can tell whether a chat panel exists; it is true from Start until
	/// OnDestroy.
	/// </summary>
	public	static	bool		isShowing	=false;
	/// <summary>
	/// Category used by clickBtnSend; it changes only when a popup choice passes
	/// dealPopupMenuSelected or when a private name is confirmed.
	/// </summary>
	private	int					currentChatChannel = IChatConst.CATEGORY_AREA; //默认频道
	/// <summary>
	/// Zero-based index of the filter button. CtrlChatList.setAdapter adds one and compares the
	/// result with message categories, so 6 (giving 7) and -1 (giving 0) both show every message.
	/// </summary>
	public	static  int			filterChanel = -1;
	/// <summary>
	/// Static so that a private-chat partner set before the panel starts is picked up in Start;
	/// OnDestroy sets it to null.
	/// </summary>
	public static	string		personalChatName = string.Empty;
	
	void Start ()
	{
		adapterLcd();
		isShowing = true;
		
		// Index 6 is the show-all filter, so the list opens unfiltered.
		filterChanel = 6;
		
		updateBtnFilterChannel(filterChanel);
		
		loadListAdapter();
		
		UIInput input = objInputChat.GetComponent<UIInput>();
		input.defaultText = "请在这里输入要发送的信息!";
		
		setUiLabel();
		
		if (null != objMenu) {
			objMenu.SetActive(false);
		}
		
		//更改当前频道信息
		if( personalChatName != null && personalChatName.Length > 0)
		{
			// A partner name set before start makes private the send channel, and the popup shows
			// the partner's name instead of a channel name.
			currentChatChannel = IChatConst.CATEGORY_PERSON;
			setChannelName(personalChatName);
		}else{
			currentChatChannel = IChatConst.CATEGORY_AREA;
			// Area is 4, so the popup shows channelName[3].
			setChannelName(channelName[currentChatChannel -1]);
		}
	
	}
	
	/// <summary>
	/// Changes the layout only for a width-to-height ratio of 1.5. The ratio is rounded to two
	/// decimals by a string round trip so the equality tests can match: 960x640 gives 1.50 and
	/// takes the adjusted branch, while 1024x768 gives 1.33 and 800x480 gives 1.67, and both of
	/// these leave the layout unchanged.
	/// </summary>
	private void adapterLcd(){
		float rh = Screen.width / 800.0f;//runtimeUIheight 
		float wh_radio = (float)Screen.width / (float)Screen.height;
		wh_radio = float.Parse(wh_radio.ToString("0.00"));
	
		if( wh_radio == 1.6f)
		{
		}else if(wh_radio == 1.5f)
		{
			this.transform.localScale = new Vector3(0.9f,1f,1f);
			this.transform.localPosition = new Vector3(0f,0f,0f);
			
			
			// Looked up by name across the whole scene; this branch needs an object named
			// background to exist.
			GameObject objBg = GameObject.Find("background");
			objBg.transform.localScale = new Vector3(720f,489f,1f);
			objBg = null;
			
			UIPanel clipList = objChatList.GetComponent<UIPanel>();	
			// Replaces the clipped region of the message list (center x, center y, width, height
			// as UIPanel reads it) for this ratio.
			clipList.clipRange = new Vector4(400f , -170f , 580f , 420f);
			clipList = null;
			
			CtrlChatList cList = objChatList.GetComponent<CtrlChatList>();
			cList.objContainer.transform.localPosition = new Vector3(32f,0f,-79.9999f);
			cList = null;
			
			objMenu.transform.localPosition = new Vector3(40f,0f,0f);
			
		}else if(wh_radio == 1.33f)
		{
		}
	}
	
	void OnDestroy()
	{
		// Cleared so that CtrlChatSevice stops refreshing a destroyed panel and toasts new
		// messages instead, and so that the next panel opens on the area channel.
		isShowing = false;
		personalChatName = null;
	}
	
	/**
	 *  加载或刷新 聊天列表
	 */
	private void loadListAdapter()
	{
		// Skipped if the list object is unassigned; otherwise each call tears down and rebuilds
		// all visible rows.
		if(null != objChatList)
		{
			CtrlChatList ctrlChatList = objChatList.GetComponent<CtrlChatList>();
			ctrlChatList.setAdapter();
		}
	}
	
	
	////////////////////  事件 ///////////////////
	
	/// <summary>
	/// /// 点击触发发送信息
	/// </summary>
	private void clickBtnSend()
	{
		UnityEngine.Debug.Log("   clickBtnSend");
		if(null != objMenu){
			objMenu.SetActive(false);
		}
		
		UIInput input = objInputChat.GetComponent<UIInput>();
		string tt = input.text;
		// Only empty text is refused here; whitespace-only text passes, and cmdSend then strips
		// its spaces. The notice goes into the local message list, not to the server.
		if(tt == null || tt.Length <= 0)
		{
			addLocalMessage("发送内容不能为空!");
			input.text = string.Empty;
			return;
		}

		// Each link of the chain is checked because the player name is sent as the sender.
		if(PlayerGameData.getInstance() == null 
		   || PlayerGameData.getInstance().m == null
		   || PlayerGameData.getInstance().m.player == null
		   || PlayerGameData.getInstance().m.player.playername == null)
		{
			MainCityControl.showTips("玩家信息更新失败 请重新登录");
			return;
		}
		
		string playername = PlayerGameData.getInstance().m.player.playername;
		
		// For public channels the receiver is the channel's label, e.g. category 4 gives
		// channelName[3]; a category outside 1..7 gives the system label.
		string receiver = ChatResult.getCatagoryDes(currentChatChannel);
		
		if(currentChatChannel == IChatConst.CATEGORY_PERSON)
		{
			// Private messages go to the name confirmed in the name dialog.
			receiver =  personalChatName;
		}
		
		// The category is sent as its decimal text, e.g. 4 becomes "4".
		ChatInfo.cmdSend(playername,tt,currentChatChannel + string.Empty,receiver);
		
		input.text = string.Empty;
		
	}
	
	/// <summary>
	/// 弹出聊天功能菜单 ,  
	/// 或  隐藏 
	/// </summary>
	private void clickChanelMenu()
	{	
		UnityEngine.Debug.Log("      clickChanelMenu频道....... ");
		if(null != objMenu){
			// Any earlier subscription is removed before adding, so each open leaves exactly one
			// subscription and each close removes it.
			if(objMenu.activeSelf == true)
			{
				ChanelItem chatItem = objMenu.GetComponent<ChanelItem>();
				chatItem.selectionHandler -= OnSelectionChange;
				
				
				objMenu.SetActive(false);
			}else
			{
				ChanelItem chatItem = objMenu.GetComponent<ChanelItem>();
				chatItem.selectionHandler -= OnSelectionChange;
				chatItem.selectionHandler += OnSelectionChange;
				
				objMenu.SetActive(true);
				
				//////////////// 置聊天菜单显示时 的状态
				HGPopupMenu.a = IChatConst.CATEGORY_PERSON;
			}
			
		}
	}
	
	private void clickChanel0()
	{
		// Each clickChanelN stores N, which must equal the leading digit of the matching filter
		// button's name for updateBtnFilterChannel to highlight that button.
		filterChanel = 0;
		updateBtnFilterChannel(filterChanel);
	}
	
	private void clickChanel1()
	{
		filterChanel = 1;
		updateBtnFilterChannel(filterChanel);
	}
	
	private void clickChanel2()
	{
		filterChanel = 2;
		updateBtnFilterChannel(filterChanel);
	}
	
	private void clickChanel3()
	{
		filterChanel = 3;
		updateBtnFilterChannel(filterChanel);
	}
	
	private void clickChanel4()
	{
		filterChanel = 4;
		updateBtnFilterChannel(filterChanel);
	}
	private void clickChanel5()
	{
		filterChanel = 5;
		updateBtnFilterChannel(filterChanel);
	}
	private void clickChanel6()
	{
		filterChanel = 6;
		updateBtnFilterChannel(filterChanel);
	}
	
	
	
	//表情选择触发   (未开放)
	private void clickBtnEif()
	{
		UnityEngine.Debug.Log("   clickBtnEif");
	}
	
	private void clickBtnPersonalConfirm()
	{
		// If the dialog was never loaded, none of these checks run, and the panel only switches
		// its label to whatever personalChatName already holds.
		if(null != inputPersonalName )
		{
			if(inputPersonalName.text != null && inputPersonalName.text.Length > 0)
			{
				//如果私聊 玩家是自己则过滤此次请求
				if(PlayerGameData.getInstance() != null 
				   && inputPersonalName.text.Trim() == PlayerGameData.getInstance().m.player.playername)
				{
					MainCityControl.showTips("不能和自已私聊" );
					return;
				}else{
					personalChatName = inputPersonalName.text;
					currentChatChannel = IChatConst.CATEGORY_PERSON;
				}
			}else
			{
				MainCityControl.showTips("您输入的玩家名无效");
				return;
			}
		}
		
		// Reached on success or when the input field was never cached; the refusals above return
		// before this point and leave the dialog open.
		closePersonalUI();
		setChannelName(personalChatName);
	}
	
	/// <summary>
	/// Writes only the first child label named LabelPopMenu; nothing changes if the popup object is
	/// unassigned or has no such label.
	/// </summary>
	private void	setChannelName(string name){
		if(null != objPopupMenu){
			UILabel[] labels = objPopupMenu.GetComponentsInChildren<UILabel>();
			foreach(UILabel label in labels)
			{
				if(label.gameObject.name == "LabelPopMenu")
				{
					label.text = name;
					break;
				}
			}
		}
	}
	
	private void clickBtnPersonalClose()
	{
		closePersonalUI();
	}
	
	/// <summary>
	/// 菜单选项改变 回调 注册事件
	/// </summary>
	/// <param name='chanelFlag'>
	/// Chanel flag.
	/// </param>
	/// <param name='selectedItemName'>
	/// Selected item name.
	/// </param>
	private void OnSelectionChange(int chanelFlag,string selectedItemName)
	{
		UnityEngine.Debug.Log("   OnSelectionChange:" + selectedItemName);
		
		if(null != objMenu){
			// The menu is hidden even for an event that is then filtered out.
			objMenu.SetActive(false);
		}
		
		//判断是否需要过滤
		if(isPopupMenuFilter)
		{
			UnityEngine.Debug.Log("   过滤此次事件");
			isPopupMenuFilter = false;
			return;
		}
		
		
		//获取选项
		int currentChannel = -1;
		// Maps the text back to a category by position: the fifth entry (index 4) gives 5,
		// CATEGORY_LEGION. Text not in channelName leaves -1, which matches no branch in
		// dealPopupMenuSelected and is therefore accepted as the channel.
		for(int i =0; i < channelName.Length; i++)
		{
			string temp = channelName[i];
			if(selectedItemName == temp)
			{
				currentChannel = i + 1;
				break;
			}
		}
		
		if(!dealPopupMenuSelected(currentChannel ))
		{
			// On refusal the popup is reset to the current channel's name, so the channel shown
			// matches the one still in use.
			setPopupMenuText(channelName[currentChatChannel - 1]);
			return;
		}else{
			currentChatChannel = currentChannel;
		}
		
	}
	
	/**
	 * 处理 popupMenu 弹出框选项 传入的就是索引值 总共七个(起始索引为 1　)
	 */
	private bool dealPopupMenuSelected(int selectedIndex)
	{
		// Returns whether a popup choice may become the send channel. With no PlayerGameData every
		// check is skipped and the choice is accepted; categories with no branch here, such as 7,
		// are accepted as well.
		bool flag = true;
		if( selectedIndex == IChatConst.CATEGORY_PERSON )//私聊频道
		{
			loadPersonalUI();
			// Private is never taken from the popup directly; it becomes the channel only when
			// clickBtnPersonalConfirm accepts a name.
			return false;
		}else if( selectedIndex == IChatConst.CATEGORY_ALL )
		{
			if(PlayerGameData.getInstance() != null)
			{
				// Needs more than 1 gold, so a balance of exactly 1 is refused. Acceptance only
				// shows the cost notice; nothing is charged here.
				if(PlayerGameData.getInstance().getGold() > 1)
				{
					showToastCenter("在全服务频道发言一次需要[0000ff][1钻石][-]");
				}else{
					showToastCenter("抱歉,您钻石不足");
					flag = false;
				}
			}
		}else if( selectedIndex == IChatConst.CATEGORY_COUNTRY )
		{
			if(PlayerGameData.getInstance() != null)
			{
				// Refused with no nation (0) or, when a nation is set, with prestige below 50000;
				// a prestige of exactly 50000 passes.
				if(PlayerGameData.getInstance().m.player.nation == 0)
				{
					showToastCenter("先打败征战敌人,加入国家");
					flag = false;
				}else if(PlayerGameData.getInstance().m.player.prestige < 50000){
					showToastCenter("威望排名前100或者威望达到50000才能在国家频道发言");
					flag = false;
				}
			}
		}else if( selectedIndex == IChatConst.CATEGORY_AREA )
		{
			flag = true;
		}else if( selectedIndex == IChatConst.CATEGORY_LEGION )
		{
			if(PlayerGameData.getInstance() != null)
			{
				// A legionkey of 0 or 1 counts as having no legion.
				if(PlayerGameData.getInstance().m.player.legionkey <= 1){
					showToastCenter("加入军团才能在军团频道发言");
					flag = false;
				}
			}
		}else if( selectedIndex == IChatConst.CATEGORY_GROUP )
		{
			if(PlayerGameData.getInstance() != null)
			{
				// Only campaigntype 0 is checked; any other campaign type is accepted even without
				// a campaignid.
				if(PlayerGameData.getInstance().m.player.campaigntype == 0)
				{
					if(PlayerGameData.getInstance().m.player.campaignid == null
					   || PlayerGameData.getInstance().m.player.campaignid.Length <= 0)
					{
						showToastCenter("加入战役才能在战役频道发言");
						flag = false;
					}
				}
			}
		}
		return flag;
	}
	
	private void addLocalMessage(string msg)
	{
		// Category 12 lies in the 8..14 range that toCharSequenceMsg formats as a system line, so
		// the notice shows as a plain system message at the head of the list.
		ChatResult cr = new ChatResult();
		cr.message = msg;
		cr.category = IChatConst.CATEGORY_SYSTEM_ALL;
		cr.reciver = string.Empty;
		cr.sender = ChatResult.CHANNEL_SYS;
		
		ChatInfo.addChatResult(cr);
		
		loadListAdapter();
	}
	
	private void showToastCenter(string msg)
	{
		// Does nothing when no object carries the labeltoast tag.
		GameObject objToast = GameObject.FindGameObjectWithTag("labeltoast");
		if(null != objToast)
		{
			ToastLabel toastLabel = objToast.GetComponent<ToastLabel>();
			toastLabel.startToast(msg,0);
		}
	}
	
	
	private	void	closePersonalUI(){
		if(null != objPersonalChatUI)
		{
			objPersonalChatUI.SetActive(false);	
		}
	}
	
	/// <summary>
	/// 设置 PopupMenu的　text  
	/// </summary>
	/// <param name='text'>
	/// Text.
	/// </param>
	private void setPopupMenuText(string text)
	{
		if(null != objPopupMenu)
		{					
			// Must be set before the selection changes, because assigning selection fires
			// OnSelectionChange. It is cleared afterwards, so a popup that fires no event leaves
			// no filter on the player's next choice.
			isPopupMenuFilter = true;
			UIPopupList popList = objPopupMenu.GetComponent<UIPopupList>();
			popList.selection = text;
			isPopupMenuFilter = false;
		}
	}
	
	/**
	 * ui加载
	 */
	private	void loadPersonalUI(){
		// Does nothing if the dialog object is unassigned, and inputPersonalName then stays unset.
		if(null != objPersonalChatUI)
		{
			objPersonalChatUI.SetActive(true);
			
			///// 设置标签位置  
			UILabel[] labels = objPersonalChatUI.GetComponentsInChildren<UILabel>();
			foreach(UILabel label in labels)
			{
				if(null != label)
				{
					switch(label.gameObject.name){
					case "LApplyTitle":
						label.text = "玩家私聊";
						break;
					case "LValidate":
						label.text = "玩家名称:";
						break;
					case "LabelInputName":
						label.text = string.Empty;	
						break;
					case "LabelBtnOK":
						label.text = "确定";
						break;
					}
				}
			}
			
			//获加载聊天窗口 玩家名输入框
			UIInput[] inputs = objPersonalChatUI.GetComponentsInChildren<UIInput>();
			foreach(UIInput input in inputs)
			{
				if(input.gameObject.name == "InputPlayerName")
				{
					// Cached for clickBtnPersonalConfirm; only the first input with this name is
					// kept.
					inputPersonalName = input;
					break;
				}
			}
		}
	}
	
	/**
	 * 更新选中的 频道 显示状态 在 聊天过滤 频道
	 */
	private	void updateBtnFilterChannel(int clickedIndex)
	{
		// The list is rebuilt before the buttons are restyled, using the filterChanel value the
		// caller has already stored.
		loadListAdapter();
		
		if(null != objChannelFilterGroup)
		{
			//遍历按钮
			UIButton[] buttons = objChannelFilterGroup.GetComponentsInChildren<UIButton>();
			
			foreach(UIButton button in buttons)
			{
				if(null != button)
				{
					//控制按钮状态
					try{
						// The first character of the button's name is its filter index, e.g. a
						// name starting with 3 gives 3. A name starting with a non-digit throws a
						// FormatException, which the catch below logs, and that button's sprite is
						// left unchanged.
						int index = int.Parse(button.gameObject.name.Substring(0,1));
						
						UISprite clique = null;
						
						UISprite[] sprites = button.gameObject.GetComponentsInChildren<UISprite>();
						foreach(UISprite sprite in sprites)
						{
							if(sprite.gameObject.name == "Background")
							{
								clique = sprite;
								break;
							}
						}
						
						if(null != clique)
						{
							if( clickedIndex == index)
							{
								clique.spriteName = "subui_btn_tag_f";
							}else{
								clique.spriteName = "subui_btn_tag_n";
							}
						}
						
					}catch(System.Exception e)
					{
						UnityEngine.Debug.LogWarning("   ERROR   " + e.StackTrace);
					}
				}
			}
		}
	}
	
	private void setUiLabel()
	{
		// Labels are matched by object name across all children. Both the Labelg and Label rows
		// map digit n to channelName[n], because each category constant minus one equals its row
		// digit for 0..5.
		UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels)
		{
			switch(label.gameObject.name)
			{
			case "Labelg0":
				label.text = channelName[IChatConst.CATEGORY_PERSON - 1];
				break;
			case "Labelg1":
				label.text = channelName[IChatConst.CATEGORY_ALL - 1];
				break;
			case "Labelg2":
				label.text = channelName[IChatConst.CATEGORY_COUNTRY - 1];
				break;
			case "Labelg3":
				label.text = channelName[IChatConst.CATEGORY_AREA - 1];
				break;
			case "Labelg4":
				label.text = channelName[IChatConst.CATEGORY_LEGION - 1];
				break;
			case "Labelg5":
				label.text = channelName[IChatConst.CATEGORY_GROUP - 1];
				break;
			case "Labelg6":
				label.text = channelName[6];
				break;
			case "Label0":
				label.text = channelName[IChatConst.CATEGORY_PERSON - 1];
				break;
			case "Label1":
				label.text = channelName[IChatConst.CATEGORY_ALL - 1];
				break;
			case "Label2":
				label.text = channelName[IChatConst.CATEGORY_COUNTRY - 1];
				break;
			case "Label3":
				label.text = channelName[IChatConst.CATEGORY_AREA - 1];
				break;
			case "Label4":
				label.text = channelName[IChatConst.CATEGORY_LEGION - 1];
				break;
			case "Label5":
				label.text = channelName[IChatConst.CATEGORY_GROUP - 1];
				break;
			case "Label6":
				label.text = channelName[6];
				break;
			case "LabelInput":
				label.text = "请在这里输入要发送的信息!";
				break;
			}
		}
	}
	
}
