/*
 * Builds and sends the legion requests: each static method packs its arguments as strings, stamps
 * the request with NIOSocket.uid and hands a Command to the NIOSocket singleton. None of them
 * waits for or reads a reply. Callers such as CtrlJiaRuJunTuan subscribe a DParserArmy handler
 * before calling and react when it fires. Paged requests send a zero-based page index together
 * with LINES_PER_PAGE, so both sides have to agree on the page size.
 */
using UnityEngine;
using System;

public class CMDLegion
{
    /// <summary>
    /// Rows per page for the paged requests. CtrlJiaRuJunTuan uses the same value to work out its
    /// page bounds, so changing it here changes both the request and the client-side limits.
    /// </summary>
    public const int LINES_PER_PAGE = 12;
    
    public CMDLegion()
    {
    }

    public static void cmdAddLegionInit(int page) {
    	// The page is zero-based, so page 2 sends {"2", "12", " "}; the last element is a single
    	// space.
    	string[] dataArr = new String[] {"" + page, "" + LINES_PER_PAGE, " "};
    	int framTime = NIOSocket.uid;
        // Every request in this class passes 32121 as the last Command argument; only the first
        // argument and the data array differ from method to method.
        Command	cmd = new Command(32100, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    public static void cmdJoinApply(int legionid, string validate) {
    	// Concatenating with an empty string turns a null validate text into an empty field rather
    	// than throwing.
    	string[] dataArr = new String[] {"" + legionid, "" + validate};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32109, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    // 申请取消军团
    public static void cmdCancelJoinApply() {
    	// Requests with no real argument still send a one-element array, "0" here and an empty
    	// string in some other methods.
    	string[] dataArr = new String[] {"0"};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32110, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    // 建立军团
    public static void cmdCreateLegion(String legionName, String legionJunCalteno, String sign) {
    	// Fields go out in the order name, flag, sign, and a null value becomes an empty field.
    	string[] dataArr = new String[] {"" + legionName, "" + legionJunCalteno, "" + sign};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32102, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    // 查看军团信息
    public static void cmdLegionInfoInit() {
    	string[] dataArr = new String[] {""};
    	int framTime = NIOSocket.uid;
        // Here the request code and the last argument are the same value.
        Command	cmd = new Command(32121, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    public static void cmdModifyLegionSign(String sign) {
    	string[] dataArr = new String[] {"" + sign};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32112, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    public static void cmdModifyJunCalteno(String junhui) {
    	string[] dataArr = new String[] {"" + junhui};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32123, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    // 修改军团名称
    public static void cmdModifyLegionName(int legionid, String newname) {
    	// The legion id travels with the new name, while the sign and flag edits above send only
    	// the new value.
    	string[] dataArr = new String[] {"" + legionid, "" + newname};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32125, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }  
    // 申请解散军团
    public static void cmdDismissLegion() {
        string[] dataArr = new String[] { "0" };
        int framTime = NIOSocket.uid;
        Command cmd = new Command(32126, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    // 取消解散军团
    public static void cmdDismissLegionCancel() {
        string[] dataArr = new String[] { "0" };
        int framTime = NIOSocket.uid;
        Command cmd = new Command(32127, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    // 退出军团
    public static void cmdExitLegion() {
    	string[] dataArr = new String[] {"0"};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32113, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }

// 军团成员列表
    public static void cmdLegionMemberInit(int page) {
    	// Same paging layout as cmdAddLegionInit: zero-based page, page size, then a single space.
    	string[] dataArr = new String[] {"" + page ,"" + LINES_PER_PAGE, " "};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32101, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    // 军团成员PK
    public static void cmdLegionMemberPK(int memberPlayerid) {
    	string[] dataArr = new String[] {"" + memberPlayerid};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(31116, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    // 成员转让军团
    public static void cmdLegionMemberZhuanLian(int memberPlayerid) {
    	string[] dataArr = new String[] {"" + memberPlayerid};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32108, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }

     // 移除成员
    public static void cmdLegionMemberKick(int memberPlayerid) {
    	string[] dataArr = new String[] {"" + memberPlayerid};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32107, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    public static void cmdLegionMemberUpdateZhiWei() {
    	string[] dataArr = new String[] {""};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32116, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    } 

    public static void cmdLegionKeJiInit(){
    	string[] dataArr = new String[] {""};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32117, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }

    public static void cmdLegionKeJiSetDefault(int techid){
    	string[] dataArr = new String[] {""+techid};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32118, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }

    public static void cmdLegionKeJiUpdateJunCalteno(int nextupGold){
    	string[] dataArr = new String[] {""+nextupGold};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32122, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }

    // 军团捐铜钱
    public static void cmdLegionKeJiJuanZheng(int copper, int techid) {
    	// The amount comes first and the tech id second, so donating 500 copper to tech 3 sends
    	// {"500", "3"}.
    	string[] dataArr = new String[] {""+copper, "" + techid};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32120, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }

    public static void cmdLegionApplyforInit() {
    	// There is no page parameter, so every call asks for page 0 with LINES_PER_PAGE rows.
    	string[] dataArr = new String[] {"0", "" + LINES_PER_PAGE};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32103, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    public static void cmdLegionDefuseJoinIn(int playerid) {
    	string[] dataArr = new String[] {"" + playerid};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32105, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
    public static void cmdLegionPassedJoinIn(int playerid) {
    	string[] dataArr = new String[] {"" + playerid};
    	int framTime = NIOSocket.uid;
        Command	cmd = new Command(32104, framTime, dataArr, 32121);
        NIOSocket.getInstance().send(cmd);
    }
}
