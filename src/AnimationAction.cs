using System.Collections.Generic;

/// <summary>
/// One step of the battle playback; setActionData dispatches on type, alongside the raw codes 2,
/// 33, 34 and 35.
/// </summary>
public class AnimationAction
{
    public const int ANIMATION_ACTION_CONTROL = 1;
    public const int ANIMATION_ACTION_SKILL_EFFECT = 3;
    public const int ANIMATION_ACTION_NUM_CONTROL_CHANGMORAL = 36;
    public const int ANIMATION_ACTION_SKILL_TIPS = 4;

    public int type;
    public string posi;
    public string defPosi;
    public string data;
    public float time;
    public string name;
    public string skillName;
    public int belongsTo;

    public AnimationAction() { }
}

/// <summary>
/// Actions played together; the queue waits time seconds before the next collection.
/// </summary>
public class AnimationCollection
{
    public List<AnimationAction> actions = new List<AnimationAction>();
    public float time;
    public int position;

    public AnimationCollection(string attackerPosi, string defenderPosi)
    {
        int.TryParse(attackerPosi, out position);
    }
}
