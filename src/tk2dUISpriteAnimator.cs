using UnityEngine;

/// <summary>
/// UI component wrapper for the tk2d sprite animator
/// </summary>
[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator
{
    /// <summary>
    /// Uses tk2dUITime so the animation keeps running while timeScale is 0.
    /// </summary>
    public override void LateUpdate()
    {
        UpdateAnimation(tk2dUITime.deltaTime);
    }
}
