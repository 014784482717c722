using UnityEngine;

/// <summary>
/// Battle playback settings: the screen scale against the 960 x 640 layout and the names of the
/// lights and sounds for a skill or a soldier type (clips under zzpk_raw/).
/// </summary>
public class ConfigBattlePk
{
    private static ConfigBattlePk instance = null;
    public Vector3 lcdScale;

    public static ConfigBattlePk getInstance()
    {
        if (instance == null)
        {
            instance = new ConfigBattlePk();
            instance.lcdScale = new Vector3(Screen.width / 960f, Screen.height / 640f, 1f);
        }
        return instance;
    }

    public string getSoldierAttackEffect(string teamId)
    {
        return "att_" + teamId;
    }

    public string getSkillLightAnimation(string skillCmd)
    {
        return skillCmd;
    }

    public string getSkillEffect(string skillCmd)
    {
        return skillCmd;
    }
}
