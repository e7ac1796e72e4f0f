// Stand-in of the LeanTween asset (the global classes LeanTween and LTDescr). Only its dummy file
// is in the project, so the calls that the scripts make are written here: each moves its value
// linearly over the time in scaled time, ends exactly on the target, then runs its callback.
using System;
using StandIn;
using UnityEngine;

/// <summary>
/// Each tween adds itself to Host.tweens when built and is advanced there by a time delta until its
/// progress reaches one, then it is removed and its callback runs. Unlike LeanTween's LTDescr,
/// which also offers setEase, setDelay and more, this stub offers only setOnComplete.
/// </summary>
public class LTDescr
{
    private readonly GameObject target;
    private readonly float time;
    private readonly Action<float> apply;
    private float passed;
    private Action onComplete;

    internal LTDescr(GameObject target, float time, Action<float> apply)
    {
        this.target = target;
        this.time = time;
        this.apply = apply;
        Host.tweens.Add(this);
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    internal void Advance(float delta)
    {
        if (!target)
        {
            Host.tweens.Remove(this);
            return;
        }
        passed += delta;
        float progress = time <= 0 ? 1 : Math.Min(1, passed / time);
        apply(progress);
        if (progress < 1) return;
        Host.tweens.Remove(this);
        if (onComplete != null) Host.Guard(onComplete);
    }
}

public class LeanTween
{
    private static float Lerp(float from, float to, float progress) => progress >= 1 ? to : from + (to - from) * progress;

    public static LTDescr moveY(RectTransform rectTrans, float to, float time)
    {
        float from = rectTrans.localPosition.y;
        return new LTDescr(rectTrans.gameObject, time, p =>
        {
            Vector3 v = rectTrans.localPosition;
            rectTrans.localPosition = new Vector3(v.x, Lerp(from, to, p), v.z);
        });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localPosition.x;
        return new LTDescr(gameObject, time, p => t.localPosition = new Vector3(Lerp(from, to, p), t.localPosition.y, t.localPosition.z));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localPosition.y;
        return new LTDescr(gameObject, time, p => t.localPosition = new Vector3(t.localPosition.x, Lerp(from, to, p), t.localPosition.z));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.position;
        return new LTDescr(gameObject, time, p => t.position = Vector3.Lerp(from, to, p));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.localScale;
        return new LTDescr(gameObject, time, p => t.localScale = Vector3.Lerp(from, to, p));
    }
}
