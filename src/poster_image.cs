using System;
using TouchScript.Gestures;
using TouchScript.Gestures.TransformGestures;
using UnityEngine;

#nullable disable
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
            SpriteRenderer component = this.GetComponent<SpriteRenderer>();
            component.sprite = Resources.Load<Sprite>(component.sprite.name + "_E");
        }
        this.plateTrans = this.transform;
        if ((double) Screen.width < (double) Screen.height)
            return;
        this.transform.localScale = (Vector3) new Vector2(0.4f, 0.4f);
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

    private void StateChangedHandle(object sender, EventArgs e)
    {
        if ((double) this.plateTrans.localScale.x < (double) this.scale_def)
        {
            this.plateTrans.position = this.lockposition;
            this.plateTrans.localScale = this.lockscale;
        }
        else if ((double) this.plateTrans.localScale.x > (double) this.scale_max)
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

    private void resetPos()
    {
        this.transform.position = (Vector3) new Vector2(0.0f, 0.0f);
        if ((double) Screen.width < (double) Screen.height)
            this.transform.localScale = (Vector3) new Vector2(0.3f, 0.3f);
        else
            this.transform.localScale = (Vector3) new Vector2(0.4f, 0.4f);
    }

    public void changeLotatePos(string LOTATESTR) => this.resetPos();
}
