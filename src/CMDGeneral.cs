/*
 * Sends one-way requests to the server through NIOSocket and returns nothing, so any reply is
 * handled elsewhere. Each method packs its arguments as text into a string array, reads the static
 * NIOSocket.uid at call time and wraps both in a Command with its own request code. It then hands
 * the Command to the NIOSocket singleton. Every Command here gets 41200 as its fourth argument,
 * whatever the request code. The methods keep no state and need no order among themselves, but the
 * socket and uid must be ready before any of them runs.
 */
using UnityEngine;
using System;using System.Text;public class CMDGeneral {
	
	//训练场初始化命令
	public static void cmdTrainInit(){
		// A fixed "0" fills the single parameter slot because this request takes no input from the
		// caller.
		string []p = new string[]{"0"};int uid = NIOSocket.uid;
		Command cmd = new Command(41100,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//征召初始化命令
	public static void cmdZhaoMuInit(){
		// Same shape as cmdTrainInit, but the request code is 41200, which is also the value every
		// method here passes fourth.
		string []p = new string[]{"0"};int uid = NIOSocket.uid;
		Command cmd = new Command(41200,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//征兵初始化命令
	public static void cmdZhengBingInit(){
		string []p = new string[]{"0"};int uid = NIOSocket.uid;
		Command cmd = new Command(14101,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//征兵点击免费征兵命令
	public static void cmdZhengBingFreeSoilder(){
		// Sends one empty string rather than "0", so the parameter array still has exactly one
		// element.
		string []p = new string[]{string.Empty};int uid = NIOSocket.uid;
		Command cmd = new Command(14100,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//征兵点击单价征兵命令
	public static void cmdZhengBingSend(int number,float price){
		// Both values become text, so 5 and 2.5f give "5" and "2.5". The float conversion follows
		// the current culture's number format.
		string []p = new string[]{string.Empty+number,""+price};int uid = NIOSocket.uid;
		Command cmd = new Command(14102,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}

	//武将详情装备初始化
	public static void cmdInitGeneralEquipment(string generalid){
		string []p = new string[]{ "1" };string []p1 = new string[]{generalid};int uid = NIOSocket.uid;
		Command cmd = new Command(39205,uid,p1,41200);NIOSocket.getInstance().send(cmd);
	}
	
	//设备列表初始化
	public static void cmdEquipmentListByType(int type){
		string []p = new string[]{string.Empty+type};int uid = NIOSocket.uid;
		Command cmd = new Command(39206,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
	
	//装备武将点击调用
	public static void cmdClickEquipmentGeneral(int general){
		string []p = new string[]{string.Empty+general};int uid = NIOSocket.uid;
		Command cmd = new Command(39200,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
	
	//装备武将
	public static void cmdEquipInstall(int storeid,int general){
		// Store id comes first and general id second. Installing and removing use this same layout
		// and differ only in code, 39201 versus 39202.
		string []p = new string[]{string.Empty+storeid,string.Empty+general};int uid = NIOSocket.uid;
		Command cmd = new Command(39201,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
	
	//卸载武将
	public static void cmdEquipUNInstall(int storeid,int general){
		string []p = new string[]{string.Empty+storeid,string.Empty+general};int uid = NIOSocket.uid;
		Command cmd = new Command(39202,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
	
	//全部卸下武将设备
	public static void cmdEquipUNInstallAll(int general){
		// Removing everything reuses the two-slot layout of a single removal, with "0" in the
		// store-id position.
		string []p = new string[]{"0",string.Empty+general};int uid = NIOSocket.uid;
		Command cmd = new Command(39203,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}

	//初始科技
	public static void cmdKeJiInit(){
		// An empty string keeps a one-element parameter array for a request with no argument.
		string []p = new string[]{string.Empty};int uid = NIOSocket.uid;
		Command cmd = new Command(42201,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
	
	//升级科技
	public static void cmdKeJiUpdate(int techID){
		string []p = new string[]{string.Empty+techID};int uid = NIOSocket.uid;
		Command cmd = new Command(42200,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
	
	//开始训练命令
	public static void cmdStartTrain(int generalid,int traintimemodelid){
		// General id goes first and training time model id second. cmdEndTrain sends the same pair
		// under 41102.
		string []p = new string[]{string.Empty+generalid,""+traintimemodelid};int uid = NIOSocket.uid;
		Command cmd = new Command(41101,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//点击所选武将命令
	public static void cmdClickGeneralInList(int generalid){
		string []p = new string[]{string.Empty+generalid};int uid = NIOSocket.uid;
		Command cmd = new Command(41107,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//完成训练命令
	public static void cmdEndTrain(int generalid,int traintimemodelid){
		string []p = new string[]{string.Empty+generalid,""+traintimemodelid};int uid = NIOSocket.uid;
		Command cmd = new Command(41102,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//增加训练位置命令
	public static void cmdAddTrainPosition(){
		string []p = new string[]{string.Empty};int uid = NIOSocket.uid;
		Command cmd = new Command(41106,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	// 招募武将命令
	public static void cmdZhaoMuGeneral(int generalid){
		string []p =new string[]{string.Empty+generalid};int uid = NIOSocket.uid;
		Command cmd = new Command(41201,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//开除武将命令
	public static void cmdFireGeneral(int generalid){
		string []p = new string []{string.Empty+generalid};int uid = NIOSocket.uid;
		Command cmd = new Command(42105,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//进入阵法
	public static void cmdZhengFaInit(){
		string []p = new string[]{string.Empty};int uid = NIOSocket.uid;
		Command cmd = new Command(42103,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//点击阵型
	public static void cmdClickFormation(int formationid){
		string []p = new string[]{string.Empty+formationid};int uid = NIOSocket.uid;
		Command cmd = new Command(42106,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
	
	//点击设置默认阵型
	public static void cmdSetDefaultFormation(int formationid){
		string []p = new string[]{string.Empty+formationid};int uid = NIOSocket.uid;
		Command cmd = new Command(42104,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
	
	//下阵
	public static void cmdDownFromFormation(int zf_id){
		string []p = new string[]{string.Empty+zf_id};int uid = NIOSocket.uid;
		Command cmd = new Command(42107,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
	//上下阵
	//下阵
	public static void cmdDownFromFormationSingleGeneral(int zf_id ,int nineGridID){
		// This method and cmdUPToFormationSingleGeneral share code 42102. The second parameter is
		// "slot:general", and the literal text "null" in place of a general id, as in "4:null",
		// empties that slot.
		string []p = new string[]{string.Empty+zf_id,nineGridID+":"+"null"};int uid = NIOSocket.uid;
		Command cmd = new Command(42102,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
	
	//上阵
	public static void cmdUPToFormationSingleGeneral(int zf_id ,int nineGridID ,int generalid){
		// Placing general 1007 in slot 4 of formation 2 sends ["2", "4:1007"].
		string []p = new string[]{string.Empty+zf_id,nineGridID+":"+generalid};int uid = NIOSocket.uid;
		Command cmd = new Command(42102,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
	
	//进入培养命令
	public static void cmdPaiYangInit(){
		string []p = new string[]{string.Empty};int uid = NIOSocket.uid;
		Command cmd = new Command(41300,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
//  点击培养命令
	public static void cmdClickPeiyangGeneral(int generalid){
		string []p = new string[]{string.Empty+generalid};int uid = NIOSocket.uid;
		Command cmd = new Command(41302,uid,p,41200);NIOSocket.getInstance().send(cmd);
	}
	
	//洗练属性命令
	public static void cmdWashAttri(int generalid,int modeid){
		// modeid goes out as text right after the general id.
		string []p = new string[]{string.Empty+generalid,""+modeid};int uid = NIOSocket.uid;
		Command cmd = new Command(41301,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//保留属性命令
	public static void cmdKeepAttri(int generalid){
		// Keeping and replacing share code 41303 and differ only in the second parameter: "0" here
		// and "1" in cmdReplaceAttri.
		string []p = new string[]{string.Empty+generalid,"0"};int uid = NIOSocket.uid;
		Command cmd = new Command(41303,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//替换属性命令
	public static void cmdReplaceAttri(int generalid){
		string []p = new string[]{string.Empty+generalid,"1"};int uid = NIOSocket.uid;
		Command cmd = new Command(41303,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
	//突破属性命令
	public static void cmdGeneralShift(int generalid){
		// Uses code 41304 with the same [id, "1"] layout that cmdReplaceAttri sends.
		string []p = new string[]{string.Empty+generalid,"1"};int uid = NIOSocket.uid;
		Command cmd = new Command(41304,uid,p,41200);
		NIOSocket.getInstance().send(cmd);
	}
	
}
