/*
 * Runs the legion application panel: pending join applications are listed on the left, the chosen
 * applicant's details are shown on the right, and there are pass and refuse buttons. Each command
 * is sent through CMDLegion after cmdCallBack is hooked onto DParserArmy. The callback only
 * records the result in static fields, and Update acts on it on a later frame. A successful pass
 * or refuse triggers a fresh list request, and the reply to that request rebuilds the rows through
 * setData.
 */
using UnityEngine;
/**申请信息 入口**/
public class CtrlLegionAskfor : MonoBehaviour {
	
	public const string TAG_ITEM="sqitem";
	
	/// <summary>
	/// Reply codes compared with cmdCallBack's h to tell the list load, pass and refuse replies
	/// apart.
	/// </summary>
	private const int F_INIT_OK= 32103;
	private const int F_PASS_OK= 32104;
	private const int F_DEFUSE_OK= 32105;
	
	public GameObject objContainer;
	public GameObject objItem;
	
	/// <summary>
	/// The selected applicant's playerid, not a list index; zero or below means no selection.
	/// </summary>
	private int clickedItemID=-1;
	
	private void Start(){
		setTitleLabel();
		}
	
	private void initCMD(){
		//注册命令及回调
		DParserArmy.getInstance().handler+=new DParserArmy.DParserHandler(cmdCallBack);
		CMDLegion.cmdLegionApplyforInit();
		}
	
	private void clickBtnPass(){
		//盟主 副盟主才能操作
		int lkey=LegionDtoJoinInInfo.getInstance().m.legionkey;
		// Only a legionkey of exactly 8 may act; any other value just gets a tip.
		if(lkey!=8){
			//没有权限
			MainCityControl.showTips("您没有权限,请联系盟主!");
			return;
			}
		//发送命令
		if(clickedItemID>0){
			//注册命令及回调
			DParserArmy.getInstance().handler+=new DParserArmy.DParserHandler(cmdCallBack);
			// The handler is added before sending so the reply is caught; cmdCallBack removes it
			// again after one reply.
			CMDLegion.cmdLegionPassedJoinIn(clickedItemID);
			}else{
			MainCityControl.showTips("请先在左边列表栏中选择玩家");
			}
		}
	
	
	private void clickBtnDefuse(){
		//盟主 副盟主才能操作
		int lkey=LegionDtoJoinInInfo.getInstance().m.legionkey;
		if(lkey!=8){
			//没有权限
			MainCityControl.showTips("您没有权限,请联系盟主!");
			return;
			}
		//发送命令
		if(clickedItemID>0){
			//注册命令及回调
			DParserArmy.getInstance().handler+=new DParserArmy.DParserHandler(cmdCallBack);
			CMDLegion.cmdLegionDefuseJoinIn(clickedItemID);
			}else{
			MainCityControl.showTips("请先在左边列表栏中选择玩家");
			}
		}
	
	/// <summary>
	/// Static, so all instances of this panel share one pending result; -1 means none is pending.
	/// </summary>
	private static int rflag=-1;
	private static string reason=string.Empty;
	private void cmdCallBack(int h,int r,object obj){
		// A newly created delegate removes the earlier one because delegates compare equal by
		// target and method.
		DParserArmy.getInstance().handler-=new DParserArmy.DParserHandler(cmdCallBack);
		Debug.Log("    cmdCallBack   "  +h+"   r:"+r);
		if(h==F_INIT_OK){
			rflag=F_INIT_OK;
			}
		if(h==F_PASS_OK){
			rflag=F_PASS_OK;
			}
		if(h==F_DEFUSE_OK){
			rflag=F_DEFUSE_OK;
			}
		
		// A failure overrides the code set above: h=32104 with r=1 leaves rflag at 1, so only the
		// tip appears and the list is not reloaded.
		if(r==1){
			rflag=1;
			reason=(string)obj;
			}
		}
	
	// Update is called once per frame
	void Update () {
		if(rflag==F_INIT_OK){
			//刷新列表
			rflag=-1;
			clickedItemID=-1;
			setData();
			}
		
		// Rows are not edited locally; the whole list is requested again, and its reply lands in
		// the branch above.
		if(rflag==F_PASS_OK || rflag==F_DEFUSE_OK){
			//刷新列表
			rflag=-1;
			initCMD();
			}
		if(rflag==1){
			//失败提示
			rflag=-1;
			MainCityControl.showTips(string.Empty+reason);
			}
		}
	
	public void setData(){
		setAdapter();
		// With no selection, the first applicant is selected, shown on the right and highlighted.
		if(clickedItemID<=0){
			//取第一个
			if(Army_Apply.getInstance() !=null && Army_Apply.getInstance().m!=null && Army_Apply.getInstance().m.legion_memberdto.Count>0){
				Army_Apply_data item=Army_Apply.getInstance().m.legion_memberdto[0];
				clickedItemID=item.playerid;
				setRightUI(item);
				updateListForce(clickedItemID);
				}
		}else if(Army_Apply.getInstance() !=null && Army_Apply.getInstance().m!=null && Army_Apply.getInstance().m.legion_memberdto !=null && clickedItemID<Army_Apply.getInstance().m.legion_memberdto.Count){
				Army_Apply_data item=Army_Apply.getInstance().getAADByID(clickedItemID);
				setRightUI(item);
				updateListForce(clickedItemID);
			}
		
		}
	
	private void clearItems(){
		if( null!=objContainer && objContainer.transform.childCount>0){
			UISprite[] items=objContainer.GetComponentsInChildren<UISprite>();
			foreach(UISprite item in items){
					// Only rows named with TAG_ITEM are destroyed. Unity defers Destroy to the end
					// of the frame, so the old rows still exist while setAdapter adds new ones.
					if(null!=item && item.gameObject.name=="background" && item.gameObject.transform.parent.gameObject.name.StartsWith(TAG_ITEM)){
					//防止意外毁掉
					Destroy(item.gameObject.transform.parent.gameObject);
						}
				
				}
			}
		
		}
	
	
	private void setAdapter(){
		clearItems();
		Army_Apply obj=Army_Apply.getInstance();
		
		if(obj==null || obj.m==null){
			return;
			}
		
		float originX=0;
		float originY=0;
		float lastX=0;
		// lenX is 0 and lenY is -46, so entry i sits at y=-46*i, e.g. i=2 at -92; a null entry is
		// skipped but keeps its slot.
		float lastY=-46;
		float lenX=lastX-originX;
		float lenY=lastY-originY;
		
		System.Collections.Generic.List<Army_Apply_data> items=obj.m.legion_memberdto;
		
		int cout=items.Count;
		for(int i=0;i<cout;i++){
			Army_Apply_data temp=items[i];
				if(temp!=null){
					GameObject objNew=Instantiate(objItem) as GameObject;
					objNew.SetActive(true);
					objNew.transform.parent=objContainer.transform;
					//命名 利于编号
					objNew.name=TAG_ITEM+temp.playerid;
					int row=0;
					int col=i;
					objNew.transform.localScale=new Vector3(1,1,1);
					objNew.transform.localPosition=new Vector3(originX+row*lenX,originY+col*lenY,0);
					setItem(objNew,temp);
					}
			}
		
		}
	
	private void setItem(GameObject obj,Army_Apply_data aad){
		if(null !=obj && aad!=null){
			UILabel[] objTxts =obj.GetComponentsInChildren<UILabel>();
			foreach(UILabel objText in objTxts){
				switch(objText.gameObject.name){
					case "LabelName":{
						objText.text=aad.playername;
						break;
						}
					case "Label1Level":{
						objText.text="LV:"+aad.playerlv;
						break;
						}
					case "Label1Area":{
						objText.text=aad.areaname+aad.scope+"号区域";
						break;
						}
					
					default:break;
					}
				}
			}
		}
	
	public void updateListForce(int playerid){
		if(null!=objContainer && objContainer.transform.childCount>0){
			UISprite[] items=objContainer.GetComponentsInChildren<UISprite>();
			foreach(UISprite item in items){
					if(null!=item && item.gameObject.name=="background" && item.gameObject.transform.parent.gameObject.name.StartsWith(TAG_ITEM)){
					try{
						string lstr=item.gameObject.transform.parent.gameObject.name.Substring(TAG_ITEM.Length);
						int pid=int.Parse(lstr);
						// The matching row gets a light yellow tint and every other row is reset
						// to white.
						if(pid==playerid){
							item.color=new Color(1,1,0.5f,1);
							}else{
							item.color=new Color(1,1,1,1);
							}
					}catch(System.Exception e){
						Debug.LogWarning("   ERROR   "+e.Message);
						}
					}
				
				}
			}
		}
	
	
	public void setRightUI(Army_Apply_data aad){
		if(aad!=null){
			// Storing the id makes the pass and refuse buttons act on the applicant shown last.
			this.clickedItemID=aad.playerid;
			UILabel[] objTxts =this.GetComponentsInChildren<UILabel>();
			foreach(UILabel objText in objTxts){
				objText.color=Color.white;
				switch(objText.gameObject.name){
					case "VLabel_MingCheng":{
						objText.text=aad.playername;
						break;
						}
					case "VLabel_DengJi":{
						objText.text="LV:"+aad.playerlv;
						break;
						}
					case "VLabel_WeiZhi":{
						objText.text=aad.areaname+aad.scope+"号区域";
						break;
						}
					case "VLabel_GuanZhi":{
						objText.text=aad.officername;
						break;
						}
					case "VLabel_GongXian":{
						objText.text=aad.contribute+string.Empty;
						break;
						}
					
					default:break;
					}
				}
			}
		}

	
	
	/// <summary>
	/// Fixed captions are set once from Start; the overload maps label object names to their text.
	/// </summary>
	private void setTitleLabel(){
		UILabel[] objTxts =this.GetComponentsInChildren<UILabel>();
		foreach(UILabel objText in objTxts){
			objText.color=Color.white;
			setTitleLabel(objText);
			}
		}
	
		private void setTitleLabel(UILabel label){
		switch(label.gameObject.name){
			case "Label_JvJueShenQing":{
				label.text="拒绝申请";
				break;
				}
			case "Label_TongGuoShenQing":{
				label.text="通过申请";
				break;
				}
			case "Label_DengJi":{
				label.text="等级:";
				break;
				}
			case "Label_GongXian":{
				label.text="贡献:";
				break;
				}
			case "Label_GuanZhi":{
				label.text="官职:";
				break;
				}
			case "Label_MingCheng":{
				label.text="名称:";
				break;
				}
			case "Label_WeiZhi":{
				label.text="位置:";
				break;
				}
			
			default:break;
			}
		}
	
	
	}
