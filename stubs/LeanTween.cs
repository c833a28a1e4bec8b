// Stand-in for the LeanTween tweening library: moveX, alphaText and rotateZ with setOnComplete and
// setLoopPingPong, isTweening and cancel. The player loop runs the tweens on scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
    internal GameObject target;
    internal float duration, elapsed;
    internal Action<float> apply;
    internal Action onComplete;
    bool pingPong;

    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }

    /// <summary>Goes to the value and back, without end.</summary>
    public LTDescr setLoopPingPong() { pingPong = true; return this; }

    /// <summary>Applies the tween's value after dt more seconds; true when it has ended.</summary>
    internal bool Advance(float dt)
    {
        elapsed += dt;
        float t = duration <= 0 ? 1 : elapsed / duration;
        if (!pingPong) { apply(Mathf.Clamp01(t)); return t >= 1; }
        float phase = t % 2;
        apply(phase <= 1 ? phase : 2 - phase);
        return false;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    /// <summary>A tween of one value from its start to its end, set on the target each frame.</summary>
    static LTDescr Add(GameObject target, float from, float to, float time, Action<float> set)
    {
        var tween = new LTDescr { target = target, duration = time, apply = p => set(from + (to - from) * p) };
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr moveX(RectTransform rectTransform, float to, float time)
    {
        return Add(rectTransform.gameObject, rectTransform.localPosition.x, to, time, x =>
        {
            var v = rectTransform.localPosition;
            v.x = x;
            rectTransform.localPosition = v;
        });
    }

    public static LTDescr alphaText(RectTransform rectTransform, float to, float time)
    {
        var text = rectTransform.GetComponent<Text>();
        return Add(rectTransform.gameObject, text.color.a, to, time, a =>
        {
            var c = text.color;
            c.a = a;
            text.color = c;
        });
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        float from = gameObject.transform.localEulerAngles.z;
        return Add(gameObject, from > 180 ? from - 360 : from, to, time, z =>
        {
            var e = gameObject.transform.localEulerAngles;
            e.z = z;
            gameObject.transform.localEulerAngles = e;
        });
    }

    public static bool isTweening(GameObject gameObject) { return tweens.Exists(t => t.target == gameObject); }

    public static void cancel(GameObject gameObject) { tweens.RemoveAll(t => t.target == gameObject); }

    internal static void Update(float dt)
    {
        foreach (var tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween)) continue;
            if (tween.target == null) { tweens.Remove(tween); continue; }
            if (!tween.Advance(dt)) continue;
            tweens.Remove(tween);
            tween.onComplete?.Invoke();
        }
    }

    internal static void Clear() { tweens.Clear(); }
}
