// Stand-in for the NGUI plug-in: only the types and members src/ uses; the parts hold what the code writes into them.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of prefab under parent, at local position zero and scale one.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null) Attach(parent, go);
        return go;
    }

    /// <summary>A new child object "Sprite" of parent holding a UISprite of the given atlas and sprite name.</summary>
    public static UISprite AddSprite(GameObject parent, UIAtlas atlas, string spriteName)
    {
        GameObject go = new GameObject();
        go.name = "Sprite";
        if (parent != null) Attach(parent, go);
        UISprite sprite = go.AddComponent<UISprite>();
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = new Vector3(0f, 0f, 0f);
        t.localScale = new Vector3(1f, 1f, 1f);
        go.layer = parent.layer;
    }
}

public class UIWidget : MonoBehaviour
{
    public enum Pivot { Left, Center }

    Color mColor = new Color(1f, 1f, 1f, 1f);
    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { set { mColor = new Color(mColor.r, mColor.g, mColor.b, value); } }
    public int depth { get; set; }
    public Pivot pivot { get; set; } = Pivot.Center;
    public virtual Material material { get; set; }
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public UIFont font { get; set; }
    public int lineWidth { get; set; }
    public bool supportEncoding { get; set; } = true;
}

public class UISprite : UIWidget
{
    public enum Type { Simple, Tiled }

    public UIAtlas atlas { get { return atlasSet ? mAtlas : BlankAtlas(); } set { mAtlas = value; atlasSet = true; } }
    public string spriteName { get; set; }
    public virtual Type type { get { return Type.Simple; } }

    // A scene's or prefab's sprite holds its atlas (blank art here) until the code sets another one.
    UIAtlas mAtlas;
    bool atlasSet;

    UIAtlas BlankAtlas()
    {
        mAtlas = Resources.Load("atlas of " + name, typeof(UIAtlas)) as UIAtlas;
        atlasSet = true;
        return mAtlas;
    }
}

public class UISlicedSprite : UISprite { }

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
    public Shader shader { get; set; }
}

public class UIAtlas : MonoBehaviour
{
    public class Sprite { public string name; }

    List<Sprite> mSprites = new List<Sprite>();
    public List<Sprite> spriteList { get { return mSprites; } }
    public Material spriteMaterial { get; set; }

    // Blank art: a loaded atlas holds one blank sprite, so code that shows its first sprite runs.
    public UIAtlas() { mSprites.Add(new Sprite { name = "" }); }
}

public class UIFont : MonoBehaviour
{
    public Material material { get; set; }
}

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange { get; set; }
    public bool sortByDepth { get; set; }
}

public class UIInput : MonoBehaviour
{
    public Color activeColor = new Color(1f, 1f, 1f, 1f);
    public bool isPassword;
    public string text { get { return mText; } set { mText = value; ShowText(); } }
    public string defaultText { get; set; } = "";

    string mText = "";

    /// <summary>As in NGUI, the text shows in the input's label: the first UILabel on it or its children, if it has one.</summary>
    void ShowText()
    {
        UILabel[] labels = GetComponentsInChildren<UILabel>();
        if (labels.Length > 0) labels[0].text = mText;
    }
}

/// <summary>A tap (OnClick) toggles isChecked; a change sends "OnActivate" with the new value to the components of its object.</summary>
public class UICheckbox : MonoBehaviour
{
    bool mChecked;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (mChecked == value) return;
            mChecked = value;
            EngineHost.SendTo(gameObject, "OnActivate", value);
        }
    }

    void OnClick() { isChecked = !isChecked; }
}

public class UISlider : MonoBehaviour
{
    public float sliderValue { get; set; } = 1f;
}

public class UIPopupList : MonoBehaviour
{
    public string selection { get; set; }
}

/// <summary>Frame animation: it finishes at once, so it is never playing.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond { get; set; } = 30;
    public string namePrefix { get; set; } = "";
    public bool loop { get; set; } = true;
    public bool isPlaying { get { return false; } }
}

public class UIButton : MonoBehaviour { }
public class UIButtonMessage : MonoBehaviour { public GameObject target; }
public class UIButtonOffset : MonoBehaviour { public Transform tweenTarget; }
public class UIButtonScale : MonoBehaviour { public Transform tweenTarget; }
public class UIButtonTween : MonoBehaviour { public GameObject tweenTarget; }
public class UIDraggableCamera : MonoBehaviour { }
public class UIDragCamera : MonoBehaviour { public UIDraggableCamera draggableCamera; }
public class UIGrid : MonoBehaviour { public bool repositionNow; }
public class UIStretch : MonoBehaviour { }

public class UIDraggablePanel : MonoBehaviour
{
    public bool restrictWithinPanel = true;
    protected bool mDragStarted;
}

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
}

/// <summary>
/// Runs for duration seconds, then sets the final value on its object, disables itself and, if set,
/// calls callWhenFinished on eventReceiver's components (with itself as argument where the method takes one).
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float mElapsed;

    protected void Restart(float seconds)
    {
        duration = seconds;
        mElapsed = 0f;
        enabled = true;
    }

    protected abstract void Finish();

    protected void Update()
    {
        mElapsed += Time.deltaTime;
        if (mElapsed < duration) return;
        Finish();
        enabled = false;
        if (eventReceiver == null || string.IsNullOrEmpty(callWhenFinished)) return;
        if (!EngineHost.SendTo(eventReceiver, callWhenFinished, this)) EngineHost.SendTo(eventReceiver, callWhenFinished);
    }

    protected static T Prepare<T>(GameObject go, float seconds) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.Restart(seconds);
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Prepare<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }

    protected override void Finish() { transform.localPosition = to; }
}

public class TweenScale : UITweener
{
    public Vector3 from, to = new Vector3(1f, 1f, 1f);

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Prepare<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return tween;
    }

    protected override void Finish() { transform.localScale = to; }
}
