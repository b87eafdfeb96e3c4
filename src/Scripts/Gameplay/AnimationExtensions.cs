/*
 * Plays a named clip as a coroutine and then calls onComplete; with useTimeScale false it advances
 * the clip by unscaled time itself, so it also runs while Time.timeScale is zero.
 */
using System;
using System.Collections;
using UnityEngine;

public static class AnimationExtensions
{
    public static IEnumerator Play(this Animation animation, string clipName, bool useTimeScale, Action onComplete)
    {
        AnimationState state = animation[clipName];
        animation.Play(clipName);
        while (useTimeScale ? animation.IsPlaying(clipName) : state.time < state.length)
        {
            yield return null;
            if (!useTimeScale)
            {
                // Clamping to length lets the loop condition end it, and Sample applies the new
                // time.
                state.time = Mathf.Min(state.time + Time.unscaledDeltaTime, state.length);
                animation.Sample();
            }
        }

        onComplete?.Invoke();
    }
}
