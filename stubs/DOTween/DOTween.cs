// Stand-in for DOTween (DG.Tweening): a small float tween engine, stepped once per frame by the engine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public enum Ease { Linear, OutCubic }

// Keeps the live tweens and advances them.
public static class DOTween
{
    public static bool defaultTimeScaleIndependent;
    static readonly List<Tweener> tweens = new List<Tweener>();

    /// <summary>
    /// This stub does nothing here, but DOTween's Init sets up its engine and settings.
    /// </summary>
    public static void Init() { }

    internal static Tweener Add(Tweener tween)
    {
        tweens.Add(tween);
        return tween;
    }

    internal static void Step()
    {
        // This stub reads the flag for every tween on each step, so changing it also affects
        // tweens already running; DOTween applies it only to tweens created afterward.
        float dt = defaultTimeScaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime;
        foreach (Tweener tween in tweens.ToArray())
        {
            if (!tween.Advance(dt))
            {
                tweens.Remove(tween);
            }
        }
    }
}

// The settings of a tween.
public class Tween
{
    internal float delay;
    /// <summary>
    /// Tweens here start Linear, but DOTween's default ease is OutQuad.
    /// </summary>
    internal Ease ease = Ease.Linear;
}

// Moves one float from its value at the end of the delay to the end value; Advance is false once over.
public class Tweener : Tween
{
    readonly UnityEngine.Object target;
    readonly Func<float> getter;
    readonly Action<float> setter;
    readonly float endValue, duration;
    float elapsed, startValue;
    bool started;

    internal Tweener(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration)
    {
        this.target = target;
        this.getter = getter;
        this.setter = setter;
        this.endValue = endValue;
        this.duration = duration;
    }

    internal bool Advance(float dt)
    {
        if (target == null)
        {
            return false;
        }
        elapsed += dt;
        if (elapsed < delay)
        {
            return true;
        }
        if (!started)
        {
            startValue = getter();
            started = true;
        }
        float t = duration <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / duration);
        if (ease == Ease.OutCubic)
        {
            t = 1f - (1f - t) * (1f - t) * (1f - t);
        }
        setter(t >= 1f ? endValue : startValue + (endValue - startValue) * t);
        return t < 1f;
    }
}

public static class ShortcutExtensions
{
    public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
    {
        return DOTween.Add(new Tweener(t, () => t.localPosition.y, y =>
        {
            Vector3 p = t.localPosition;
            p.y = y;
            t.localPosition = p;
        }, endValue, duration));
    }

    public static Tweener DOFade(this AudioSource s, float endValue, float duration)
    {
        return DOTween.Add(new Tweener(s, () => s.volume, v => s.volume = v, endValue, duration));
    }
}

public static class TweenSettingsExtensions
{
    public static T SetDelay<T>(this T t, float delay) where T : Tween
    {
        t.delay = delay;
        return t;
    }

    public static T SetEase<T>(this T t, Ease ease) where T : Tween
    {
        t.ease = ease;
        return t;
    }
}
