/*
 * On Start, fills this object with 8 to 19 walkers made from the areaPlayer prefab. Each walker is
 * parented here, placed at a random spot, scaled to 0.6 and started through CtrlAreaPlayer.init.
 */
using System;
using UnityEngine;

public class InitAreaPlayer : MonoBehaviour
{
    private void Start()
    {
        this.initPlayer();
    }

    private void initPlayer()
    {
        int num = UnityEngine.Random.Range(8, 20);
        string path = "ui/maincity/areaPlayer";
        GameObject gameObject = Resources.Load(path) as GameObject;
        for (int i = 0; i < num; i++)
        {
            GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(gameObject);
            gameObject2.transform.parent = base.transform;
            // Even indices start on the left half (-550 to -1) and odd indices on the right (0 to
            // 549), so both sides get walkers.
            int x = (i % 2 == 0) ? UnityEngine.Random.Range(-550, 0) : UnityEngine.Random.Range(0, 550);
            gameObject2.transform.localPosition = new Vector3((float)x, (float)UnityEngine.Random.Range(-30, -100), 0f);
            gameObject2.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
            CtrlAreaPlayer componentInChildren = gameObject2.GetComponentInChildren<CtrlAreaPlayer>();
            // A value of 1–6 is drawn here, but init rerolls anything above 4.
            componentInChildren.imgid = UnityEngine.Random.Range(1, 7);
            componentInChildren.init();
            componentInChildren = null;
            gameObject2 = null;
        }
        gameObject = null;
        path = null;
    }
}
