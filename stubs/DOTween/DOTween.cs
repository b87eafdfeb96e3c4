// Stand-in for DOTween (DG.Tweening): the entry points, the extension methods, and the hidden updater that plays
// the tweens each frame (created by the first tween; once it is destroyed its tweens are gone).
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static DOTweenComponent component;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (component == null)
            {
                GameObject go = new GameObject("[DOTween]");
                component = go.AddComponent<DOTweenComponent>();
                Object.DontDestroyOnLoad(go);
            }
            component.tweens.Add(tween);
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>
            {
                target = target, getter = () => target.position, setter = v => target.position = v, to = endValue, duration = duration
            });
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>
            {
                target = target, getter = () => target.localScale, setter = v => target.localScale = v, to = endValue, duration = duration
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        // Only tweeners ease; a sequence plays its parts linearly.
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
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed)
                return;
            if (complete && t.loops >= 0)
            {
                float rest = float.PositiveInfinity;
                t.Update(ref rest);
            }
            t.killed = true;
        }
    }
}

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                float dt = Time.deltaTime;
                if (!tween.nested && tween.Update(ref dt))
                    tween.killed = true;
            }
            tweens.RemoveAll(t => t.killed || t.nested);
        }
    }
}
