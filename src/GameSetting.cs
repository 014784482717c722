/*
 * Holds settings shared across the whole program as static members: resource paths, Unity tags,
 * layer names, state ids and mutable flags. Other classes read them directly. GameSound writes
 * isSoundBackOpen and isSoundEffectOpen, and its audio tag and prefab path use the same strings as
 * TAG_AUDIO_PLAYER and PREFAB_PATH_AUDIOPLAYER. Members marked const are copied into the calling
 * code at compile time, while static readonly ones are read at run time. Changing a const value
 * therefore needs its callers rebuilt.
 */
using System;
using UnityEngine;

public class GameSetting : object
{
    /**渠道服务器区服*/
    public static int state;//当前区服
	public static bool IS_SUPPORT_CD  = true;  //默认支持CD
	
	public static readonly string PATH_TIANFU = "ui/ui_tianfu";//太乙平台图片资源目录
	
	public static readonly string PATH_SHENSHI = "ui/ui_shenshi";//太乙平台图片资源目录
	
	public static readonly string PATH_SHENSHI_15 = "ui/ui_shenshi_1.5";//1.5 太乙平台图片资源目录
	
	public static readonly string PATH_ZHENFA = "ui/ui_zhenfaupdate";//阵法平台
	
	public static readonly string PATH_ZHENFA_15 = "ui/ui_zhenfaupdate_1.5";//阵法平台
	
	public static readonly string PATH_GENERAL = "_Prefabs/preGeneral/UI_General";//武将界面
	
	public static readonly string PATH_GENERAL_15 = "_Prefabs/preGeneral/UI_General_1.5";//武将界面
	
	public static readonly string PATH_HOMEOFFICE_15 = "_Prefabs/prehomeoffice/UI_HomeOffice_1.5";//府衙5.0
	
	
    public const string TAG_GLOBAL_MENU = "globalmenu";
    public const string TAG_COMMON_DIALOG = "tipdialog";
	public const string TAG_AUDIO_PLAYER = "audioPlayer";
	public const string TAG_HOMEOFFICE = "homeoffice";
	/// <summary>
	/// These alias CSStateConst values, which must themselves be constants for these lines to
	/// compile.
	/// </summary>
	public const int STATE_MAINCITY = CSStateConst.STATE_MAIN_PAGE;
	public const int STATE_WORLD = CSStateConst.STATE_WORLD;
	public const int STATE_AREA = CSStateConst.STATE_AREA;
	
	//总的通用2DUI层名称，如果要修正可以做var处理
	public static readonly string LAYER_CONST_NGUIUI = "ngui_ui";
	public static readonly string LAYER_CONST_MAP = "ngui_map";
	public static readonly string LAYER_CONST_MENU = "ngui_menu";
    
    public const string TAG_PANEL_GENERAL = "subPanelGeneral";
    public const string TAG_PANEL_GOOD = "subPanelGood";
    public const string TAG_PANEL_LEGION0 = "subPanelLegion0";
    public const string TAG_PANEL_LEGION1 = "subPanelLegion1";
    public const string TAG_TOAST = "labeltoast";
	public const string TAG_CHAT = "ChatPanel";
	public const string TAG_GUIDE_DIALOG = "guidedialog";
	
	
	public const string TAG_BUILDING_UPDATEOK_EFFICT = "buildingUpdateSprite";
    public const string TAG_AREA_MAP = "areamaptag";
	public const string TAG_ZZ_BIG_MAP = "zzBigMap";
	public const string TAG_ZZ_BattleScene = "zzmapdetail";
	public const string TAG_TIANFU = "ui_tianfu";
	public const string TAG_LOGIN_MAIN = "loginmain";
	public const string TAG_LOGIN_SETTING = "loginset";
	public const string TAG_LOGIN_REG = "regui";
	
	public const string PREFAB_PATH_AUDIOPLAYER = "comm/audioPlayer";
	
	
	/// <summary>
	/// Declared as System.String, which is the same type as string.
	/// </summary>
	public static readonly String PATH_ATALS_1 = "atals/anim/animUpdateOK_Atlas";
	public static readonly String PATH_ATALS_2 = "atals/anim/animTaskAccepted_Atlas";
	public static readonly String PATH_ATALS_3 = "atals/anim/animTaskFinished_Atlas";
	
	
	/// <summary>
	/// Reference screen size is 800 by 480, a 5:3 ratio.
	/// </summary>
	public const int LCD_BASE_W = 800;
	public const int LCD_BASE_H = 480;
	/// <summary>
	/// Both start at 0, and no member of this class assigns them.
	/// </summary>
	public static float LCDW = 0;
	public static float LCDH = 0;

	
	
	/// <summary>
	/// These are public, static and writable, so any class can change them; GameSound copies the
	/// stored sound preferences into the last two.
	/// </summary>
	public static bool IS_SHOW_AUTOREG_TIPS = true;//开始游戏提醒，是否进入自动注册，提醒窗
	public static bool ISRUN_GUIDE = true;
	public static bool isSoundEffectOpen = true;
	public static bool isSoundBackOpen = true;
	
	public static int oldstate = -10240;
	
}
