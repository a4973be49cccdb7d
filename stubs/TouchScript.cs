// Stand-in for TouchScript's gestures (TouchScript.Gestures and its TransformGestures): tap, and
// the transform gestures that apply a user's move, scale or turn to their object. As the gesture
// begins, StateChanged is raised before anything moves; the change is applied, StateChanged is
// raised again, and once more as the gesture ends with nothing further changed; then it
// completes. The host calls Tap, Drag, Pinch and Rotate.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class GestureStateChangeEventArgs : EventArgs { }

    public class Gesture : MonoBehaviour
    {
        public event EventHandler<GestureStateChangeEventArgs> StateChanged;
        public event EventHandler<EventArgs> Cancelled;

        protected void raiseStateChanged() => StateChanged?.Invoke(this, new GestureStateChangeEventArgs());
    }

    public class TapGesture : Gesture
    {
        public event EventHandler<EventArgs> Tapped;

        public void Tap() => Tapped?.Invoke(this, EventArgs.Empty);
    }
}

namespace TouchScript.Gestures.TransformGestures
{
    public class TransformGestureBase : Gesture
    {
        public event EventHandler<EventArgs> TransformStarted;
        public event EventHandler<EventArgs> TransformCompleted;

        protected void perform(Action change)
        {
            TransformStarted?.Invoke(this, EventArgs.Empty);
            raiseStateChanged();
            change();
            raiseStateChanged();
            ended();
            raiseStateChanged();
            TransformCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>What the gesture clears as it ends.</summary>
        protected virtual void ended() { }
    }

    public class TransformGesture : TransformGestureBase
    {
        public void Drag(float dx, float dy) => perform(() => transform.position = transform.position + new Vector3(dx, dy, 0));

        public void Pinch(float factor) => perform(() => transform.localScale = transform.localScale * factor);
    }

    public class PinnedTransformGesture : TransformGestureBase
    {
        /// <summary>The last turn in degrees; zero while the gesture begins and as it ends.</summary>
        public float DeltaRotation { get; private set; }

        protected override void ended() => DeltaRotation = 0;

        public void Rotate(float degrees)
        {
            DeltaRotation = 0;
            perform(() =>
            {
                DeltaRotation = degrees;
                Vector3 euler = transform.localEulerAngles;
                euler.z += degrees;
                transform.localEulerAngles = euler;
            });
        }
    }
}
