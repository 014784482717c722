/*
 * Drives a sprite that paces left and right along x. init picks a sprite set and random move data,
 * and Update slides the sprite until its random distance runs out. After that it idles for a
 * random delay, and then waitToMove rolls new data and starts it again. Crossing x ±560 turns it
 * around. Moving and waiting swap the animation prefix between hero<n>m and hero<n>w, for example
 * hero3m and hero3w.
 */
using System;
using UnityEngine;

public class CtrlAreaPlayer : MonoBehaviour
{
    public static string animPrefix = "hero";

    public int state;

    public Vector3 moveDistance;

    public static readonly int STATE_MOVEING = 1;

    public static readonly int STATE_WAITING = 2;

    public static readonly int QUADRANT_X_POS = 14;

    public static readonly int QUADRANT_X_NEG = 15;

    public int randomTurnDelay;

    public int quadrant;

    public Vector3 randomSpeed;

    private static readonly int EDGE_LEFT = -560;

    private static readonly int EDGE_RIGHT = 560;

    private UISprite sprite;

    private UISpriteAnimation animation;

    public int imgid;

    public float timeScale = 10f;

    private void Start()
    {
    }

    public void init()
    {
        this.sprite = base.GetComponent<UISprite>();
        this.animation = base.GetComponent<UISpriteAnimation>();
        // Any imgid outside 1–4 is replaced by a random 1–4, since the int overload of Range
        // excludes its upper bound. This means a 5 or 6 set by InitAreaPlayer is rerolled here.
        if (this.imgid <= 0 || this.imgid > 4)
        {
            this.imgid = UnityEngine.Random.Range(1, 5);
        }
        this.setPlayerMoving();
        this.randomMoveData();
    }

    private void Update()
    {
        if (this.state == CtrlAreaPlayer.STATE_MOVEING)
        {
            if (this.quadrant == CtrlAreaPlayer.QUADRANT_X_NEG)
            {
                // Speed has only an x part, so QUADRANT_X_NEG moves left and QUADRANT_X_POS moves
                // right. Each step is speed × timeScale × deltaTime; for example 10 × 10 × 0.02
                // gives 2 units per frame.
                base.transform.localPosition -= this.randomSpeed * this.timeScale * UnityEngine.Time.deltaTime;
            }
            else if (this.quadrant == CtrlAreaPlayer.QUADRANT_X_POS)
            {
                base.transform.localPosition += this.randomSpeed * this.timeScale * UnityEngine.Time.deltaTime;
            }
            // Remaining distance counts down by the same step whichever way the sprite moves. Once
            // its x reaches zero, the sprite switches to waiting.
            this.moveDistance -= this.randomSpeed * this.timeScale * UnityEngine.Time.deltaTime;
            if (this.moveDistance.x <= 0f)
            {
                this.setPlayerWaiting();
            }
            // Crossing an edge flips direction and facing but leaves the remaining distance as it
            // is. These checks still run in the frame where waiting was just entered.
            if (base.transform.localPosition.x < (float)CtrlAreaPlayer.EDGE_LEFT)
            {
                this.quadrant = CtrlAreaPlayer.QUADRANT_X_POS;
                this.turnAround();
            }
            if (base.transform.localPosition.x > (float)CtrlAreaPlayer.EDGE_RIGHT)
            {
                this.quadrant = CtrlAreaPlayer.QUADRANT_X_NEG;
                this.turnAround();
            }
        }
    }

    private void setPlayerMoving()
    {
        this.state = CtrlAreaPlayer.STATE_MOVEING;
        this.animation.namePrefix = CtrlAreaPlayer.animPrefix + this.imgid + "m";
        this.sprite.MakePixelPerfect();
    }

    private void setPlayerWaiting()
    {
        this.state = CtrlAreaPlayer.STATE_WAITING;
        this.animation.namePrefix = CtrlAreaPlayer.animPrefix + this.imgid + "w";
        this.sprite.MakePixelPerfect();
        this.moveDistance = Vector3.zero;
        // Cancelling first keeps at most one waitToMove pending, even if waiting is entered again
        // before it fires.
        base.CancelInvoke("waitToMove");
        base.Invoke("waitToMove", (float)this.randomTurnDelay);
    }

    private void randomMoveData()
    {
        // The +1 lets both 14 and 15 be drawn, because int Range excludes the max. The other draws
        // give a speed of 2–24, a distance of 50–299 and a delay of 3–5 seconds.
        this.quadrant = UnityEngine.Random.Range(CtrlAreaPlayer.QUADRANT_X_POS, CtrlAreaPlayer.QUADRANT_X_NEG + 1);
        this.randomSpeed = new Vector3((float)UnityEngine.Random.Range(2, 25), 0f, 0f);
        this.moveDistance = new Vector3((float)UnityEngine.Random.Range(50, 300), 0f, 0f);
        this.randomTurnDelay = UnityEngine.Random.Range(3, 6);
        this.turnAround();
    }

    private void turnAround()
    {
        if (this.quadrant == CtrlAreaPlayer.QUADRANT_X_POS)
        {
            base.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
        }
        else if (this.quadrant == CtrlAreaPlayer.QUADRANT_X_NEG)
        {
            // A half turn about y mirrors the sprite so that it faces left.
            base.transform.rotation = new Quaternion(0f, 1f, 0f, 0f);
        }
    }

    private void waitToMove()
    {
        this.randomMoveData();
        this.setPlayerMoving();
    }

    public void gc()
    {
        // Clears the sprite's atlas and material references.
        this.sprite.atlas = null;
        this.sprite.material = null;
    }
}
