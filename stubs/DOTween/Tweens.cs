// Stand-in for DOTween (DG.Tweening): tweens, tweeners and sequences that really play over scaled time.
// Only Vector3 tweens of a Transform are used, so Tweener holds Vector3 values and TweenerCore only carries DOTween's type name.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InOutQuad
    }

    public abstract class Tween
    {
        internal Ease ease;
        internal int loops = 1;
        internal bool killed;
        internal bool nested;
        internal float elapsed;
        int loopsDone;

        // Plays one pass from where it stopped, using up dt; true when the pass is over.
        internal abstract bool Play(ref float dt);

        // Plays the loops; true when the last one is over. A zero-length endless loop runs once per frame.
        internal bool Update(ref float dt)
        {
            float before = dt;
            while (!killed && Play(ref dt))
            {
                if (loops >= 0 && ++loopsDone >= loops)
                {
                    loopsDone = 0;
                    return true;
                }
                if (loops < 0 && dt == before)
                    return false;
                before = dt;
            }
            return false;
        }

        internal bool Advance(ref float dt, float duration)
        {
            if (dt < duration - elapsed)
            {
                elapsed += dt;
                dt = 0;
                return false;
            }
            dt -= duration - elapsed;
            elapsed = duration;
            return true;
        }
    }

    public class Tweener : Tween
    {
        internal Transform target;
        internal System.Func<Vector3> getter;
        internal System.Action<Vector3> setter;
        internal Vector3 from, to;
        internal float duration;
        bool started;

        internal override bool Play(ref float dt)
        {
            if (target == null)
            {
                killed = true;
                return false;
            }
            if (!started)
            {
                started = true;
                from = getter();
            }
            bool done = Advance(ref dt, duration);
            float k = duration > 0 ? elapsed / duration : 1;
            if (ease == Ease.InOutQuad)
                k = k < 0.5f ? 2 * k * k : 1 - 2 * (1 - k) * (1 - k);
            setter(Vector3.Lerp(from, to, k));
            if (done)
                elapsed = 0;
            return done;
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();
        int index;

        public Sequence Append(Tween t)
        {
            t.nested = true;
            parts.Add(t);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            return Append(new Step { duration = interval });
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return Append(new Step { callback = callback });
        }

        internal override bool Play(ref float dt)
        {
            for (; index < parts.Count; index++)
            {
                if (killed || !parts[index].Update(ref dt))
                {
                    killed |= parts[index].killed;
                    return false;
                }
            }
            index = 0;
            return true;
        }

        sealed class Step : Tween
        {
            internal float duration;
            internal TweenCallback callback;

            internal override bool Play(ref float dt)
            {
                if (!Advance(ref dt, duration))
                    return false;
                elapsed = 0;
                callback?.Invoke();
                return true;
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
    }
}
