/*
 * Plays a frame animation once from an atlas loaded through Resources, then destroys its own
 * object. startAnim adds a UISprite and a non-looping UISpriteAnimation at 4 fps. A check repeated
 * every 0.2 seconds tears everything down once playback stops.
 */
using System;
using UnityEngine;

public class CtrlSimpleAnim : MonoBehaviour
{
    private UISpriteAnimation mAnim;
    private UISprite mSprite;
    private bool isCheck;

    private void Start()
    {
    }

    public void startAnim(string atalsPath)
    {
        UIAtlas aTLAS = Resources.Load(atalsPath, typeof(UIAtlas)) as UIAtlas;
        if (null != aTLAS)
        {
            this.isCheck = false;
            this.mSprite = base.gameObject.AddComponent<UISprite>();
            this.mSprite.atlas = aTLAS;
            this.mSprite.spriteName = aTLAS.spriteList[0].name;
            this.mSprite.depth = 400;
            this.mSprite.MakePixelPerfect();
            this.mAnim = this.mSprite.gameObject.AddComponent<UISpriteAnimation>();
            this.mAnim.loop = false;
            this.mAnim.framesPerSecond = 4;
            this.isCheck = true;
            base.CancelInvoke();
            base.InvokeRepeating("check", 0.2f, 0.2f);
        }
        else
        {
            UnityEngine.Debug.LogError(" 帧动画控制脚本, UIAtlas加载失败,CtrlSimpleAnim.cs");
            // If the atlas fails to load, the object is destroyed at once.
            UnityEngine.Object.Destroy(base.gameObject);
        }
        aTLAS = null;
    }

    private void check()
    {
        // isCheck is cleared before the teardown, so the teardown can run only once even if a
        // queued check still fires.
        if (this.isCheck && null != this.mAnim && !this.mAnim.isPlaying)
        {
            this.isCheck = false;
            base.CancelInvoke();
            this.mSprite.atlas = null;
            this.mSprite.spriteName = null;
            this.mAnim = null;
            this.mSprite = null;
            UnityEngine.Object.Destroy(base.gameObject);
            // Unused assets are unloaded after the references to the atlas are cleared.
            UnityEngine.Resources.UnloadUnusedAssets();
        }
    }
}
