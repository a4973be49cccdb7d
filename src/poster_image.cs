/*
 * Shows a poster sprite that can be moved and pinch-zoomed. Under English it swaps in the "_E"
 * asset, and in landscape it starts at scale 0.4. Gesture states whose scale is outside 0.1 to 1
 * revert to the last accepted position and scale; position itself is never bounded.
 * changeLotatePos re-centres the poster with a scale that depends on screen orientation.
 */
using System;
using TouchScript.Gestures;
using TouchScript.Gestures.TransformGestures;
using UnityEngine;

public class poster_image : MonoBehaviour
{
    private float scale_def = 0.1f;
    private float scale_max = 1f;
    private TransformGesture gesture_trans;
    private Transform plateTrans;
    private Vector3 lockposition;
    private Vector3 lockscale;

    private void Awake()
    {
        if (SystemMaster.appLang == "en")
        {
            SpriteRenderer spriteRenderer = this.GetComponent<SpriteRenderer>();
            // Loads the English sprite by the current sprite's name plus "_E"; that asset must be
            // in a Resources folder.
            spriteRenderer.sprite = Resources.Load<Sprite>(spriteRenderer.sprite.name + "_E");
        }
        this.plateTrans = this.transform;
        // Portrait screens keep the prefab's scale; landscape (width at least height) starts at
        // 0.4.
        if (Screen.width < Screen.height)
            return;
        this.transform.localScale = new Vector2(0.4f, 0.4f);
    }

    private void OnEnable()
    {
        this.gesture_trans = this.GetComponent<TransformGesture>();

        this.gesture_trans.TransformStarted += TransformStartedHandle;
        this.gesture_trans.StateChanged     += StateChangedHandle;
        this.gesture_trans.TransformCompleted += TransformCompletedHandle;
        this.gesture_trans.Cancelled          += CancelledHandle;
    }

    private void OnDisable() => this.UnsubscribeEvent();

    private void OnDestroy()
    {
        // Releases assets nothing references any more, such as a sprite loaded in Awake, once this
        // poster goes away.
        Resources.UnloadUnusedAssets();
        this.UnsubscribeEvent();
    }

    private void UnsubscribeEvent()
    {
        this.gesture_trans.TransformStarted -= new EventHandler<EventArgs>(this.TransformStartedHandle);
        this.gesture_trans.StateChanged -= new EventHandler<GestureStateChangeEventArgs>(this.StateChangedHandle);
        this.gesture_trans.TransformCompleted -= new EventHandler<EventArgs>(this.TransformCompletedHandle);
        this.gesture_trans.Cancelled -= new EventHandler<EventArgs>(this.CancelledHandle);
    }

    private void TransformStartedHandle(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Only the x scale is tested; lockposition and lockscale start as zero vectors until an
    /// in-range state is recorded.
    /// </summary>
    private void StateChangedHandle(object sender, EventArgs e)
    {
        if (this.plateTrans.localScale.x < this.scale_def)
        {
            this.plateTrans.position = this.lockposition;
            this.plateTrans.localScale = this.lockscale;
        }
        else if (this.plateTrans.localScale.x > this.scale_max)
        {
            this.plateTrans.position = this.lockposition;
            this.plateTrans.localScale = this.lockscale;
        }
        else
        {
            this.lockposition = this.plateTrans.position;
            this.lockscale = this.plateTrans.localScale;
        }
    }

    private void TransformCompletedHandle(object sender, EventArgs e)
    {
    }

    private void CancelledHandle(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Centres the poster at 0.3 scale in portrait or 0.4 in landscape; the lock fields are not
    /// updated, so a later out-of-range gesture reverts to the last gesture state.
    /// </summary>
    private void resetPos()
    {
        this.transform.position = new Vector2(0.0f, 0.0f);
        if (Screen.width < Screen.height)
            this.transform.localScale = new Vector2(0.3f, 0.3f);
        else
            this.transform.localScale = new Vector2(0.4f, 0.4f);
    }

    /// <summary>
    /// The orientation string is ignored; the current screen size alone picks the scale.
    /// </summary>
    public void changeLotatePos(string LOTATESTR) => this.resetPos();
}
