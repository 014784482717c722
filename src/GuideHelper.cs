/*
 * Fixed local positions used to aim guide arrows and click areas at interface targets, with an
 * arrow getter and a box getter for each target. Most return constants; a few pick a vector by
 * exact screen size, minimum width or aspect ratio, so a device that matches no branch gets the
 * last, default vector.
 */
using UnityEngine; 


public class GuideHelper{
	
	/**引导框 箭头图片的缩放比率x*/
	public const int arrowScaleX=56;
	/**引导框 箭头图片的缩放比率y*/
	public const int arrowScaleY=56;
	 
	
	/// <summary>
	/// This pair is the one used by the dialog's sample sequence, with DIR_DOWN and a circle.
	/// </summary>
	public static Vector3 getMainUITaskBtnArrowPos(){
		return new Vector3(110.2932f,-116.9917f,0f ); 
	}
	
	public static Vector3 getMainUITaskBtnBOXPos(){
		return new Vector3(-115.5585f,-198.649f,0f ); 
	}  
	
	/**引导到主城入口 箭头位置*/
	public static Vector3 getArrowGotoMainBtn(){
		// Only an exact 960×640 screen moves the arrow to x 228.73; every other size, 1136×640
		// included, gets x 290.73.
		if(Screen.width==960 && Screen.height==640){
			return new Vector3(228.7253f,213.4333f,0);
		}
		return new Vector3(290.7253f,213.4333f,0); 
	} 
	
	/***引导到主城 入口 box位置*/
	public static Vector3 getBOXPosGotoMainBtn(){
		return new Vector3(328.5296f,205.9152f,0); 
	}
	
	public static Vector3 getArrowMainUIHeader(){
		return new Vector3(-343.1895f,79.03587f,0f);
	}
	
	public static Vector3 getBOXMainUIHeader(){
		return new Vector3(-338.2383f,167.4831f,0f);
	}
	
	public static Vector3 getArrowMainUICopper(){
		return new Vector3(-45f,218.5276f,0f);
	}
	
	public static Vector3 getBOXMainUICopper(){
		return new Vector3(-198.3452f,219.7925f,0f);
	}
	
	public static Vector3 getArrowMainUIFood(){
		return new Vector3(-45f,200f,0f);
	}
	
	public static Vector3 getBOXMainUIFood(){
		return new Vector3(-198.3452f,197.6006f,0f);
	}

	public static Vector3 getArrowMainUIForce(){
		return new Vector3(-45f,178f,0f);
	}
	
	public static Vector3 getBOXMainUIForce(){
		return new Vector3(-198.3452f,178.579f,0f);
	}
	
	public static Vector3 getArrowMainUIGold(){
		return new Vector3(-34.06406f,165.3189f,0f);
	}
	
	public static Vector3 getBOXMainUIGold(){
		return new Vector3(-26.32738f,215.037f,0f);
	}
	
	public static Vector3 getArrowMainUIJunGong(){
		return new Vector3(94.33171f,165.3189f,0f);
	}
	
	public static Vector3 getBOXMainUIJunGong(){
		return new Vector3(108.4089f,215.037f,0f);
	}
	
	public static Vector3 getArrowMainUIWeiWang(){
		return new Vector3(230f,165.3189f,0f);
	}
	
	public static Vector3 getBOXMainUIWeiWang(){
		return new Vector3(244.7303f,215.037f,0f);
	}
	
	/// <summary>
	/// Task screen targets: the first item, the action button and the close button, each with its
	/// own arrow point and box point.
	/// </summary>
	public static Vector3 getUITaskArrowItem1(){
		return new Vector3(-250.77f,-3.238592f,0f);
	}
	
	public static Vector3 getUITaskBOXItem1(){
		return new Vector3(-273.3126f,109.0094f,0f);
	}
	
	public static Vector3 getUITaskArrowBtn1(){
		return new Vector3(271.8942f,-118.431f,0f);
	}
	
	public static Vector3 getUITaskBOXBtn(){
		return new Vector3(251.828f,-197.9898f,0f);
	}
	
	public static Vector3 getUITaskArrowBtnClose(){
		return new Vector3(231.3689f,193.7317f,0f);
	}
	
	public static Vector3 getUITaskBOXBtnClose(){
		return new Vector3(320.4666f,200f,0f);
	}
	
	public static Vector3 getArrowPosBuilding1(){ 
		return new Vector3(-68.0f,145.1731f,0f);
	}
	
	public static Vector3 getBOXPosBuilding1(){
		return new Vector3(-200.9381f,-203.3677f,0f); 
	}
	
	public static Vector3 getArrowPosBuildingUpdateBtn(){
		return new Vector3(134.4279f,20.89773f,0f);
	}
	
	public static Vector3 getBOXPosBuildingUpdateBtn(){
		return new Vector3(221.9629f,-187.9583f,0f); 
	}
	
	public static Vector3 getArrowMainZZBtn(){
		return new Vector3(-345.7862f,-95.45894f,0); 
	}
	
	/**(-363.0728,-189.6744,0)  */
	public static Vector3 getBOXPosMainZZBtn(){
		// A width of 1280 or more shifts x 25 units left, to -363.07 instead of -338.07; height is
		// not checked.
		if(Screen.width>=1280)
		{
			return new Vector3(-363.0728f,-189.6744f,0); 
		} 
		return new Vector3(-338.0728f,-189.6744f,0); 
	}
	
	/**升级建筑按钮 index:1 */
	public static Vector3 getArrowMainBtnUpdateBuilding(){ 
		// The branches run in order, so a width of 1280 or more wins before the exact 960×640 and
		// 1136×640 checks; for example, 1024×768 matches none and gets the default (-154.33,
		// -5.07, 0).
		if(Screen.width >= 1280){
			return new Vector3(-256.3828f,-8.790119f,0);
		}else if(Screen.width == 960 && Screen.height == 640){
			return new Vector3(-185.3681f,-9.550382f,0); 
		}else if(Screen.width == 1136 && Screen.height == 640){
			return new Vector3(-227.3264f,-1.037607f,0); 
		}
		return new Vector3(-154.3268f,-5.070179f,0); 
	}
	
	/// <summary>
	/// The box point has no screen branch, so only the arrow of this pair moves with screen size.
	/// </summary>
	public static Vector3 getBOXPosMainBtnUpdateBuilding(){ 
		return new Vector3(-154.8239f,-53.30478f,0f); 
	}
	
	/**兵营建筑按钮 index:2 */
	public static Vector3 getArrowMainBtnBuy(){
		return new Vector3(-2.591772f,-38.95276f,0f); 
	}
	
	public static Vector3 getBOXPosMainBtnBuy(){
		return new Vector3(-0.1425218f,-94.55314f,0f); 
	}
	
	public static Vector3 getArrowMainBtnReinforce(){
		return new Vector3(103.3579f,-47.51266f,0f); 
	}
	
	public static Vector3 getBOXPosMainBtnReinforce(){
		return new Vector3(107.3427f,-94.55314f,0f); 
	}
	
	/// <summary>
	/// Used by CtrlGuideZZSelect with DIR_DOWN and a circle click area scaled 1.5.
	/// </summary>
	public static Vector3 getArrowZZItem1(){
		return new Vector3(-335.1811f,-31.16562f,0);
	}
	
	public static Vector3 getBOXPosZZItem1(){ 
		return new Vector3(-332.2845f,-109.4183f,0f); 
	}
	
	public static Vector3 getArrowBattleItem1(){ 
		// A width of 1280 or more gives x -256.29, otherwise x -224.30; y stays the same.
		if(Screen.width>=1280){
			return new Vector3(-256.2888f,-3.322647f,0); 
		}
		return new Vector3(-224.2986f,-3.322647f,0); 
	}
	
	public static Vector3 getBOXPosBattleItem1(){ 
		return new Vector3(-315.0632f,-120.2114f,0); 
	}
	
	public static Vector3 getArrowBattleAttackBtn(){ 
		return new Vector3(205.9115f,-80.14879f,0);
	}
	
	public static Vector3 getBOXPosBattleAttackBtn(){ 
		// Only a width of exactly 854, at any height, uses the other point.
		if(Screen.width==854)
		{
			return new Vector3(-8f,-108.1522f,0f);
		} 
		return new Vector3(255.1371f,51.20729f,0);
	} 
	
	public static Vector3 getArrowGoodShopItem1(){ 
		// An exact 960×640 screen lowers the arrow to y 47.38; other sizes get y 131.73.
		if(Screen.width==960 && Screen.height==640){ 
			return new Vector3(43.63757f,47.38093f,0);
		}
		return new Vector3(43.63757f,131.7255f,0);
	}
	
	public static Vector3 getBOXGoodShopItem1(){ 
		// The width-to-height ratio is rounded to two places by formatting and parsing, so 960×640
		// gives exactly 1.5 and takes the first branch, while 1920×1080 gives 1.78. Every ratio
		// other than 1.5 returns (-130.41, 69.51, 0), whichever branch it takes.
		float radio=(float)Screen.width/(float)Screen.height;
		radio=float.Parse(radio.ToString("0.00"));
		if(radio == 1.5f){ 
			return new Vector3(-80.74585f,28.66751f,0);
		}else if( radio > 1.77){ 
			return new Vector3(-130.4103f,69.51303f,0);
		}
		return new Vector3(-130.4103f,69.51303f,0);
	}
	
	public static Vector3 getArrowBtnBuyGood(){ 
		return new Vector3(27.81494f,-179.9809f,0);
	}
	
	public static Vector3 getBOXBtnBuyGood(){ 
		return new Vector3(30.70852f,-122.823f,0); 
	}
	
	public static Vector3 getArrowBtnUpdateGood(){ 
		return new Vector3(-191.632f,0,0); 
	}
	
	public static Vector3 getBOXBtnUpdateGood(){ 
		return new Vector3(-193.9134f,-51.33001f,0); 
	}
}
