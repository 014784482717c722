/*
 * Runs a guide overlay: a text box whose message can be typed out one character per tick, a
 * bobbing arrow, and a click area drawn as a rectangle or circle. setData must come first: it
 * finds the "dialog" child and, through setTextOnly, caches the buttons that setArrowPosition and
 * setClickArea move. Typing runs through InvokeRepeating on updateEffict. The click handlers
 * forward to the GuideUIListener given to setData.
 */
using UnityEngine;

/// <summary>
/// guide.
/// 
///至于引导按钮是否一直闪烁，
///如果打开某个界面后就需要立即点击引导按钮则闪烁；
///如果引导按钮只是点击一次则跳转到其他界面不闪烁；至于方向，左右上下都需要。
/// </summary>
public class CtrlGuideDialog : MonoBehaviour
{
    public const string name_prefab = "GuideDialog";
    /// <summary>
    /// Direction codes for setArrowPosition: up and down bob the arrow on y, left and right on x;
    /// any other value leaves the tween and the rotation as they were.
    /// </summary>
    public const int DIR_UP = 1;
    public const int DIR_DOWN = 2;
    public const int DIR_LEFT = 3;
    public const int DIR_RIGHT = 4;
    /**引导按钮样式 矩形 */
    public const int S_RECT = 0;
    /**引导按钮样式 圆型 */
    public const int S_CICLE = 1;

    string text = string.Empty;
    /// <summary>
    /// Seconds between typed characters; setData sets it to 0.09 or 0.06 before every
    /// InvokeRepeating call, so this initial value never times a run.
    /// </summary>
    private float SPEED = 0.07f;
    private const float speedArrow = 0.5f;
    /// <summary>
    /// Becomes true only when updateEffict finishes typing, and setData clears it, so clickBtnClose
    /// destroys a dialog only after a full typing run.
    /// </summary>
    private bool isCloseAble;
    private bool isTypeEffect;
    private bool isTypeAnimStart;
    private int textLength;
    private bool isDestroyUIWhenClicked = true;
    private Transform mDialogPositon;
    private UILabel labelContent;
    private UIButton spClickArea;
    private UIButton spClickAreaDraw;
    private UIButton spArrow;
    private GuideUIListener listener;
    private UISprite spriteIcon;

    /// <summary>
    /// Sets the first child sprite named "icon" to the player's picture name, or to "lili" when
    /// that name is null or empty; any exception is logged and the icon is left as is.
    /// </summary>
    private void Start()
    {
        Debug.Log("**********************CtrlGuideDialog Start");

        string icon = "icon";
        UISprite[] spSprites = gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite spSprite in spSprites)
        {
            if (null != spSprite)
            {
                if (spSprite.gameObject.name == icon)
                {
                    try
                    {
                        string path = PlayerGameData.getInstance().m.player.generalpic;
                        if (path == null || path.Length <= 0)
                        {
                            path = "lili";
                        }
                        spSprite.spriteName = path;
                        path = null;
                    }
                    catch (System.Exception)
                    {
                        Debug.LogError(" ERROR CtrlGuideDialog.Start");
                    }
                    break;
                }
            }
        }
        spSprites = null;
    }

    private void test()
    {
        setData("123456789012345678901234567890", true, 0, 0, null);
        setDestroyAbleWhenClicked(false);
        setArrowPosition(DIR_DOWN, GuideHelper.getMainUITaskBtnArrowPos());
        setClickArea(S_CICLE, GuideHelper.getMainUITaskBtnBOXPos(), new Vector3(2f, 2f, 0f));
    }

    /// <summary>
    /// Public teardown that clears child assets through gc and destroys the object at once, with
    /// none of the isCloseAble checks of clickBtnClose.
    /// </summary>
    public void destroyUI()
    {
        if (null != spriteIcon)
        {
            spriteIcon.atlas = null;
        }
        spriteIcon = null;
        gc();
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// Clears assets on every child sprite and label, then drops the listener so no later click
    /// reaches it; GetComponentsInChildren skips inactive children here.
    /// </summary>
    private void gc()
    {
        UISprite[] spSprites = gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite spSprite in spSprites)
        {
            if (null != spSprite)
            {
                spSprite.atlas = null;
                spSprite.spriteName = null;
            }
        }
        spSprites = null;

        UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
            if (null != label)
            {
                label.text = null;
                label.font = null;
            }
        }
        labels = null;
        listener = null;
    }

    private void reset()
    {
        textLength = 0;
        isTypeEffect = false;
        isTypeAnimStart = false;
    }

    public void setDestroyAbleWhenClicked(bool destroy)
    {
        isDestroyUIWhenClicked = destroy;
    }

    public void setData(string msg, bool isTypeEffect, float x, float y, GuideUIListener listener)
    {
        reset();
        this.listener = listener;
        this.isTypeEffect = isTypeEffect;
        isCloseAble = false;
        // Finds a direct child named "dialog" once and caches it; without one, the dialog
        // position, scale and hide calls do nothing.
        if (null == mDialogPositon)
        {
            Transform tran = null;
            int length = gameObject.transform.childCount;
            for (int i = 0; i < length; i++)
            {
                tran = gameObject.transform.GetChild(i);
                if (null != tran && tran.gameObject.name == "dialog")
                {
                    mDialogPositon = tran;
                    break;
                }
            }
        }
        CancelInvoke();
        // Re-caches the arrow and click-area buttons and parks them at z 999999 until
        // setArrowPosition and setClickArea move them.
        setTextOnly();
        UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
            if (null != label && label.gameObject.name == "LabelContent")
            {
                labelContent = label;
                if (!isTypeEffect)
                {
                    label.text = msg;
                }
                else
                {
                    text = msg;
                    label.text = string.Empty;
                }
                break;
            }
        }
        labels = null;
        // The check reads msg. An empty or null message hides the dialog box.
        if (msg == null || msg.Length <= 0)
        {
            // This assigns the parameter, which shadows the field, so the check below takes the
            // cancel branch while the field keeps the value set above.
            isTypeEffect = false;
            setDialogInVisable();
        }
        if (isTypeEffect)
        {
            textLength = 0;
            isTypeAnimStart = true;
            // Worked case: a 30-character message uses 0.06 s; the ticks at 0.2 + k × 0.06 s show
            // k characters, so all 30 show at 2.0 s and the tick at 2.06 s ends the run. Fewer
            // than 10 characters use 0.09 s.
            if (text.Length < 10)
            {
                SPEED = 0.09f;
            }
            else
            {
                SPEED = 0.06f;
            }
            // The method is looked up by its name string, so renaming updateEffict stops the
            // effect without a compile error.
            InvokeRepeating("updateEffict", 0.2f, SPEED);
        }else{
            CancelInvoke();
        }
    }

    /// <summary>
    /// Makes every sprite under the dialog transparent, swaps "guidebackground" to "goods_blank"
    /// and empties the label; the arrow and click area stay as they are.
    /// </summary>
    private void setDialogInVisable()
    {
        string name = "guidebackground";
        if (null != mDialogPositon)
        {
            UISprite[] sprites = mDialogPositon.GetComponentsInChildren<UISprite>();
            foreach (UISprite sp in sprites)
            {
                if (null != sp)
                {
                    sp.color = new Color(0, 0, 0, 0);
                    if (sp.gameObject.name == name)
                    {
                        sp.spriteName = "goods_blank";
                    }
                }
            }
        }
        if (null != labelContent)
        {
            labelContent.text = string.Empty;
        }
    }

    /// <summary>
    /// One tick shows the first textLength characters and counts up. textLength runs from 0 to
    /// text.Length inclusive, so the last frame shows the whole message, and the next tick stops
    /// the loop and allows closing.
    /// </summary>
    private void updateEffict()
    {
        if (isTypeEffect && isTypeAnimStart)
        {
            if (null != labelContent)
            {
                if (textLength <= text.Length)
                {
                    labelContent.text = text.Substring(0, textLength);
                    textLength++;
                }
                else
                {
                    CancelInvoke();
                    isCloseAble = true;
                    isTypeEffect = false;
                    isTypeAnimStart = false;
                    Debug.Log("   引导框字播放完毕 ");
                }
            }
            else
            {
                CancelInvoke();
                Debug.LogWarning("  CtrlGuideDialog labelContent NULL ");
                reset();
            }
        }
        else
        {
            CancelInvoke();
        }
    }

    public void setDialogPosition(float x, float y)
    {
        if (null != mDialogPositon)
        {
            mDialogPositon.localPosition = new Vector3(x, y, 0f);
        }
    }

    public void setDialogScale(float scalex, float scaley)
    {
        if (null != mDialogPositon)
        {
            mDialogPositon.localScale = new Vector3(scalex, scaley, 0f);
        }
    }

    /// <summary>
    /// Caches the child buttons named "arrow", "clickArea" and "clickAreaDraw" and moves them to z
    /// 999999, keeping x and y. The arrow's tween gets equal from and to points, and the arrow must
    /// carry a TweenPosition.
    /// </summary>
    public void setTextOnly()
    {
        UIButton[] btns = gameObject.GetComponentsInChildren<UIButton>();
        foreach (UIButton btn in btns)
        {
            Vector3 vec = btn.gameObject.transform.localPosition;
            if (btn.gameObject.name == "arrow")
            {
                spArrow = btn;
                TweenPosition tween = spArrow.GetComponent<TweenPosition>();
                tween.from = new Vector3(vec.x, vec.y, 999999f);
                tween.to = new Vector3(vec.x, vec.y, 999999f);
                tween.duration = speedArrow;
                btn.gameObject.transform.localPosition = new Vector3(vec.x, vec.y, 999999f);
            }
            else if (btn.gameObject.name == "clickArea")
            {
                spClickArea = btn;
                btn.gameObject.transform.localPosition = new Vector3(vec.x, vec.y, 999999f);
            }
            else if (btn.gameObject.name == "clickAreaDraw")
            {
                spClickAreaDraw = btn;
                btn.gameObject.transform.localPosition = new Vector3(vec.x, vec.y, 999999f);
            }
        }
        btns = null;
    }

    /// <summary>
    /// Bobs the arrow 10 units to each side of locPosition: for DIR_DOWN at (110.29, -116.99, 0),
    /// the tween runs between y -126.99 and y -106.99.
    /// </summary>
    public void setArrowPosition(int dir, Vector3 locPosition)
    {
        if (null == spArrow)
        {
            Debug.Log("****************null == spArrow");
            return;
        }
        TweenPosition tween = spArrow.GetComponent<TweenPosition>();
        if (dir == DIR_UP || dir == DIR_DOWN)
        {
            tween.from = new Vector3(locPosition.x, locPosition.y - 10, locPosition.z);
            tween.to = new Vector3(locPosition.x, locPosition.y + 10, locPosition.z);
            tween.duration = speedArrow;
        }
        else if (dir == DIR_LEFT || dir == DIR_RIGHT)
        {
            tween.from = new Vector3(locPosition.x - 10, locPosition.y, locPosition.z);
            tween.to = new Vector3(locPosition.x + 10, locPosition.y, locPosition.z);
            tween.duration = speedArrow;
        }
        spArrow.transform.localPosition = new Vector3(locPosition.x, locPosition.y, locPosition.z);
        // Transform.Rotate adds to the current rotation, so each call turns the arrow further; two
        // DIR_UP calls on one object leave it at 360 degrees, not 180.
        switch (dir)
        {
            case DIR_UP:
                spArrow.transform.Rotate(new Vector3(0f, 0f, 180f));
                break;
            case DIR_DOWN:
                spArrow.transform.Rotate(new Vector3(0f, 0f, 0f));
                break;
            case DIR_LEFT:
                spArrow.transform.Rotate(new Vector3(0f, 0f, 270f));
                break;
            case DIR_RIGHT:
                spArrow.transform.Rotate(new Vector3(0f, 0f, 90f));
                break;
            default:
                break;
        }
    }

    public void setClickArea(int shape, Vector3 locPosition, Vector3 locScale)
    {
        if (null == spClickArea || null == spClickAreaDraw)
        {
            Debug.Log("**************** null == spClickArea || null == spClickAreaDraw");
            return;
        }
        // The hit button and its drawn highlight share the position, but only the drawn one is
        // scaled, so the clickable region keeps its own size.
        spClickArea.transform.localPosition = locPosition;
        spClickAreaDraw.transform.localPosition = locPosition;
        spClickAreaDraw.transform.localScale = locScale;
        UISprite[] spclickSprites = spClickAreaDraw.gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite spclickSprite in spclickSprites)
        {
            if (spclickSprite.gameObject.name == "clicksprite")
            {
                if (shape == S_RECT)
                {
                    spclickSprite.spriteName = "guideRect";
                }
                else if (shape == S_CICLE)
                {
                    spclickSprite.spriteName = "guideCircle";
                }
                break;
            }
        }
        spclickSprites = null;
    }

    private void clickBtnArea()
    {
        if (listener != null)
        {
            Debug.LogWarning("引导点到了 碰撞区域");
            listener.doUIClickTarget();
        }
        else
        {
            Debug.Log("\t\t\t\t\t\t\t\t\t\t\t\t\tclickBtnArea:");
        }
    }

    /// <summary>
    /// Notifies the listener first, then destroys the object only when typing has finished and
    /// destroy-on-click is on; gc drops the listener before destruction.
    /// </summary>
    private void clickBtnClose()
    {
        if (listener != null)
        {
            listener.doUIClose();
        }
        else
        {
            Debug.Log("\t\t\t\t\t\t\t\t\t\t\t\t\tclickBtnClose:" + isCloseAble + "   gcable:" + isDestroyUIWhenClicked);
        }
        if (isCloseAble && isDestroyUIWhenClicked)
        {
            gc();
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    private void clickBackgound()
    {
        clickBtnClose();
        MainCityControl.closeTipsUI();
    }
}
