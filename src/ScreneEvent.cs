/*
 * Holds a scene name and a season message, which tolog prints together.
 */
using UnityEngine;
// 当前所在的位置事件

public class ScreneEvent
{
    public string scene;
    // 城池战入口
    public string seasonmsg;
    public ScreneEvent()
    {

    }
    public string tolog()
    {
        return "scene:" + scene+"   seasonmsg:"+seasonmsg;
    }
}
