using System;
using System.Collections;
using UnityEngine;

public static class AnimationExtensions
{
    public static IEnumerator Play(this Animation animation, string clipName, bool useTimeScale, Action onComplete)
    {
        AnimationState state = animation[clipName];
        animation.Play(clipName);
        if (useTimeScale)
        {
            while (animation.IsPlaying(clipName))
                yield return null;
        }
        else
        {
            float time = 0;
            while (time < state.length)
            {
                yield return null;
                time = Mathf.Min(time + Time.unscaledDeltaTime, state.length);
                state.time = time;
                animation.Sample();
            }
        }

        if (onComplete != null)
            onComplete();
    }
}
