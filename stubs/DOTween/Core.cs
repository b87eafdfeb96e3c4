// Stand-in for DOTween's DG.Tweening.Core: the tweener type of DOMove and DOScale, and the hidden updater object.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core;

/// <summary>
/// Empty here, unlike DOTween, whose TweenerCore holds start, end and change values.
/// </summary>
public class TweenerCore<T1, T2, TPlugOptions> : Tweener
{
}

public class DOTweenComponent : MonoBehaviour
{
    internal static readonly List<Tween> tweens = new List<Tween>();
    static DOTweenComponent instance;

    internal static T Play<T>(T tween) where T : Tween
    {
        if (instance == null)
        {
            instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            DontDestroyOnLoad(instance);
        }
        tweens.Add(tween);
        return tween;
    }

    void Update()
    {
        foreach (Tween tween in tweens.ToArray())
        {
            if (tween.killed || tween.Update(Time.deltaTime))
                tweens.Remove(tween);
        }
    }

    void OnDestroy() => tweens.Clear();
}
