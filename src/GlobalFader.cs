/*
 * Runs fades as coroutines on one shared object. Each fade waits out its delay, calls onStart,
 * moves the alpha of its groups linearly over the duration, sets the exact end value and calls
 * onEnd. The two-way Fade chains a fade back from black onto the fade in.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the screen through its own black layer, or fades given groups, in unscaled time so a
/// paused or slowed game still fades.
/// </summary>
public class GlobalFader : Singleton<GlobalFader>
{
    [SerializeField] CanvasGroup blackGroup;

    protected override void Awakened()
    {
        // Builds a black layer only when none is assigned, starting it transparent.
        if (blackGroup == null)
        {
            GameObject black = new GameObject("Black");
            black.transform.SetParent(transform);
            black.AddComponent<Image>().color = Color.black;
            blackGroup = black.AddComponent<CanvasGroup>();
            blackGroup.alpha = 0;
        }
    }

    public void FadeIn(Action onStart, Action onFullyBlack, float duration, float delay)
    {
        StartCoroutine(FadeRoutine(new[] { blackGroup }, 0, 1, onStart, onFullyBlack, duration, delay));
    }

    // Fades to black, holds it for blackTime, then fades back.
    public void Fade(Action onStart, Action onFullyBlack, Action onEnd, float duration, float blackTime, float delay)
    {
        FadeIn(onStart, () =>
        {
            Call(onFullyBlack);
            // The hold time is passed as the second fade's delay: with duration 0.5, blackTime 1
            // and delay 0, the screen is black at about 0.5 s and clear again at about 2 s.
            StartCoroutine(FadeRoutine(new[] { blackGroup }, 1, 0, null, onEnd, duration, blackTime));
        }, duration, delay);
    }

    public void Fade(CanvasGroup[] groups, float from, float to, Action onStart, Action onEnd, float duration, float delay)
    {
        StartCoroutine(FadeRoutine(groups, from, to, onStart, onEnd, duration, delay));
    }

    IEnumerator FadeRoutine(CanvasGroup[] groups, float from, float to, Action onStart, Action onEnd, float duration, float delay)
    {
        // A delay of 0 skips this loop without waiting a frame.
        for (float time = 0; time < delay; time += Time.unscaledDeltaTime)
        {
            yield return null;
        }

        Call(onStart);

        // A duration of 0 skips the loop entirely, so there is no division by zero and the alpha
        // jumps straight to the end value.
        for (float time = 0; time < duration; time += Time.unscaledDeltaTime)
        {
            SetAlpha(groups, Mathf.Lerp(from, to, time / duration));
            yield return null;
        }

        // The loop stops before time reaches duration, so the end value is set here exactly.
        SetAlpha(groups, to);
        Call(onEnd);
    }

    void SetAlpha(CanvasGroup[] groups, float alpha)
    {
        foreach (CanvasGroup group in groups)
        {
            group.alpha = alpha;
        }
    }

    void Call(Action action)
    {
        if (action != null)
        {
            action();
        }
    }
}
