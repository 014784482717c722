/*
 * Parses one action of a battle report and turns it into an ordered list of FightActionCmd
 * entries, which FightActionCmd then classifies by comparing its cmd with the codes in FightConst.
 * parse(string) stores the mode, attacker, defender and attack command fields, adds an attack
 * entry and a skill entry, then adds one effect entry for each remaining group of three fields.
 * The predicates on FightActionCmd read only cmd, so cmd must be set before any of them is called.
 */
using System;
using System.Collections.Generic;

public class FightAction
{
    /// <summary>
    /// Slot positions 0 through 6 for the fields of an action line; INDEX_COUNT, 7, is one past the
    /// last slot.
    /// </summary>
    public const int INDEX_ATTACK_CMD = 0;
    public const int INDEX_ATTACKER_POSI = 1;
    public const int INDEX_DENENDER_POSI = 2;
    public const int INDEX_SKILL_CMD = 3;
    public const int INDEX_DAMAGE_CMD_BEGIN = 4;
    public const int INDEX_EFFECT_CMD = 5;
    public const int INDEX_EFFECT_POSI = 6;
    public const int INDEX_COUNT = 7;

    public FightAction()
    {
        time = 0f;
        // actionCmds starts empty and parse(string) only appends to it, so parsing twice on one
        // instance keeps the earlier entries.
        actionCmds = new List<FightActionCmd>();
    }

    /// <summary>
    /// 战斗部分命令读取行
    /// </summary>
    public string[] cmds
    {
        get;
        set;
    }

    /// <summary>
    /// 攻击命令
    /// </summary>
    public string attackCmd
    {
        get;
        set;
    }

    /// <summary>
    /// 攻击命令附加模式
    /// </summary>
    public string attackCmdMode
    {
        get;
        set;
    }

    /// <summary>
    /// 攻击方
    /// </summary>
    public string attackerPosi
    {
        get;
        set;
    }

    /// <summary>
    /// 防守方
    /// </summary>
    public string defenderPosi
    {
        get;
        set;
    }

    /// <summary>
    /// 技能命令
    /// </summary>
    public string skillCmd
    {
        get;
        set;
    }

    /// <summary>
    /// 技能命令攻击方
    /// </summary>
    public string skillPosi
    {
        get;
        set;
    }

    /// <summary>
    /// 效果命令
    /// </summary>
    public string effectCmd
    {
        get;
        set;
    }

    /// <summary>
    /// 效果命令数值
    /// </summary>
    public string effectValue
    {
        get;
        set;
    }

    /// <summary>
    /// 下一个指令开始时间，相对于战斗开始时间
    /// </summary>
    public float time
    {
        get;
        set;
    }

    /// <summary>
    /// 命令集合
    /// </summary>
    public List<FightActionCmd> actionCmds;

    /// <summary>
    /// Each character of splitter is a separate separator, so a splitter of ",;" splits on either
    /// character rather than on the two-character sequence. Empty fields are kept, so "a,,b" gives
    /// three entries. This overload only sets cmds and adds nothing to actionCmds.
    /// </summary>
    public void parse(string cmdMsg, string splitter)
    {
        cmds = cmdMsg.Split(splitter.ToCharArray());
    }

    /// <summary>
    /// Expects at least four '|' fields: mode, attacker position, defender position and attack
    /// command, then a skill command and zero or more effect groups of three. Because empty entries
    /// are removed, "a||b" yields two fields, so an empty field shifts every later field one place
    /// left instead of leaving a blank. With fewer than four fields the strs[3] read throws, after
    /// the first three fields have already been stored.
    /// </summary>
    public void parse(string action)
    {
        StringArrayStream stream = new StringArrayStream();
        stream.strs = action.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

        FightActionCmd attackCmd = new FightActionCmd();

        this.attackCmdMode = stream.readString();
        this.attackerPosi = stream.readString();
        this.defenderPosi = stream.readString();
        // Reads element 3 straight from the array rather than through readString.
        this.attackCmd = stream.strs[3];

        attackCmd.cmd = this.attackCmdMode;
        attackCmd.skillName = this.attackCmd;
        // The attack entry's values hold the attacker position first and the defender position
        // second.
        attackCmd.values.Add(this.attackerPosi);
        attackCmd.values.Add(this.defenderPosi);

        // When parse completes, the attack entry is at index 0 of this action's commands and the
        // skill entry at index 1.
        actionCmds.Add(attackCmd);

        FightActionCmd skillCmd = new FightActionCmd();
        skillCmd.cmd = stream.readString();
        // The attack's skillName is the skill command read here.
        attackCmd.skillName = skillCmd.cmd;

        actionCmds.Add(skillCmd);

        // Each pass consumes three fields: the first goes to values[0], the second becomes cmd and
        // the third goes to values[1]. For example, "21|FI_SH|300" gives cmd FI_SH with values
        // ["21", "300"].
        while (false == stream.eos())
        {
            FightActionCmd effectCmd = new FightActionCmd();
            effectCmd.values.Add(stream.readString());
            effectCmd.cmd = stream.readString();
            effectCmd.values.Add(stream.readString());
            actionCmds.Add(effectCmd);
        }
    }
    /// <summary>
    /// True only for FI_GJ, so every other string, including FI_ZF, gives false. A null str throws
    /// because Equals is called on it.
    /// </summary>
    public bool isCmd(string str)
    {
        if (str.Equals(FightConst.ACTION_CMD_FI_GJ))
        {
            return true;
        }
        return false;
    }
}

/// <summary>
/// One parsed command. values starts as an empty list, and parse fills it with positions or effect
/// operands depending on which part of the action created the entry.
/// </summary>
public class FightActionCmd
{
    public FightActionCmd()
    {
        time = 0f;
        values = new List<string>();
    }

    /// <summary>
    /// 命令
    /// </summary>
    public string cmd
    {
        get;
        set;
    }

    /// <summary>
    /// 下一个指令开始时间，相对于战斗开始时间
    /// </summary>
    public float time
    {
        get;
        set;
    }

    /// <summary>
    /// 技能名
    /// </summary>
    public string skillName
    {
        get;
        set;
    }

    /// <summary>
    /// 命令数值模式
    /// </summary>
    public List<string> values
    {
        get;
        set;
    }

    /// <summary>
    /// 是否为攻击命令
    /// </summary>
    /// <returns></returns>
    public bool isFight()
    {
        // True for the nine FI_ codes listed, and FI_SQJS is not among them. Equals here is
        // ordinal and case-sensitive, so "fi_gj" gives false.
        if (cmd.Equals(FightConst.ACTION_CMD_FI_GJ) ||
            cmd.Equals(FightConst.ACTION_CMD_FI_ZF) ||
            cmd.Equals(FightConst.ACTION_CMD_FI_BJ) ||
            cmd.Equals(FightConst.ACTION_CMD_FI_DD) ||
            cmd.Equals(FightConst.ACTION_CMD_FI_FJ) ||
            cmd.Equals(FightConst.ACTION_CMD_FI_HB) ||
            cmd.Equals(FightConst.ACTION_CMD_FI_SB) ||
            cmd.Equals(FightConst.ACTION_CMD_FI_SH) ||
            cmd.Equals(FightConst.ACTION_CMD_FI_SQ)
            )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否为攻击命令
    /// </summary>
    /// <returns></returns>
    public bool isFightAttack()
    {
        // A subset of isFight that covers only the two plain attack codes FI_GJ and FI_ZF.
        if (cmd.Equals(FightConst.ACTION_CMD_FI_GJ) ||
            cmd.Equals(FightConst.ACTION_CMD_FI_ZF)
             )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否为群攻
    /// </summary>
    /// <returns></returns>
    public bool isFightAttackAll()
    {
        // All three codes checked here are also accepted by isSkill.
        if (cmd.Equals(FightConst.ACTION_CMD_SK_QMCJ) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_SDJX) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_DCJS)
             )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否为伤害
    /// </summary>
    /// <returns></returns>
    public bool isFightDamage()
    {
        if (cmd.Equals(FightConst.ACTION_CMD_FI_SH))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否为士气增加
    /// </summary>
    /// <returns></returns>
    public bool isFightMoraleIncrease()
    {
        if (cmd.Equals(FightConst.ACTION_CMD_FI_SQ))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否为士气减少
    /// </summary>
    /// <returns></returns>
    public bool isFightMoraleDecrease()
    {
        // FI_SQJS is also matched by isFightDamageDecrease.
        if (cmd.Equals(FightConst.ACTION_CMD_FI_SQJS))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 是否为伤害
    /// </summary>
    /// <returns></returns>
    public bool isFightDamageIncrease()
    {
        // Matches the same single code as isFightMoraleIncrease, so the two always return the same
        // value.
        if (cmd.Equals(FightConst.ACTION_CMD_FI_SQ))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否为伤害
    /// </summary>
    /// <returns></returns>
    public bool isFightDamageDecrease()
    {
        // True whenever isFightDamage or isFightMoraleDecrease is true, and for no other code.
        if (cmd.Equals(FightConst.ACTION_CMD_FI_SH) || cmd.Equals(FightConst.ACTION_CMD_FI_SQJS))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否为技能播报
    /// </summary>
    /// <returns></returns>
    public bool isSkill()
    {
        // Checks eighteen skill codes. SK_XYTX itself and other registered SK_ codes such as
        // SK_ADCC are not listed, so they report false here.
        if (cmd.Equals(FightConst.ACTION_CMD_SK_BSFZ) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_CQZR) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_DCJS) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_FKWZ) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_FSFJ) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_GW) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_KNZS) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_MJZX) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_QMCJ) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_SDJ) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_SDJX) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_SMMF) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_TJCF) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_TSSH) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_XYTX1) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_XYTX2) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_YSJF) ||
            cmd.Equals(FightConst.ACTION_CMD_SK_ZZHJ)
             )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获得特殊状态播报
    /// </summary>
    /// <returns></returns>
    public bool isState()
    {
        // These four ST_ codes are exactly the ST_ entries that FightConst registers.
        if (cmd.Equals(FightConst.ACTION_CMD_ST_HL) ||
            cmd.Equals(FightConst.ACTION_CMD_ST_SH) ||
            cmd.Equals(FightConst.ACTION_CMD_ST_TB) ||
            cmd.Equals(FightConst.ACTION_CMD_ST_ZF)
             )
        {
            return true;
        }
        return false;
    }
}
