/*
 * Builds the visible chat rows. setAdapter removes the rows made by the previous call, then clones
 * objItem once for each message that passes the filter in Chat.filterChanel. Each clone is placed
 * by its row number, and its text is the message's color tag followed by its formatted text.
 */
using UnityEngine;

/**
 * 
 * 聊天控制 项
 * 
 */
public class CtrlChatList : MonoBehaviour {
	private	const string	TAG_ITEM = "itemchat";
	public	 GameObject		objContainer;		//存放各条目的容器
	public	GameObject		objItem;
	
	
	private void clearItems()
	{
		if(null != objContainer)
		{
			UILabel[] labels = objContainer.GetComponentsInChildren<UILabel>();
			foreach(UILabel label in labels)
			{
				// Only rows whose names start with the itemchat prefix are removed, and these are
				// the names loadItem gives. Destroy takes effect at the end of the frame.
				if(null != label && label.gameObject.name.StartsWith(TAG_ITEM))
				{
					Destroy(label.gameObject);
				}
			}
		}
	}
	
	public void setAdapter()
	{
		//先清除原有条目
		clearItems();
		
		
		System.Collections.Generic.List<ChatResult>  messages = ChatInfo.getMessageList();
		if(messages != null && messages.Count > 0)
		{
			int size = messages.Count ;
			int filter = Chat.filterChanel + 1;
			int shown = 0;
			
			//过滤信息
			UnityEngine.Debug.Log("   过滤：" + filter);
			for(int i=0; i < size; i++)
			{
				ChatResult cr = messages[i];
				if(cr != null)
				{
					// Filter 7 comes from the show-all button (index 6), and 0 or less comes from
					// filterChanel -1; both show every message at its list position. Otherwise
					// matching messages get consecutive rows counted by shown.
					if(filter == 7 || filter <= 0){
						loadItem(cr,i);
					}else{
						if(cr.category == filter ){
							loadItem(cr,shown++);
						}
					}
				}
			}
			
		}else{
			UnityEngine.Debug.Log("   nothing ");
		}
	}
	
	private void loadItem(ChatResult cr,int i)
	{
		float width = 90;
		float height = 20;
		float x = 0f;
		float y = -5f;
		float dx = x - width;
		float dy = y - height;
		
		//item
		GameObject objTemp= Instantiate(objItem) as GameObject;
		objTemp.SetActive(true);
		objTemp.transform.parent = objContainer.transform;
		objTemp.name = TAG_ITEM + i;
		
		int j = 0;
		int k = i;
		
		objTemp.transform.localScale = new Vector3(24f,24f,1f);
		// x stays at 90 because j is 0; y is 20 - 25i, e.g. row 0 at 20 and row 2 at -30.
		objTemp.transform.localPosition = new Vector3(width+j*dx,height+k*dy,0f);
		
		//label   text
		UILabel label = objTemp.GetComponent<UILabel>();
		label.text = ChatResult.getChannelColor(cr.category) + cr.toCharSequenceMsg();
	}
	
}
