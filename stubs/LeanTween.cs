// Stand-in for LeanTween: rotate turns an object to the given angles over the given time in the
// player loop, then calls the setOnComplete action.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    public int id;
    internal GameObject target;
    internal Vector3 from, to;
    internal float time, elapsed;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> running = new List<LTDescr>();
    static int lastId;

    /// <summary>How many tweens are still turning.</summary>
    public static int tweensRunning => running.Count;

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        LTDescr tween = new LTDescr { id = ++lastId, target = gameObject, from = gameObject.transform.eulerAngles, to = to, time = time };
        running.Add(tween);
        return tween;
    }

    internal static void clear() => running.Clear();

    internal static void update(float deltaTime)
    {
        foreach (LTDescr tween in running.ToArray())
        {
            tween.elapsed += deltaTime;
            float t = Math.Min(1f, tween.elapsed / tween.time);
            tween.target.transform.eulerAngles = tween.from + (tween.to - tween.from) * t;
            if (t >= 1f)
            {
                running.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}
