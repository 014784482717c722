/*
 * Tracks one battle team's soldiers, flag and troop counts, and sets up the motion of a lead
 * soldier when it attacks. subTroops lowers troops, marks the tail soldier dead as blocks of
 * troops are lost, and destroys the flag on the first drop to zero. setStateAttacker resets the
 * attacker's first soldier and either plays an attack in place or calls setStateAttackerMove,
 * which uses getDefSize and isReckRole to choose a target beside the defender, splits the offset
 * into steps and sets a curved path. The MonoBehaviours below either show the fight log and load a
 * scene, or have empty bodies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


public class PkSoldierTeam
{
    /// <summary>
    /// Arc height given to setParabolaABC: the arc's middle point has 80 subtracted from its y.
    /// </summary>
    public const float ParabolaH = 80f;//抛物线高度

    public PkSoldierTeam()
    {
        init();
    }

    ///
    /// 名称
    ///
    public string name { get; set; }
    ///
    /// id
    ///
    public string id { get; set; }
    ///
    /// 属于谁
    ///
    public string posi { get; set; }
    ///
    /// 士兵队
    ///
    public List<GeneralFZ> soldiers { get; set; }
    ///
    /// 队旗
    ///
    public GameObject flag { get; set; }
    ///
    /// 是否还活着
    ///
    public bool alive { get; set; }

    ///
    /// 当前部队兵力
    ///
    public int currentTroops { get; set; }

    ///
    /// 该队最大兵力
    ///
    public int maxTroops { get; set; }
    ///
    /// 当前方块数量
    ///
    public int troopsCount { get; set; }
    ///
    /// 当前显示方块
    ///
    public int troopsDisplayCount { get; set; }
    /// <summary>
    /// 初始化
    /// </summary>
    public void init()
    {
        // All counts start at 0, so troopsCount must be set above 0 before subTroops, which
        // divides by it.
        soldiers = new List<GeneralFZ>();
        alive = true;
        this.currentTroops = 0;
        this.maxTroops = 0;
        this.troopsCount = 0;
        this.troopsDisplayCount = 0;

    }

    /// <summary>
    /// 清空士兵队
    /// </summary>
    public void clear()
    {
        soldiers.Clear();
    }

    /// <summary>
    /// 减兵力
    /// </summary>
    public void subTroops(int troops)
    {
        this.currentTroops -= troops;
        // a is troops per block. For example, maxTroops 1000 and troopsCount 10 give a = 100. With
        // troopsDisplayCount 10 and currentTroops 1000, subTroops(250) leaves 750, which is at
        // most 900 and then at most 800, so removeAtTail runs twice; troopsDisplayCount ends at 8
        // because 750 exceeds 700. troopsCount 0 throws DivideByZeroException.
        int a = this.maxTroops / this.troopsCount;
        int remainder = a * (this.troopsDisplayCount - 1);
        // One block is hidden for each block's worth of troops lost: the loop marks the tail
        // soldier while the troops left fit in one block fewer than are shown.
        while (this.currentTroops <= remainder)
        {
            removeAtTail();
            this.troopsDisplayCount--;
            // Stops once no blocks are shown, even if troops keep falling.
            if (this.troopsDisplayCount <= 0)
            {
                break;
            }
            remainder = a * (this.troopsDisplayCount - 1);
        }
        // alive guards the flag removal, so it happens only on the first call that brings troops
        // to zero or below.
        if (this.alive && currentTroops <= 0)
        {
            this.alive = false;
            removeFlag();
        }

    }

    /// <summary>
    /// 移除尾部士兵
    /// </summary>
    public void removeAtTail()
    {
        // Always takes the last soldier in the list, and an empty list throws. isDeath is set to 1
        // only when it is 0, so any other value is left unchanged.
        GeneralFZ f = soldiers[soldiers.Count - 1];
        if (f.isDeath == 0)
        {
            f.isDeath = 1;
        }
    }

    /// <summary>
    /// 移除队旗
    /// </summary>
    public void removeFlag()
    {
        GameObject.Destroy(this.flag);
    }

    /// <summary>
    /// 改变状态 计算开始移动的偏移量
    /// </summary>
    public void setStateAttacker(List<PkSoldierTeam> teams, bool isMove, PkSoldierTeam attTeam, PkSoldierTeam defTeam)
    {
        // Only attTeam's first soldier is changed, and the instance the method is called on is not
        // read. defensePosition takes the defender's first soldier's position, or 0 when there is
        // no defender team.
        if (attTeam.soldiers[0] != null)
        {
            if (defTeam != null && defTeam.soldiers[0] != null)
            {
                attTeam.soldiers[0].defensePosition = defTeam.soldiers[0].position;
            }
            else
            {
                attTeam.soldiers[0].defensePosition = 0;
            }
            attTeam.soldiers[0].attackCurrentFrameMove = false;
            attTeam.soldiers[0].WaitAttackOverMoveTime = 0;
        }
        // Clears the after-attack move state before either branch starts a new attack.
        attTeam.soldiers[0].drawAttackOverMoveOffsetX = 0;
        attTeam.soldiers[0].drawAttackOverMoveOffsetY = 0;
        attTeam.soldiers[0].AttackOverMoveCount = 0;
        attTeam.soldiers[0].isAttackOverMove = false;
        attTeam.soldiers[0].isAttackOverStratMove = false;
        try
        {
            // With isMove, the path and step offsets come from setStateAttackerMove. An exception
            // there is caught below, and payRoleAim("attMove") is then not reached.
            if (isMove)
            {
                setStateAttackerMove(teams, attTeam, defTeam);
                attTeam.soldiers[0].payRoleAim("attMove");//播放攻击者动画
            }
            else
            {
                // Without a move, the offsets, step count and move flags are zeroed, so the attack
                // plays in place.
                attTeam.soldiers[0].count_Offset_X = 0; //攻击（ 偏移）X
                attTeam.soldiers[0].count_Offset_Y = 0; //攻击（ 偏移）Y
                attTeam.soldiers[0].drawAttack_Offset_X = 0; //攻击总时间X
                attTeam.soldiers[0].drawAttack_Offset_Y = 0; //攻击总时间Y
                attTeam.soldiers[0].isAttackMove = false;
                attTeam.soldiers[0].isDefenseMove = false;
                attTeam.soldiers[0].Count = 0;
                attTeam.soldiers[0].payRoleAim("attack");//播放攻击者动画
            }
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// 获得攻击方位置
    /// </summary>
    public int getDefSize(List<PkSoldierTeam> teams, PkSoldierTeam attTeam, PkSoldierTeam defTeam)
    {
        // Counts teams on the other side from the attacker's first soldier. posi from 1 to 19
        // means side 1 and 20 or more means side 2, so "5" is side 1 and "25" is side 2. A posi
        // that does not parse stays 0 and is skipped, and fewer than two teams gives 0.
        int size = 0;
        if (teams != null && teams.Count > 1 && teams != null)
        {
            foreach (PkSoldierTeam temp in teams)
            {
                int posi = 0;
                try
                {
                    posi = int.Parse(temp.posi);
                }
                catch (Exception e)
                {
                }
                if (posi > 0)
                {
                    int ownTo = 0;
                    if (posi < 20)
                    {
                        ownTo = 1;
                    }
                    else
                    {
                        ownTo = 2;
                    }
                    if (ownTo != attTeam.soldiers[0].belongsTo)
                    {
                        size++;
                    }
                }
            }
        }
        return size;
    }

    /// <summary>
    /// 判断两者之间是否存在部队
    /// </summary>
    public int isReckRole(List<PkSoldierTeam> teams, int belongsTo, int pos, int nextposlength)
    {
        // Checks the slot nextposlength below pos. It returns 1 if a team stands there, 0 if none
        // does, and -1 if the slot is below 1. pos above 20 is side 2 with 20 taken off, pos 10 to
        // 20 is side 1 with 10 taken off, and pos below 10 uses belongsTo as the side. For
        // example, pos 25 with nextposlength 3 checks slot 2 of side 2, while pos 13 gives slot 0
        // and returns -1.
        int new_position = 0;
        int index = 0;
        if (pos < 10)
        {
            index = belongsTo;
            if (belongsTo == 1)
            {
                new_position = pos - nextposlength;
            }
            else
            {
                new_position = pos - nextposlength;
            }
        }
        else if (pos > 20)
        {
            index = 2;
            new_position = pos - nextposlength - 20;
        }
        else
        {
            index = 1;
            new_position = pos - nextposlength - 10;
        }
        if (new_position < 1) { return -1; }
        foreach (PkSoldierTeam temp in teams)
        {
            // A team matches when its first soldier's TemPosition equals the computed slot and its
            // belongsTo equals the side.
            if (teams != null && temp != null && temp.soldiers[0] != null && new_position == temp.soldiers[0].TemPosition && index == temp.soldiers[0].belongsTo)
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 攻击者移动
    /// </summary>
    /// <param name="teams"></param>
    /// <param name="attTeam"></param>
    /// <param name="defTeam"></param>
    public void setStateAttackerMove(List<PkSoldierTeam> teams, PkSoldierTeam attTeam, PkSoldierTeam defTeam)
    {
        // Both first soldiers are flagged as moving before the target is chosen.
        attTeam.soldiers[0].isAttackMove = true;
        defTeam.soldiers[0].isDefenseMove = true;
        int IsNum = getDefSize(teams, attTeam, defTeam);

        // Checks slots 3 and then 6 below the defender's position. The X offset ends one, two or
        // three FZ_W past the defender's left, and the target X is the defender's left in the
        // first case and one FZ_W off in the other two. FZ_W is subtracted when the attacker
        // belongs to side 1 and added otherwise.
        if (isReckRole(teams, attTeam.soldiers[0].belongsTo, defTeam.soldiers[0].position, 3) <= 0)
        {
            int left = defTeam.soldiers[0].left;
            int right = defTeam.soldiers[0].right;
            int top = defTeam.soldiers[0].top;
            int bottom = defTeam.soldiers[0].bottom;
            attTeam.soldiers[0].Attack_Offset_X = left - attTeam.soldiers[0].left + (attTeam.soldiers[0].belongsTo == 1 ? -GeneralFZ.FZ_W : GeneralFZ.FZ_W);
            attTeam.soldiers[0].Attack_Offset_Y = (top - attTeam.soldiers[0].top);


            attTeam.soldiers[0].TargetX = left;
            attTeam.soldiers[0].TargetY = top;
        }
        else
        {
            if (isReckRole(teams, attTeam.soldiers[0].belongsTo, defTeam.soldiers[0].position, 6) <= 0)
            {
                int left = defTeam.soldiers[0].left + (attTeam.soldiers[0].belongsTo == 1 ? -GeneralFZ.FZ_W : GeneralFZ.FZ_W);
                attTeam.soldiers[0].Attack_Offset_X = left - attTeam.soldiers[0].left + (attTeam.soldiers[0].belongsTo == 1 ? -GeneralFZ.FZ_W : GeneralFZ.FZ_W); ;
                attTeam.soldiers[0].Attack_Offset_Y = (defTeam.soldiers[0].top - attTeam.soldiers[0].top);


                attTeam.soldiers[0].TargetX = left;
                attTeam.soldiers[0].TargetY = defTeam.soldiers[0].top;
            }
            else
            {
                int left = defTeam.soldiers[0].left + (attTeam.soldiers[0].belongsTo == 1 ? -GeneralFZ.FZ_W : GeneralFZ.FZ_W);
                attTeam.soldiers[0].Attack_Offset_X = left - attTeam.soldiers[0].left + 2 * (attTeam.soldiers[0].belongsTo == 1 ? -GeneralFZ.FZ_W : GeneralFZ.FZ_W);
                attTeam.soldiers[0].Attack_Offset_Y = (defTeam.soldiers[0].top - attTeam.soldiers[0].top);


                attTeam.soldiers[0].TargetX = left;
                attTeam.soldiers[0].TargetY = defTeam.soldiers[0].top;
            }
        }
        int size = 0;
        if (Math.Abs(attTeam.soldiers[0].Attack_Offset_X) > Math.Abs(attTeam.soldiers[0].Attack_Offset_Y))
        {
            size = Math.Abs(attTeam.soldiers[0].Attack_Offset_X);
        }
        else
        {
            size = Math.Abs(attTeam.soldiers[0].Attack_Offset_Y);
        }
        // size is the larger absolute offset, and each axis is divided by size/8, so the longer
        // axis gets a value near 8. For example, offsets -160 and 40 give size 160 and divisor 20,
        // so count_Offset_X is -8 and count_Offset_Y is 2, which the clamp below raises to 5.
        int Attack_Offset = 0;
        if (IsNum > 1)
        {
            Attack_Offset = size / 8;
        }
        else
        {
            Attack_Offset = size / 8;
        }


        // If size is under 8, the divisor is 0 and the division throws; the catch leaves
        // count_Offset at its previous value before the clamp.
        try
        {
            attTeam.soldiers[0].count_Offset_X = attTeam.soldiers[0].Attack_Offset_X / Attack_Offset;
        }
        catch (Exception e)
        {
        }
        try
        {
            attTeam.soldiers[0].count_Offset_Y = attTeam.soldiers[0].Attack_Offset_Y / Attack_Offset;
        }
        catch (Exception e)
        {
        }
        // Raises any magnitude below 5 to 5, keeping the offset's sign; a zero offset gives +5.
        if (Math.Abs(attTeam.soldiers[0].count_Offset_X) < 5)
        {
            if (attTeam.soldiers[0].Attack_Offset_X >= 0)
            {
                attTeam.soldiers[0].count_Offset_X = 5;
            }
            else
            {
                attTeam.soldiers[0].count_Offset_X = -5;
            }

        }
        if (Math.Abs(attTeam.soldiers[0].count_Offset_Y) < 5)
        {
            if (attTeam.soldiers[0].Attack_Offset_Y >= 0)
            {
                attTeam.soldiers[0].count_Offset_Y = 5;
            }
            else
            {
                attTeam.soldiers[0].count_Offset_Y = -5;
            }
        }

        attTeam.soldiers[0].drawAttack_Offset_X = 0;
        attTeam.soldiers[0].drawAttack_Offset_Y = 0;
        attTeam.soldiers[0].Count = 0;

        // Passes three points: the start (left, top), the midpoint between start and target with
        // ParabolaH subtracted from its y, and the target.
        attTeam.soldiers[0].setParabolaABC(attTeam.soldiers[0].left, attTeam.soldiers[0].top, attTeam.soldiers[0].left + (attTeam.soldiers[0].TargetX
                - attTeam.soldiers[0].left) / 2f, attTeam.soldiers[0].top + (attTeam.soldiers[0].TargetY
                - attTeam.soldiers[0].top) / 2f - ParabolaH, attTeam.soldiers[0].TargetX,
                attTeam.soldiers[0].TargetY);

        attTeam.soldiers[0].isAttackOverMove = true;
    }
}

/// <summary>
/// MonoBehaviour that sets GameSetting.state to 5 on start, copies the fight log into a label and
/// loads a scene when Escape is pressed.
/// </summary>
public class testpk1 : MonoBehaviour
{
    // Use this for initialization
    public UILabel labelTest;

    void Start()
    {
        GameSetting.state = 5;
    }

    // Update is called once per frame
    void Update()
    {
        if (FightModel.getInstance() != null && null != labelTest)
        {
            // The label is filled only while its text is under 10 characters, so once a log of 10
            // or more characters is shown it is not refreshed.
            if (labelTest.text.Length < 10)
            {
                labelTest.text = FightModel.getInstance().tolog();
            }
        }

        // GetKeyDown is true only on the frame of the press, so holding Escape starts one scene load.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            StartCoroutine(loadZhenZhanDetailScene());
        }
    }
    /// <summary>
    /// Holds the latest scene load operation, and each Escape press replaces it.
    /// </summary>
    AsyncOperation asynOper = null;


    /// <summary>
    /// 加载阵战详情场景
    /// </summary>
    /// <returns></returns>
    IEnumerator loadZhenZhanDetailScene()
    {
        // Loads the scene asynchronously; yielding on the operation resumes the coroutine once
        // loading finishes.
        asynOper = Application.LoadLevelAsync("s_zhenzhan_detail_11");
        yield return asynOper;
    }
}

/// <summary>
/// Start and Update have empty bodies, so this component does nothing each frame.
/// </summary>
public class LightFactory : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }
}

/// <summary>
/// Both methods are empty, so attaching this component adds no behavior.
/// </summary>
public class SoilderFactory : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/// <summary>
/// Both methods are empty, so attaching this component adds no behavior.
/// </summary>
public class TipsFactory : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }
}
