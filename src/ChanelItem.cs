/*
 * Drives a chat channel picker. Start sets the current-channel label LeiXing to channel 3's name
 * and fills Label1 to Label6 with Chat.channelName entries 0 to 5. Each of the six button handlers
 * writes 21 to HGPopupMenu.a, sets LeiXing to a fixed channel title, and raises selectionHandler
 * with the button's zero-based index and that channel's name.
 */
using UnityEngine;

/// <summary>
/// 频道item
/// </summary>
public class ChanelItem : MonoBehaviour
{
	public UILabel LeiXing;
	public delegate void DParserHandler (int chanel, string chanelName);
	
	public event DParserHandler selectionHandler;
	
	// Use this for initialization
	void Start ()
	{
		//默认显示的频道
		LeiXing.text = Chat.channelName [3];
		setLabels ();
	}
	
	private void doHandler (int chanel, string name)
	{
		// When nothing has subscribed, the selection is not raised.
		if (selectionHandler != null) {
			selectionHandler (chanel, name);
		}
	}
	
	//每一个频道的点击事件
	private void Button1OnClick ()
	{
		HGPopupMenu.a = 21;
		LeiXing.text = "私聊";
		
		doHandler (0, Chat.channelName [0]);
	}
	
	private void Button2OnClick ()
	{
		HGPopupMenu.a = 21;
		LeiXing.text = "全服";		
		doHandler (1, Chat.channelName [1]);
	}
	
	private void Button3OnClick ()
	{
		HGPopupMenu.a = 21;
		LeiXing.text = "国家";		
		doHandler (2, Chat.channelName [2]);
	}
	
	private void Button4OnClick ()
	{
		HGPopupMenu.a = 21;
		LeiXing.text = "地区";		
		doHandler (3, Chat.channelName [3]);
	}
	
	private void Button5OnClick ()
	{
		HGPopupMenu.a = 21;
		LeiXing.text = "军团";		
		doHandler (4, Chat.channelName [4]);
	}
	
	private void Button6OnClick ()
	{
		HGPopupMenu.a = 21;
		LeiXing.text = "战役";		
		doHandler (5, Chat.channelName [5]);

	}
	
	private void setLabels ()
	{
		UILabel[] lbs = gameObject.GetComponentsInChildren<UILabel> ();
		foreach (UILabel lb in lbs) {
			// Labels are matched by object name; labels with other names keep their text.
			switch (lb.gameObject.name) {
			case "Label1":
					lb.text = Chat.channelName [0];
					break;
			case "Label2":
					lb.text = Chat.channelName [1];
					break;
			case "Label3":
					lb.text = Chat.channelName [2];
					break;
			case "Label4":
					lb.text = Chat.channelName [3];
					break;
			case "Label5":
					lb.text = Chat.channelName [4];
					break;
			case "Label6":
					lb.text = Chat.channelName [5];
					break;
			}
			
			
			
		}
		
		
	}
}
