// Stand-in for LeanTween's LTDescr: one tween (target, timing, easing, loops, callbacks), stepped each frame by LeanTween.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class LTDescr
{
    static int nextId;
    const float Eps = 1e-5f;

    internal GameObject gameObject;        // what cancel(GameObject) matches; null for value/delayedCall without object
    internal Object owner;                 // the tween is dropped once this is destroyed
    internal Action<LTDescr> init;          // reads the start value when the tween starts (after its delay)
    internal Action<LTDescr, float> apply;  // writes the value for an eased ratio
    internal Vector3 from, to;
    internal Color fromColor, toColor;
    internal float time, passed, delay;
    internal int direction = 1, loopCount;
    internal LeanTweenType loopType = LeanTweenType.once;
    internal LeanTweenType easeType = LeanTweenType.linear;
    internal AnimationCurve curve;
    internal bool ignoreTimeScale, started, paused, removed;
    Action onStart, onComplete;
    Action<float> onUpdateFloat;
    Action<Vector2> onUpdateVector2;
    Action<Vector3> onUpdateVector3;
    Action<Color> onUpdateColor;

    /// <summary>
    /// Ids here come from a plain counter that starts at 1 and is never reused, and id returns that
    /// same number. LeanTween itself builds the id from a pooled slot index and a reuse counter, so
    /// the numbers differ from the library's.
    /// </summary>
    public int uniqueId { get; } = ++nextId;
    public int id => uniqueId;

    internal float F(float e) => from.x + (to.x - from.x) * e;
    internal Vector3 V(float e) => from + (to - from) * e;
    internal Color C(float e) => fromColor + (toColor - fromColor) * e;

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { ignoreTimeScale = useUnScaledTime; return this; }

    public LTDescr setEase(LeanTweenType easeType)
    {
        if (easeType == LeanTweenType.animationCurve && curve != null) return this;
        this.easeType = easeType; curve = null; return this;
    }
    public LTDescr setEase(AnimationCurve easeCurve) { curve = easeCurve; easeType = LeanTweenType.animationCurve; return this; }
    public LTDescr setEasePunch() => setEase(LeanTweenType.punch);
    public LTDescr setEaseInQuad() => setEase(LeanTweenType.easeInQuad);
    public LTDescr setEaseOutQuad() => setEase(LeanTweenType.easeOutQuad);
    public LTDescr setEaseInCubic() => setEase(LeanTweenType.easeInCubic);
    public LTDescr setEaseOutCubic() => setEase(LeanTweenType.easeOutCubic);
    public LTDescr setEaseInOutCubic() => setEase(LeanTweenType.easeInOutCubic);
    public LTDescr setEaseOutQuart() => setEase(LeanTweenType.easeOutQuart);
    public LTDescr setEaseInSine() => setEase(LeanTweenType.easeInSine);
    public LTDescr setEaseOutSine() => setEase(LeanTweenType.easeOutSine);
    public LTDescr setEaseInOutSine() => setEase(LeanTweenType.easeInOutSine);
    public LTDescr setEaseInExpo() => setEase(LeanTweenType.easeInExpo);
    public LTDescr setEaseInOutExpo() => setEase(LeanTweenType.easeInOutExpo);
    public LTDescr setEaseInCirc() => setEase(LeanTweenType.easeInCirc);
    public LTDescr setEaseOutCirc() => setEase(LeanTweenType.easeOutCirc);
    public LTDescr setEaseInOutCirc() => setEase(LeanTweenType.easeInOutCirc);
    public LTDescr setEaseOutBounce() => setEase(LeanTweenType.easeOutBounce);
    public LTDescr setEaseInBack() => setEase(LeanTweenType.easeInBack);
    public LTDescr setEaseOutBack() => setEase(LeanTweenType.easeOutBack);
    public LTDescr setEaseInOutBack() => setEase(LeanTweenType.easeInOutBack);
    public LTDescr setEaseInElastic() => setEase(LeanTweenType.easeInElastic);
    public LTDescr setEaseOutElastic() => setEase(LeanTweenType.easeOutElastic);

    // Loops: loopCount counts finished passes down to 0; a negative count (or a non-once type with count 0) never ends.
    public LTDescr setLoopType(LeanTweenType loopType) { this.loopType = loopType; return this; }
    public LTDescr setLoopCount(int loopCount) { loopType = LeanTweenType.clamp; this.loopCount = loopCount; return this; }
    public LTDescr setLoopClamp() { loopType = LeanTweenType.clamp; if (loopCount == 0) loopCount = -1; return this; }
    public LTDescr setLoopPingPong() { loopType = LeanTweenType.pingPong; if (loopCount == 0) loopCount = -1; return this; }
    public LTDescr setLoopPingPong(int loops) { loopType = LeanTweenType.pingPong; loopCount = loops == -1 ? -1 : loops * 2; return this; }
    public LTDescr setRepeat(int repeat)
    {
        loopCount = repeat;
        if (loopType == LeanTweenType.once && (repeat > 1 || repeat < 0)) loopType = LeanTweenType.clamp;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Vector2> onUpdate) { onUpdateVector2 = onUpdate; return this; }

    public LTDescr pause() { paused = true; return this; }

    internal void Complete() { if (onComplete != null) EngineHost.Engine.Safe(onComplete); }

    /// <summary>Advances one frame; true once the tween (with all its loops) is over.</summary>
    internal bool Step()
    {
        if (paused) return false;
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > Eps) { delay -= dt; return false; }
        if (!started)
        {
            started = true;
            init?.Invoke(this);
            if (onStart != null) EngineHost.Engine.Safe(onStart);
            if (removed) return false;
        }
        passed = Mathf.Clamp(passed + dt * direction, 0, time);
        bool passDone = direction > 0 ? passed >= time - Eps : passed <= Eps;
        if (passDone) passed = direction > 0 ? time : 0;
        float e = LeanTween.Ease(this, time > 0 ? passed / time : (direction > 0 ? 1 : 0));
        apply?.Invoke(this, e);
        if (onUpdateFloat != null) { float v = F(e); EngineHost.Engine.Safe(() => onUpdateFloat(v)); }
        if (onUpdateVector2 != null) { Vector2 v = V(e); EngineHost.Engine.Safe(() => onUpdateVector2(v)); }
        if (onUpdateVector3 != null) { Vector3 v = V(e); EngineHost.Engine.Safe(() => onUpdateVector3(v)); }
        if (onUpdateColor != null) { Color v = C(e); EngineHost.Engine.Safe(() => onUpdateColor(v)); }
        if (!passDone) return false;
        loopCount--;
        if (loopType == LeanTweenType.pingPong) direction = -direction; else passed = 0;
        return loopCount == 0 || loopType == LeanTweenType.once;
    }
}
