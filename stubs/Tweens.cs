// Replacement for LeanTween and iTween (our own small code): tweens that move a value linearly
// each frame, after an optional delay, then call their completion action.
using System;
using UnityEngine;

public class LTDescr
{
    float delay, elapsed;
    Action onComplete;

    internal LTDescr(GameObject target, float time, Func<Action<float>> begin)
    {
        Action<float> apply = null;
        Engine.tickers.Add(delta =>
        {
            if (target.destroyed) return false;
            if ((delay -= delta) > 0) return true;
            if (apply == null) apply = begin();
            elapsed += delta;
            apply(time <= 0 ? 1 : Math.Min(1, elapsed / time));
            if (elapsed < time) return true;
            onComplete?.Invoke();
            return false;
        });
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }
}

public static class LeanTween
{
    // The start value is read when the tween begins, after its delay.
    static LTDescr tween(GameObject target, float time, Func<Vector3> from, Func<Vector3, Vector3> to, Action<Vector3> set) =>
        new LTDescr(target, time, () =>
        {
            Vector3 start = from(), end = to(start);
            return t => set(Vector3.Lerp(start, end, t));
        });

    public static LTDescr moveLocal(GameObject target, Vector3 to, float time) =>
        tween(target, time, () => target.transform.localPosition, s => to, v => target.transform.localPosition = v);
    public static LTDescr moveLocalZ(GameObject target, float to, float time) =>
        tween(target, time, () => target.transform.localPosition, s => new Vector3(s.x, s.y, to), v => target.transform.localPosition = v);
    public static LTDescr scale(GameObject target, Vector3 to, float time) =>
        tween(target, time, () => target.transform.localScale, s => to, v => target.transform.localScale = v);
    public static LTDescr scaleX(GameObject target, float to, float time) =>
        tween(target, time, () => target.transform.localScale, s => new Vector3(to, s.y, s.z), v => target.transform.localScale = v);
    public static LTDescr scaleY(GameObject target, float to, float time) =>
        tween(target, time, () => target.transform.localScale, s => new Vector3(s.x, to, s.z), v => target.transform.localScale = v);
}

public static class iTween
{
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => LeanTween.scale(target, scale, time);
}
