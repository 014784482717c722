/*
 * Fills the fixed titles of the TianShu panel at start, matching each child UILabel by its
 * GameObject name. Labels with any other name are left as they are.
 */
using UnityEngine;

public class TianShu : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        setTitleLabel();
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// 恢复模板的编辑选项内容
    /// </summary>
    private void setTitleLabel()
    {
        // Runs once from Start, so labels added later receive no title; inactive children are not
        // included by GetComponentsInChildren.
        UILabel[] labels = GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
            setTitleLabel(label);
        }
    }

    private void setTitleLabel(UILabel label)
    {
        switch (label.gameObject.name)
        {
            case "Label_TianShuCanYe":
                label.text = "天书残卷列表:";
                break;
            case "Label_TiShi":
                label.text = "提示:钻石鉴定和重新鉴定每次需要15钻石,银币鉴定每次需要15000银币(银币随等级上涨):";
                break;
            case "Label_PinZhi":
                label.text = "残页品质:";
                break;
            case "Label_XingJi":
                label.text = "残页星级:";
                break;
            case "Label_ZhuangTai":
                label.text = "残页状态:";
                break;
            case "Label_MiaoShu":
                label.text = "人物描述:";
                break;
            case "Label_JiangLi":
                label.text = "任务奖励:";
                break;
            case "Label_JinDu":
                label.text = "任务进度:";
                break;
            default:
                break;
        }
    }
}
