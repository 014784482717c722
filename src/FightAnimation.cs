/*
 * Splits a battle report on ';', skipping empty segments, and parses each segment into a
 * FightAction appended to actions in report order. Repeated parse calls keep adding, and a segment
 * that throws leaves the earlier ones in the list.
 */
using System;
using System.Collections.Generic;

public class FightAnimation
{
    /// <summary>
    /// 动作集合
    /// </summary>
    public List<FightAction> actions;

    public FightAnimation()
    {
        actions = new List<FightAction>();
    }

    /// <summary>
    /// 解析解析可用战斗动画
    /// </summary>
    public void parse(string report)
    {
        string[] mss = report.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string ms in mss)
        {
            FightAction fa = new FightAction();
            fa.parse(ms);
            actions.Add(fa);
        }
    }
}
