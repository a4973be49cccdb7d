/*
 * Rotates the main plate, turns the star field by longitude, and copies the cover's position and
 * scale. While the pinned rotation gesture is running, the clock is paused through
 * starplate.clockState(false), and on desktop each rotation step is turned into a time change on
 * clockdisp. setRoll sets an absolute angle, either at once or through LeanTween, and clears
 * starplate.isRolling when the roll finishes.
 */
using System;
using TouchScript.Gestures;
using TouchScript.Gestures.TransformGestures;
using UnityEngine;

public class plate_main : MonoBehaviour
{
    /// <summary>
    /// Divisor that turns rotation into time change: a DeltaRotation of 1 becomes rollTime(4).
    /// </summary>
    private float rollStep_time = 0.25f;
    private Transform thisTrans;
    private Transform starfieldTrans;
    private starplate starplate;
    private clockmaster clockdisp;
    private PinnedTransformGesture gesture_trans;
    /// <summary>
    /// Holds the id of the most recent tween started by setRoll.
    /// </summary>
    private int leanID;
    /// <summary>
    /// Longitude that maps to a star-field angle of zero: changLong(137) sets z to 0, and
    /// changLong(140) sets it to 3.
    /// </summary>
    private const float deflong = 137f;
    private const float defgap = 7f;

    private void Awake()
    {
        this.thisTrans = this.transform;
        this.starfieldTrans = GameObject.Find("starfield").transform;
        this.starplate = GameObject.Find("starplate").GetComponent<starplate>();
        this.clockdisp = GameObject.Find("clockdisp").GetComponent<clockmaster>();
        if (SystemMaster.appLang == "en")
            this.changeLangageStyle("en");
    }

    private void OnEnable()
    {
        this.gesture_trans = this.GetComponent<PinnedTransformGesture>();
        this.gesture_trans.TransformStarted += new EventHandler<EventArgs>(this.TransformStartedHandle);
        this.gesture_trans.StateChanged += new EventHandler<GestureStateChangeEventArgs>(this.StateChangedHandle);
        this.gesture_trans.TransformCompleted += new EventHandler<EventArgs>(this.TransformCompletedHandle);
        this.gesture_trans.Cancelled += new EventHandler<EventArgs>(this.CancelledHandle);
    }

    private void OnDisable() => this.UnsubscribeEvent();

    private void OnDestroy() => this.UnsubscribeEvent();

    private void UnsubscribeEvent()
    {
        this.gesture_trans.TransformStarted -= new EventHandler<EventArgs>(this.TransformStartedHandle);
        this.gesture_trans.StateChanged -= new EventHandler<GestureStateChangeEventArgs>(this.StateChangedHandle);
        this.gesture_trans.TransformCompleted -= new EventHandler<EventArgs>(this.TransformCompletedHandle);
        this.gesture_trans.Cancelled -= new EventHandler<EventArgs>(this.CancelledHandle);
    }

    private void Start()
    {
        // Gives the star sprite a fixed z angle of defgap at start, replacing whatever z angle it
        // had in the scene.
        Transform starTrans = GameObject.Find("plate_main_star_130").transform;
        Vector3 localEulerAngles = starTrans.localEulerAngles;
        localEulerAngles.z = defgap;
        starTrans.localEulerAngles = localEulerAngles;
    }

    private void TransformStartedHandle(object sender, EventArgs e) => this.starplate.clockState(false);

    private void StateChangedHandle(object sender, EventArgs e)
    {
        this.flucRoll(this.gesture_trans.DeltaRotation);
    }

    private void TransformCompletedHandle(object sender, EventArgs e)
    {
    }

    private void CancelledHandle(object sender, EventArgs e)
    {
    }

    private void flucRoll(float VALUE)
    {
        // On mobile the rotation gesture does not change the clock.
        if (SystemMaster.isMobile)
            return;
        this.clockdisp.rollTime(VALUE / this.rollStep_time);
    }

    private void onLeanRollCompleteFunc() => this.starplate.isRolling = false;

    /// <summary>
    /// Sets an absolute z angle and keeps x and y. The tween takes 0.2 + |VALUE|/360 seconds, so
    /// VALUE = 180 takes 0.7 s. isRolling is cleared at once when there is no animation, and in
    /// onLeanRollCompleteFunc when there is.
    /// </summary>
    public void setRoll(float VALUE, bool ANIMFLAG)
    {
        Vector3 eulerAngles = this.thisTrans.eulerAngles;
        eulerAngles.z = VALUE;
        if (ANIMFLAG)
        {
            LTDescr ltDescr = LeanTween.rotate(this.gameObject, eulerAngles, 0.2f + Math.Abs(VALUE / 360f));
            ltDescr.setOnComplete(this.onLeanRollCompleteFunc);
            this.leanID = ltDescr.id;
        }
        else
        {
            this.thisTrans.eulerAngles = eulerAngles;
            this.starplate.isRolling = false;
        }
    }

    public void changLong(float VALUE)
    {
        Vector3 localEulerAngles = this.starfieldTrans.localEulerAngles;
        localEulerAngles.z = VALUE - deflong;
        this.starfieldTrans.localEulerAngles = localEulerAngles;
    }

    /// <summary>
    /// Copies only x and y from the cover and keeps this plate's own z, but takes the cover's full
    /// localScale.
    /// </summary>
    public void followCover(Transform TRANCEFORM)
    {
        this.thisTrans.position = new Vector3(TRANCEFORM.position.x, TRANCEFORM.position.y, this.thisTrans.position.z);
        this.thisTrans.localScale = TRANCEFORM.localScale;
    }

    public void changeLangageStyle(string LANGSTR)
    {
        SpriteRenderer spriteRendererStar = GameObject.Find("plate_main_star_130").GetComponent<SpriteRenderer>();
        SpriteRenderer spriteRendererScale = GameObject.Find("plate_main_scale").GetComponent<SpriteRenderer>();
        // Sprites are loaded by name from a Resources folder; any language other than "ja" or "en"
        // leaves both sprites unchanged.
        switch (LANGSTR)
        {
            case "ja":
                spriteRendererStar.sprite = Resources.Load<Sprite>("plate_main_star_130");
                spriteRendererScale.sprite = Resources.Load<Sprite>("plate_main_scale");
                break;
            case "en":
                spriteRendererStar.sprite = Resources.Load<Sprite>("plate_main_star_130_E");
                spriteRendererScale.sprite = Resources.Load<Sprite>("plate_main_scale_E");
                break;
        }
    }
}
