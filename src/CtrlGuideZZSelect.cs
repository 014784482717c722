/*
 * Drives guide step 2 on this screen: Update polls the shared GuideDat state each frame and calls
 * doGuide2, which acts once and clears the static flag until a listener callback re-arms it. At
 * count 1 it shows the dialog aimed at the first item; a target click sets count 2, and the next
 * pass loads battle scene 1.
 */
using UnityEngine;

/// <summary>
/// 征战选择界面.守关选择界面
/// </summary>
public class CtrlGuideZZSelect : MonoBehaviour,GuideUIListener{

	
	/// <summary>
	/// Static, so the gate and the cached dialog are shared by every instance and outlive this
	/// component.
	/// </summary>
	private static int flag=1;
	static  CtrlGuideDialog mCtrl;
	
	void Start () {
		Debug.LogWarning("CtrlGuideZZSelect.Start征战引导    "+GuideDat.tolog());
	}
	
	void Update () {	
		if(!GameSetting.ISRUN_GUIDE){ 
            return; 
		}
		if( GuideDat.guideStep==2  && GuideDat.guideCount<999){
			doGuide2();   
		} 
	}
	
	public void  doUIClose(){
		if(GuideDat.guideStep==2){
			doClickClose_2();
		}
		Debug.LogWarning("CtrlGuideMainCity.doUIClose主城引导    "+GuideDat.tolog());
	}
	
	public void  doUIClickTarget(){
		if(GuideDat.guideStep==2){
			doClickTarget_2();
		}
		Debug.LogWarning("CtrlGuideMainCity.doUIClickTarget主城引导    "+GuideDat.tolog());
	}

	private void doGuide2(){
		if(flag==1 && GuideDat.guideStep==2 ){
			if(GuideDat.guideCount==1){ 
				flag=0;
				string msg=GuideDat.getValue("guide_1_30");
				if(null==mCtrl){//防止重复生成对话框
					mCtrl=MainCityControl.setGuideDialog(msg,this,false);
				}
				if(null!=mCtrl){
					mCtrl.setData(msg,true,0f,0f,this);
					mCtrl.setArrowPosition(CtrlGuideDialog.DIR_DOWN,GuideHelper.getArrowZZItem1() );
					mCtrl.setClickArea(CtrlGuideDialog.S_CICLE,GuideHelper.getBOXPosZZItem1()
						,new Vector3(1.5f,1.5f,0f) );
					mCtrl.setDialogPosition(0f,100f);
					mCtrl.setDialogScale(0.8f, 0.8f);
				}
			}else if(GuideDat.guideCount==2){
				flag=0;
				DDebug.Log("   去zzbattlescene  ");
				//第三步入关作战
				ClickZZMapBtn.loadZZBattleScene(1);
			}  
		}
	}
	
	private void doClickClose_2(){
		// Only count 99999 resets the count to 1 and re-arms the flag; any other count is just
		// logged.
		if(GuideDat.guideCount==99999){
			GuideDat.guideCount=1;
			flag=1;
		}else{
			DDebug.Log("    无响应逻辑doClickClose_2     "+GuideDat.tolog());
		}
	}
	
	private void doClickTarget_2(){
		if(GuideDat.guideCount==1){			
			GuideDat.guideCount=2; 
			flag=1;
		}else{
			DDebug.Log("    无响应逻辑doClickTarget_2     "+GuideDat.tolog());
		}
	}
}
