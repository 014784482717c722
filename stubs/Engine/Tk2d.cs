// Stand-in for the 2D Toolkit (tk2d) plug-in: only the types and members src/ uses; animations finish at once.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dSpriteAnimation : MonoBehaviour { }

public class tk2dSpriteAnimationClip
{
    public string name;
}

public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection { get; set; }
    public int spriteId { get; set; }
    public int GetSpriteIdByName(string name) { return 0; }
    public virtual void Build() { }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimator : MonoBehaviour
{
    internal string clipName;
    public tk2dSpriteAnimation Library { get; set; }
    public void Play(string name) { clipName = name; }
    public tk2dSpriteAnimationClip CurrentClip { get { return clipName == null ? null : new tk2dSpriteAnimationClip { name = clipName }; } }
    /// <summary>
    /// Always false, unlike tk2d, where the clip that is playing reads true.
    /// </summary>
    public bool IsPlaying(string name) { return false; }
    public virtual void LateUpdate() { UpdateAnimation(Time.deltaTime); }
    public void UpdateAnimation(float deltaTime) { }
}
