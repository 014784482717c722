/*
 * Holds the string codes used in battle actions, grouped by prefix into FI_ fight codes, SK_ skill
 * codes and ST_ state codes, plus layout sizes and depth values. A single instance, created on the
 * first getInstance call, owns regActionCmds, which the private constructor fills so that
 * isRegisteredCmd can tell whether a code is known. FightActionCmd compares its cmd against these
 * same constants.
 */
using System;
using System.Collections.Generic;

public class FightConst
{
    // 远程普通攻击
    public const string ACTION_CMD_FI_GJ = "FI_GJ";
    // 近战普通攻击
    public const string ACTION_CMD_FI_ZF = "FI_ZF";
    // 防御
    public const string ACTION_CMD_FI_BJ = "FI_BF";
    // 弹道
    public const string ACTION_CMD_FI_DD = "FI_DD";
    // 反击
    public const string ACTION_CMD_FI_FJ = "FI_FJ";
    // 行动
    public const string ACTION_CMD_FI_HB = "FI_HB";
    // 士兵
    public const string ACTION_CMD_FI_SB = "FI_SB";
    // 伤害
    public const string ACTION_CMD_FI_SH = "FI_SH";
    // 士气
    public const string ACTION_CMD_FI_SQ = "FI_SQ";
    // 队尾士气
    public const string ACTION_CMD_FI_SQJS = "FI_SQJS";


    // 普通
    public const string ACTION_CMD_COMMON = "COMMON";
    // 普通攻击
    public const string ACTION_CMD_SK_PT = "SK_PT";
    // 暗刀出鞘
    public const string ACTION_CMD_SK_ADCC = "SK_ADCC";
    // 白死防止
    public const string ACTION_CMD_SK_BSFZ = "SK_BSFZ";
    // 弃马执戟
    public const string ACTION_CMD_SK_CQZR = "SK_CQZR";
    //u单车劲射
    public const string ACTION_CMD_SK_DCJS = "SK_DCJS";
    // 反客为主
    public const string ACTION_CMD_SK_FKWZ = "SK_FKWZ";
    // 飞扫飞剑
    public const string ACTION_CMD_SK_FSFJ = "SK_FSFJ";
    // 横扫千军
    public const string ACTION_CMD_SK_HLTX = "SK_HLTX";
    //刚猛攻击 近战斩击
    public const string ACTION_CMD_SK_GW = "SK_GW";
    // 孔雀展翅
    public const string ACTION_CMD_SK_KNZS = "SK_KNZS";
    // 秘箭蔟射
    public const string ACTION_CMD_SK_MJZX = "SK_MJZX";
    // 漫天轻甲
    public const string ACTION_CMD_SK_MTQL = "SK_MTQL";
    // 排列横射
    public const string ACTION_CMD_SK_PLGJ = "SK_PLGJ";
    // 奇门出击
    public const string ACTION_CMD_SK_QMCJ = "SK_QMCJ";
    // 强袭攻锋
    public const string ACTION_CMD_SK_QYGJ = "SK_QYGJ";
    // 纵驱横袭
    public const string ACTION_CMD_SK_QZQW = "SK_QZQW";
    // 散队劲射
    public const string ACTION_CMD_SK_SDJ = "SK_SDJ";
    // 散队劲射
    public const string ACTION_CMD_SK_SDJX = "SK_SDJX";
    // 矛刺急进
    public const string ACTION_CMD_SK_SGWS = "SK_SGWS";
    // 神秘莫防
    public const string ACTION_CMD_SK_SMMF = "SK_SMMF";
    // 突骑冲刺
    public const string ACTION_CMD_SK_TJCF = "SK_TJCF";
    // 纯手横扫
    public const string ACTION_CMD_SK_TSSH = "SK_TSSH";
    // 玄武天象
    public const string ACTION_CMD_SK_XYTX = "SK_XYTX";
    // 玄武天象1
    public const string ACTION_CMD_SK_XYTX1 = "SK_XYTX1";
    // 玄武天象2
    public const string ACTION_CMD_SK_XYTX2 = "SK_XYTX2";
    // 月牙剑法
    public const string ACTION_CMD_SK_YSJF = "SK_YSJF";
    // 疑兵之击
    public const string ACTION_CMD_SK_YZZJ = "SK_YZZJ";
    // 远程技巧
    public const string ACTION_CMD_SK_ZYJS = "SK_ZYJS";
    // 诸葛弘机弩
    public const string ACTION_CMD_SK_ZZHJ = "SK_ZZHJ";

    // 混乱状态
    public const string ACTION_CMD_ST_HL = "ST_HL";
    // 士气
    public const string ACTION_CMD_ST_SH = "ST_SH";
    // 投机造成减免伤害
    public const string ACTION_CMD_ST_TB = "ST_TB";
    // 守备
    public const string ACTION_CMD_ST_ZF = "ST_ZF";

    /// <summary>
    /// Layout values share one unit space: the screen is 800 by 480, each anchor margin is 40, and
    /// lights are twice the soldier size on each axis, 32 against 16.
    /// </summary>
    public const float SCREEN_WIDTH = 800f;
    public const float SCREEN_HEIGHT = 480f;
    public const float UI_ANCHOR_TOP = 40f;
    public const float UI_ANCHOR_BOTTOM = 40f;
    public const float UI_ANCHOR_LEFT = 40f;
    public const float UI_ANCHOR_RIGHT = 40f;
    public const float SOLDIER_WIDTH = 16f;
    public const float SOLDIER_HEIGHT = 16f;
    public const float LIGHT_WIDTH = 32f;
    public const float LIGHT_HEIGHT = 32f;

    /// <summary>
    /// Depths run from 0 for soldiers down to -0.1, in the order soldier, light, tips, sky, then
    /// map and UI, which share the same value.
    /// </summary>
    public const float DEPTH_MAP = -0.1f;
    public const float DEPTH_SOLDIER = 0f;
    public const float DEPTH_LIGHT = -0.01f;
    public const float DEPTH_TIPS = -0.02f;
    public const float DEPTH_SKY = -0.03f;
    public const float DEPTH_UI = -0.1f;

    /// <summary>
    /// Filled once by the constructor with 42 codes: ten FI_, 28 SK_ and four ST_. COMMON and SK_PT
    /// are left out, so isRegisteredCmd returns false for them. The list is public, so callers can
    /// change it after construction.
    /// </summary>
    public List<string> regActionCmds;

    private FightConst()
    {
        // init creates the empty list and initActionCmds fills it with the known action commands.
        init();
        initActionCmds();
    }

    /// <summary>
    /// Null until the first getInstance call. Every later call returns the same object, so
    /// regActionCmds is built only once.
    /// </summary>
    private static FightConst _instance = null;

    public static FightConst getInstance()
    {
        if (_instance == null)
        {
            _instance = new FightConst();
        }
        return _instance;
    }

    private void init()
    {
        regActionCmds = new List<string>();
    }
    /// <summary>
    /// Running this before init throws a NullReferenceException because regActionCmds would still
    /// be null. Running it twice would add every code a second time.
    /// </summary>
    private void initActionCmds()
    {
        regActionCmds.Add(ACTION_CMD_FI_GJ);
        regActionCmds.Add(ACTION_CMD_FI_ZF);
        regActionCmds.Add(ACTION_CMD_FI_BJ);
        regActionCmds.Add(ACTION_CMD_FI_DD);
        regActionCmds.Add(ACTION_CMD_FI_FJ);
        regActionCmds.Add(ACTION_CMD_FI_HB);
        regActionCmds.Add(ACTION_CMD_FI_SB);
        regActionCmds.Add(ACTION_CMD_FI_SH);
        regActionCmds.Add(ACTION_CMD_FI_SQ);
        regActionCmds.Add(ACTION_CMD_FI_SQJS);

        regActionCmds.Add(ACTION_CMD_SK_ADCC);
        regActionCmds.Add(ACTION_CMD_SK_BSFZ);
        regActionCmds.Add(ACTION_CMD_SK_CQZR);
        regActionCmds.Add(ACTION_CMD_SK_DCJS);
        regActionCmds.Add(ACTION_CMD_SK_FKWZ);
        regActionCmds.Add(ACTION_CMD_SK_FSFJ);
        regActionCmds.Add(ACTION_CMD_SK_HLTX);
        regActionCmds.Add(ACTION_CMD_SK_GW);
        regActionCmds.Add(ACTION_CMD_SK_KNZS);
        regActionCmds.Add(ACTION_CMD_SK_MJZX);
        regActionCmds.Add(ACTION_CMD_SK_MTQL);
        regActionCmds.Add(ACTION_CMD_SK_PLGJ);
        regActionCmds.Add(ACTION_CMD_SK_QMCJ);
        regActionCmds.Add(ACTION_CMD_SK_QYGJ);
        regActionCmds.Add(ACTION_CMD_SK_QZQW);
        regActionCmds.Add(ACTION_CMD_SK_SDJ);
        regActionCmds.Add(ACTION_CMD_SK_SDJX);
        regActionCmds.Add(ACTION_CMD_SK_SGWS);
        regActionCmds.Add(ACTION_CMD_SK_SMMF);
        regActionCmds.Add(ACTION_CMD_SK_TJCF);
        regActionCmds.Add(ACTION_CMD_SK_TSSH);
        regActionCmds.Add(ACTION_CMD_SK_XYTX);
        regActionCmds.Add(ACTION_CMD_SK_XYTX1);
        regActionCmds.Add(ACTION_CMD_SK_XYTX2);
        regActionCmds.Add(ACTION_CMD_SK_YSJF);
        regActionCmds.Add(ACTION_CMD_SK_YZZJ);
        regActionCmds.Add(ACTION_CMD_SK_ZYJS);
        regActionCmds.Add(ACTION_CMD_SK_ZZHJ);


        regActionCmds.Add(ACTION_CMD_ST_HL);
        regActionCmds.Add(ACTION_CMD_ST_SH);
        regActionCmds.Add(ACTION_CMD_ST_TB);
        regActionCmds.Add(ACTION_CMD_ST_ZF);
    }

    /// <summary>
    /// Linear search with ordinal, case-sensitive comparison. A null cmd returns false because the
    /// list holds no null.
    /// </summary>
    public bool isRegisteredCmd(string cmd)
    {
        return regActionCmds.Contains(cmd);
    }
}
