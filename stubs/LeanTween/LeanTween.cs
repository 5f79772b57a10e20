// Stand-in for LeanTween (static API, LeanTweenType, CanvasGroup.LeanAlpha): tweens run for real over the stand-in's frames, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
    easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
    easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
    easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce,
    easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic,
    easeSpring, easeShake, punch, once, clamp, pingPong, animationCurve
}

public class LeanTween
{
    /// <summary>
    /// The list has no size limit here. LeanTween itself keeps a fixed number of tween slots, which
    /// LeanTween.init can raise, and logs an error when they run out.
    /// </summary>
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        EngineHost.Engine.AddAfterUpdate(Update);
        EngineHost.Engine.AddReset(() => tweens.Clear());
    }

    static void Update()
    {
        foreach (var d in tweens.ToArray())
        {
            if (d.removed) continue;
            if (d.owner is not null && !d.owner) { d.removed = true; continue; }
            bool done = false;
            EngineHost.Engine.Safe(() => done = d.Step());
            if (done && !d.removed) { d.removed = true; tweens.Remove(d); d.Complete(); }
        }
        tweens.RemoveAll(d => d.removed);
    }

    static LTDescr Push(GameObject go, Object owner, float time, Vector3 to, Action<LTDescr> init, Action<LTDescr, float> apply)
    {
        var d = new LTDescr { gameObject = go, owner = owner ?? go, time = time, to = to, init = init, apply = apply };
        tweens.Add(d);
        return d;
    }
    static LTDescr Push(GameObject go, float time, Vector3 to, Action<LTDescr> init, Action<LTDescr, float> apply) => Push(go, null, time, to, init, apply);
    static Vector3 X(float x) => new Vector3(x, 0, 0);

    // ---------- position ----------
    public static LTDescr move(GameObject gameObject, Vector3 to, float time) =>
        Push(gameObject, time, to, d => d.from = gameObject.transform.position, (d, e) => gameObject.transform.position = d.V(e));
    public static LTDescr move(GameObject gameObject, Vector2 to, float time) =>
        move(gameObject, new Vector3(to.x, to.y, gameObject.transform.position.z), time);
    /// <summary>Moves toward where the target transform is on each frame.</summary>
    public static LTDescr move(GameObject gameObject, Transform to, float time) =>
        Push(gameObject, time, Vector3.zero, d => d.from = gameObject.transform.position, (d, e) => { if (to) d.to = to.position; gameObject.transform.position = d.V(e); });
    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time) =>
        Push(rectTrans.gameObject, time, to, d => d.from = rectTrans.anchoredPosition3D, (d, e) => rectTrans.anchoredPosition3D = d.V(e));
    public static LTDescr move(GameObject gameObject, LTBezierPath path, float time) =>
        Push(gameObject, time, Vector3.zero, null, (d, e) => path.place(gameObject.transform, e));
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) =>
        Push(gameObject, time, to, d => d.from = gameObject.transform.localPosition, (d, e) => gameObject.transform.localPosition = d.V(e));

    public static LTDescr moveY(GameObject gameObject, float to, float time) =>
        Push(gameObject, time, X(to), d => d.from.x = gameObject.transform.position.y, (d, e) => { var t = gameObject.transform; var p = t.position; p.y = d.F(e); t.position = p; });
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) =>
        Push(gameObject, time, X(to), d => d.from.x = gameObject.transform.localPosition.x, (d, e) => { var t = gameObject.transform; var p = t.localPosition; p.x = d.F(e); t.localPosition = p; });
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) =>
        Push(gameObject, time, X(to), d => d.from.x = gameObject.transform.localPosition.y, (d, e) => { var t = gameObject.transform; var p = t.localPosition; p.y = d.F(e); t.localPosition = p; });
    public static LTDescr moveX(RectTransform rectTrans, float to, float time) =>
        Push(rectTrans.gameObject, time, X(to), d => d.from.x = rectTrans.anchoredPosition.x, (d, e) => { var p = rectTrans.anchoredPosition; p.x = d.F(e); rectTrans.anchoredPosition = p; });
    public static LTDescr moveY(RectTransform rectTrans, float to, float time) =>
        Push(rectTrans.gameObject, time, X(to), d => d.from.x = rectTrans.anchoredPosition.y, (d, e) => { var p = rectTrans.anchoredPosition; p.y = d.F(e); rectTrans.anchoredPosition = p; });

    // ---------- scale / size ----------
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        Push(gameObject, time, to, d => d.from = gameObject.transform.localScale, (d, e) => gameObject.transform.localScale = d.V(e));
    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) => scale(rectTrans.gameObject, to, time);
    public static LTDescr scaleX(GameObject gameObject, float to, float time) =>
        Push(gameObject, time, X(to), d => d.from.x = gameObject.transform.localScale.x, (d, e) => { var t = gameObject.transform; var s = t.localScale; s.x = d.F(e); t.localScale = s; });
    public static LTDescr scaleY(GameObject gameObject, float to, float time) =>
        Push(gameObject, time, X(to), d => d.from.x = gameObject.transform.localScale.y, (d, e) => { var t = gameObject.transform; var s = t.localScale; s.y = d.F(e); t.localScale = s; });
    public static LTDescr size(RectTransform rectTrans, Vector2 to, float time) =>
        Push(rectTrans.gameObject, time, to, d => d.from = rectTrans.sizeDelta, (d, e) => rectTrans.sizeDelta = d.V(e));

    // ---------- rotation (Euler targets go the short way round from the start angle) ----------
    static float Closest(float from, float to) => from + Mathf.DeltaAngle(from, to);
    static Vector3 Closest(Vector3 from, Vector3 to) => new Vector3(Closest(from.x, to.x), Closest(from.y, to.y), Closest(from.z, to.z));
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) =>
        Push(gameObject, time, to, d => { d.from = gameObject.transform.eulerAngles; d.to = Closest(d.from, d.to); }, (d, e) => gameObject.transform.eulerAngles = d.V(e));
    public static LTDescr rotate(RectTransform rectTrans, Vector3 to, float time) => rotate(rectTrans.gameObject, to, time);
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) =>
        Push(gameObject, time, to, d => { d.from = gameObject.transform.localEulerAngles; d.to = Closest(d.from, d.to); }, (d, e) => gameObject.transform.localEulerAngles = d.V(e));
    static LTDescr RotateAxis(GameObject gameObject, int axis, float to, float time) =>
        Push(gameObject, time, X(to), d => { d.from.x = gameObject.transform.eulerAngles[axis]; d.to.x = Closest(d.from.x, d.to.x); },
            (d, e) => { var t = gameObject.transform; var a = t.eulerAngles; a[axis] = d.F(e); t.eulerAngles = a; });
    public static LTDescr rotateX(GameObject gameObject, float to, float time) => RotateAxis(gameObject, 0, to, time);
    public static LTDescr rotateY(GameObject gameObject, float to, float time) => RotateAxis(gameObject, 1, to, time);
    public static LTDescr rotateZ(GameObject gameObject, float to, float time) => RotateAxis(gameObject, 2, to, time);
    /// <summary>Turns by `add` degrees about a world axis through the object's own position, relative to its rotation at the start.</summary>
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Quaternion start = Quaternion.identity;
        return Push(gameObject, time, X(add), d => start = gameObject.transform.rotation,
            (d, e) => gameObject.transform.rotation = Quaternion.AngleAxis(d.F(e), axis) * start);
    }
    public static LTDescr rotateAround(RectTransform rectTrans, Vector3 axis, float add, float time) => rotateAround(rectTrans.gameObject, axis, add, time);

    // ---------- alpha / colour (UI Graphics of the object and its children, or a CanvasGroup) ----------
    static Graphic[] Graphics(GameObject go) => go.GetComponentsInChildren<Graphic>(true);
    static void SetAlpha(GameObject go, float a) { foreach (var g in Graphics(go)) { var c = g.color; c.a = a; g.color = c; } }
    static LTDescr CanvasAlpha(RectTransform rectTrans, float to, float time)
    {
        var go = rectTrans.gameObject;
        return Push(go, time, X(to), d => { var g = go.GetComponent<Graphic>(); d.from.x = g != null ? g.color.a : 1f; }, (d, e) => SetAlpha(go, d.F(e)));
    }
    public static LTDescr alpha(RectTransform rectTrans, float to, float time) => CanvasAlpha(rectTrans, to, time);
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        var group = gameObject.GetComponent<CanvasGroup>();
        if (Graphics(gameObject).Length == 0 && group != null) return alphaCanvas(group, to, time);
        return Push(gameObject, time, X(to), d => { var g = gameObject.GetComponent<Graphic>() ?? gameObject.GetComponentInChildren<Graphic>(true); d.from.x = g != null ? g.color.a : 1f; },
            (d, e) => SetAlpha(gameObject, d.F(e)));
    }
    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time) =>
        Push(canvasGroup.gameObject, canvasGroup, time, X(to), d => d.from.x = canvasGroup.alpha, (d, e) => canvasGroup.alpha = d.F(e));
    public static LTDescr color(RectTransform rectTrans, Color to, float time)
    {
        var go = rectTrans.gameObject;
        var d0 = Push(go, time, Vector3.zero, d => { var g = go.GetComponent<Graphic>(); d.fromColor = g != null ? g.color : Color.white; },
            (d, e) => { var c = d.C(e); foreach (var g in Graphics(go)) g.color = c; });
        d0.toColor = to;
        return d0;
    }

    // ---------- values and calls ----------
    static LTDescr Value(GameObject go, Vector3 from, Vector3 to, float time)
    {
        var d = Push(go, time, to, null, null);
        d.from = from;
        return d;
    }
    public static LTDescr value(float from, float to, float time) => Value(null, X(from), X(to), time);
    public static LTDescr value(GameObject gameObject, float from, float to, float time) => Value(gameObject, X(from), X(to), time);
    public static LTDescr value(GameObject gameObject, Vector2 from, Vector2 to, float time) => Value(gameObject, from, to, time);
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) => value(gameObject, from, to, time).setOnUpdate(callOnUpdate);
    public static LTDescr value(GameObject gameObject, Action<Vector2> callOnUpdate, Vector2 from, Vector2 to, float time) => value(gameObject, from, to, time).setOnUpdate(callOnUpdate);
    public static LTDescr delayedCall(float delayTime, Action callback) => Value(null, Vector3.zero, Vector3.zero, delayTime).setOnComplete(callback);

    public static LTSeq sequence(bool initSequence = true) => new LTSeq();

    // ---------- control ----------
    static void Remove(LTDescr d, bool callOnComplete)
    {
        if (d.removed) return;
        d.removed = true; tweens.Remove(d);
        if (callOnComplete) d.Complete();
    }
    public static void cancel(GameObject gameObject) => cancel(gameObject, false);
    public static void cancel(GameObject gameObject, bool callOnComplete)
    {
        if (gameObject is null) return;
        foreach (var d in tweens.Where(d => ReferenceEquals(d.gameObject, gameObject)).ToArray()) Remove(d, callOnComplete);
    }
    public static void cancel(RectTransform rectTransform) { if (rectTransform is not null) cancel(rectTransform.gameObject, false); }
    public static void cancel(int uniqueId) => cancel(uniqueId, false);
    public static void cancel(int uniqueId, bool callOnComplete) { var d = descr(uniqueId); if (d != null) Remove(d, callOnComplete); }
    public static void cancelAll(bool callComplete) { foreach (var d in tweens.ToArray()) Remove(d, callComplete); }
    public static LTDescr descr(int uniqueId) => tweens.FirstOrDefault(d => d.uniqueId == uniqueId && !d.removed);
    public static void pause(int uniqueId) => descr(uniqueId)?.pause();

    // ---------- easing ----------
    internal static float Ease(LTDescr d, float t) => d.easeType == LeanTweenType.animationCurve && d.curve != null ? d.curve.Evaluate(t) : Ease(d.easeType, t);
    internal static float Ease(LeanTweenType type, float t)
    {
        const float s = 1.70158f, s2 = s * 1.525f, pi = Mathf.PI;
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2 - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: return 1 - Pow(1 - t, 3);
            case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - Pow(2 - 2 * t, 3) / 2;
            case LeanTweenType.easeInQuart: return Pow(t, 4);
            case LeanTweenType.easeOutQuart: return 1 - Pow(1 - t, 4);
            case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8 * Pow(t, 4) : 1 - Pow(2 - 2 * t, 4) / 2;
            case LeanTweenType.easeInQuint: return Pow(t, 5);
            case LeanTweenType.easeOutQuint: return 1 - Pow(1 - t, 5);
            case LeanTweenType.easeInOutQuint: return t < 0.5f ? 16 * Pow(t, 5) : 1 - Pow(2 - 2 * t, 5) / 2;
            case LeanTweenType.easeInSine: return 1 - Mathf.Cos(t * pi / 2);
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * pi / 2);
            case LeanTweenType.easeInOutSine: return (1 - Mathf.Cos(pi * t)) / 2;
            case LeanTweenType.easeInExpo: return t <= 0 ? 0 : Pow(2, 10 * t - 10);
            case LeanTweenType.easeOutExpo: return t >= 1 ? 1 : 1 - Pow(2, -10 * t);
            case LeanTweenType.easeInOutExpo: return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? Pow(2, 20 * t - 10) / 2 : (2 - Pow(2, -20 * t + 10)) / 2;
            case LeanTweenType.easeInCirc: return 1 - Mathf.Sqrt(Math.Max(0, 1 - t * t));
            case LeanTweenType.easeOutCirc: return Mathf.Sqrt(Math.Max(0, 1 - (1 - t) * (1 - t)));
            case LeanTweenType.easeInOutCirc: return t < 0.5f ? (1 - Mathf.Sqrt(Math.Max(0, 1 - 4 * t * t))) / 2 : (Mathf.Sqrt(Math.Max(0, 1 - Pow(2 - 2 * t, 2))) + 1) / 2;
            case LeanTweenType.easeInBounce: return 1 - Bounce(1 - t);
            case LeanTweenType.easeOutBounce: return Bounce(t);
            case LeanTweenType.easeInOutBounce: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
            case LeanTweenType.easeInBack: return t * t * ((s + 1) * t - s);
            case LeanTweenType.easeOutBack: { float u = t - 1; return 1 + u * u * ((s + 1) * u + s); }
            case LeanTweenType.easeInOutBack: return t < 0.5f ? Pow(2 * t, 2) * ((s2 + 1) * 2 * t - s2) / 2 : (Pow(2 * t - 2, 2) * ((s2 + 1) * (2 * t - 2) + s2) + 2) / 2;
            case LeanTweenType.easeInElastic: return t <= 0 ? 0 : t >= 1 ? 1 : -Pow(2, 10 * t - 10) * Mathf.Sin((10 * t - 10.75f) * 2 * pi / 3);
            case LeanTweenType.easeOutElastic: return t <= 0 ? 0 : t >= 1 ? 1 : Pow(2, -10 * t) * Mathf.Sin((10 * t - 0.75f) * 2 * pi / 3) + 1;
            case LeanTweenType.easeInOutElastic:
                return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? -Pow(2, 20 * t - 10) * Mathf.Sin((20 * t - 11.125f) * 2 * pi / 4.5f) / 2
                    : Pow(2, -20 * t + 10) * Mathf.Sin((20 * t - 11.125f) * 2 * pi / 4.5f) / 2 + 1;
            case LeanTweenType.easeSpring: return 1 - Mathf.Cos(t * pi * 4.5f) * Pow(1 - t, 2.2f);
            // Punch and shake go out to the target and come back: the tween ends where it started.
            case LeanTweenType.punch: { float k = (1 - t) * 9f / 8f; return Mathf.Sin(4.5f * pi * t) * k * k; }
            case LeanTweenType.easeShake: return Mathf.Sin(2 * pi * t) * (t < 1 ? 1 : 0);
            default: return t;
        }
    }
    static float Pow(float f, float p) => (float)Math.Pow(f, p);
    static float Bounce(float t)
    {
        const float n = 7.5625f, w = 2.75f;
        if (t < 1 / w) return n * t * t;
        if (t < 2 / w) { t -= 1.5f / w; return n * t * t + 0.75f; }
        if (t < 2.5f / w) { t -= 2.25f / w; return n * t * t + 0.9375f; }
        t -= 2.625f / w; return n * t * t + 0.984375f;
    }
}

public static class LeanTweenExt
{
    public static LTDescr LeanAlpha(this CanvasGroup canvas, float to, float time) => LeanTween.alphaCanvas(canvas, to, time);
}
