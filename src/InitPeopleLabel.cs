/*
 * Fills the main scene's labels with building names from the "mainsceneheroinfo" data, and the
 * hero label with the player's name. Start must load the data before setting the labels, because
 * setLabel reads the SpriteDataList singleton that loadSpriteInfo installs.
 */
using JsonFx.Json;
using UnityEngine;
using System.Text;

/*
 * 主场景 根据不同坐标轴  给文字赋值
 * */
public class InitPeopleLabel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        loadSpriteInfo();
        initLabels();
    }
    /*加载坐标数据*/
    private void loadSpriteInfo()
    {
        // Replaces the global SpriteDataList instance with the parsed file contents, and this load
        // runs on each Start.
        StringBuilder buf = CaltenoFile.readTextASStringBuilder("mainsceneheroinfo");
        SpriteDataList list = CaltenoJson.ToObject<SpriteDataList>(buf.ToString());
        SpriteDataList.setInstance(list);
        Debug.Log(SpriteDataList.getInstance().tolog());
    }
    /*初始化文字*/
    private void initLabels()
    {

        UILabel[] labs = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel lab in labs)
        {
            // Every child label gets depth 19, including labels whose text setLabel leaves
            // unchanged.
            lab.depth = 19;
            setLabel(lab);
        }
        labs = null;
    }
    /*设置文字*/
    private void setLabel(UILabel lab)
    {
        // Label_1 to Label_10 map to indexes 1 to 10. For example, Label_7 looks up bean 7 and
        // takes its name. Label_hero stays at -1, so it skips the lookup; any other name also
        // stays at -1 and keeps its existing text.
        int index = -1;
        switch (lab.name)
        {
            case "Label_1":
                index = 1;
                break;
            case "Label_2":
                index = 2;
                break;
            case "Label_3":
                index = 3;
                break;
            case "Label_4":
                index = 4;
                break;
            case "Label_5":
                index = 5;
                break;
            case "Label_6":
                index = 6;
                break;
            case "Label_7":
                index = 7;
                break;
            case "Label_8":
                index = 8;
                break;
            case "Label_9":
                index = 9;
                break;
            case "Label_10":
                index = 10;
                break;
            case "Label_hero":
                index = -1;
                PlayerGameData mlc = PlayerGameData.getInstance();
                // Each link is checked, so the hero label is blank rather than failing when player
                // data is not loaded yet.
                if (null != mlc && null != mlc.m && null != mlc.m.player)
                {
                    lab.text = PlayerGameData.getInstance().m.player.playername;
                }
                else
                {
                    lab.text = string.Empty;
                }
                break;
        }
        if (index > 0)
        {
            BuildingSpriteBean b = SpriteDataList.getInstance().getSpriteBean(index);
            // A missing bean leaves the label's current text in place.
            if (null != b)
            {
                lab.text = b.name;
            }
        }
        lab = null;
    }
}
