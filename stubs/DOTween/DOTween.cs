// Stand-in for DOTween (DG.Tweening): sequences and Transform tweens that really play over scaled time, advanced each
// frame by a hidden updater object that the first tween makes. A tween whose target is destroyed is killed.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening;

/// <summary>
/// Tweens advance only by the time passed to Update; a finished pass restarts at zero until loops
/// passes have run, and a sequence plays appended tweens end to end, firing callbacks at their
/// offsets.
/// </summary>
public delegate void TweenCallback();

public enum Ease { Linear, InOutQuad }

public abstract class Tween
{
    /// <summary>
    /// Without SetEase this is Linear, whereas DOTween's default ease is OutQuad.
    /// </summary>
    internal Ease ease;
    internal int loops = 1;
    internal bool killed;
    internal float time;
    int loop;

    internal abstract float Duration { get; }

    // Moves the tween within one pass from time 'from' to time 'to'.
    internal abstract void Goto(float from, float to);

    // Plays dt seconds; true when the last loop is over. A pass that ends starts again on the next frame.
    internal bool Update(float dt)
    {
        float end = Mathf.Min(time + dt, Duration);
        Goto(time, end);
        time = end;
        if (killed || time < Duration)
            return killed;
        time = 0;
        return ++loop == loops;
    }
}

public class Tweener : Tween
{
    internal Transform target;
    internal System.Func<Vector3> get;
    internal System.Action<Vector3> set;
    internal Vector3 from, to;
    internal float duration;

    internal override float Duration => duration;

    internal override void Goto(float start, float t)
    {
        if (target == null)
        {
            killed = true;
            return;
        }
        if (start <= 0)
            from = get();
        float k = duration > 0 ? t / duration : 1;
        set(Vector3.Lerp(from, to, ease == Ease.InOutQuad ? (k < 0.5f ? 2 * k * k : 1 - 2 * (1 - k) * (1 - k)) : k));
    }
}

public sealed class Sequence : Tween
{
    readonly List<(float at, Tween part, TweenCallback callback)> parts = new List<(float, Tween, TweenCallback)>();
    float duration;

    internal override float Duration => duration;

    public Sequence Append(Tween t)
    {
        DOTweenComponent.tweens.Remove(t);
        parts.Add((duration, t, null));
        duration += t.Duration;
        return this;
    }

    public Sequence AppendInterval(float interval)
    {
        duration += interval;
        return this;
    }

    public Sequence AppendCallback(TweenCallback callback)
    {
        parts.Add((duration, null, callback));
        return this;
    }

    internal override void Goto(float from, float to)
    {
        foreach (var (at, part, callback) in parts)
        {
            if (killed || from > at + (part?.Duration ?? 0) || (to < at || to == from) && !(to == duration && at == duration))
                continue;
            callback?.Invoke();
            part?.Goto(Mathf.Max(from - at, 0), Mathf.Min(to - at, part.Duration));
            killed |= part?.killed == true;
        }
    }
}

public static class DOTween
{
    public static Sequence Sequence() => DOTweenComponent.Play(new Sequence());
}

public static class ShortcutExtensions
{
    static TweenerCore<Vector3, Vector3, VectorOptions> To(Transform target, System.Func<Vector3> get, System.Action<Vector3> set, Vector3 to, float duration) =>
        DOTweenComponent.Play(new TweenerCore<Vector3, Vector3, VectorOptions> { target = target, get = get, set = set, to = to, duration = duration });

    public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration) =>
        To(target, () => target.position, v => target.position = v, endValue, duration);

    public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) =>
        To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
}

public static class TweenSettingsExtensions
{
    public static T SetEase<T>(this T t, Ease ease) where T : Tween
    {
        t.ease = ease;
        return t;
    }

    public static T SetLoops<T>(this T t, int loops) where T : Tween
    {
        t.loops = loops;
        return t;
    }
}

public static class TweenExtensions
{
    // A tween never made (null) is left alone.
    public static void Kill(this Tween t, bool complete = false)
    {
        // The complete argument is ignored and the tween is only marked killed, whereas DOTween's
        // Kill(true) completes the tween first.
        if (t != null)
            t.killed = true;
    }
}
