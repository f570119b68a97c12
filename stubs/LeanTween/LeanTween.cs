// Stand-in for the tween library the scripts animate with (no registry serves it): a small working
// replacement written from its callers, with only the members they call. Tweens move, scale,
// rotate, fade or count values over scaled time, updated once a frame by a hidden updater object
// the library makes for itself; each starts from the object's value when it starts (after its
// delay), reaches its target exactly at the end, eased by its LeanTweenType, then calls its
// onComplete once. A tween whose object is destroyed, or that is cancelled, stops without its
// callback. Events go to the listeners added for their id. src/LTEvent.cs is the event type.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
    linear,
    easeOutBack,
    easeInBack,
    easeInOutElastic,
    easeInOutBounce,
}

public class LTDescr
{
    internal enum Kind { Move, MoveX, MoveY, Scale, RotateZ, Alpha, Value }

    internal GameObject target;
    internal Kind kind;
    internal Vector3 from, to;
    internal bool fromSet, started, done;
    internal float time, delay, passed;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;
    internal Action<float> onUpdateFloat;
    internal Action<Vector3> onUpdateVector3;
    internal int loopCount;
    internal bool pingPong;

    /// <summary>The tween's object is destroyed when it ends.</summary>
    public bool destroyOnComplete;

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }

    public LTDescr setDestroyOnComplete(bool doesDestroy) { destroyOnComplete = doesDestroy; return this; }

    /// <summary>Runs that many legs; with ping-pong each leg goes back the way the last came.</summary>
    public LTDescr setRepeat(int repeat) { loopCount = repeat; return this; }

    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        if (loopCount == 0) loopCount = -1;
        return this;
    }

    /// <summary>Takes the object's present value as the start now, not when the tween starts.</summary>
    public LTDescr init()
    {
        if (!fromSet) from = Current();
        fromSet = true;
        return this;
    }

    Vector3 Current()
    {
        Transform t = target.transform;
        switch (kind)
        {
            case Kind.Move:
            case Kind.MoveX:
            case Kind.MoveY: return t.position;
            case Kind.Scale: return t.localScale;
            case Kind.RotateZ: return new Vector3(t.localRotation.eulerAngles.z, 0, 0);
            case Kind.Alpha: return new Vector3(LeanTween.GetAlpha(target), 0, 0);
            default: return from;
        }
    }

    void Apply(Vector3 v)
    {
        Transform t = target.transform;
        Vector3 p = t.position;
        switch (kind)
        {
            case Kind.Move: t.position = v; break;
            case Kind.MoveX: t.position = new Vector3(v.x, p.y, p.z); break;
            case Kind.MoveY: t.position = new Vector3(p.x, v.y, p.z); break;
            case Kind.Scale: t.localScale = v; break;
            case Kind.RotateZ: t.localRotation = Quaternion.Euler(0, 0, v.x); break;
            case Kind.Alpha: LeanTween.SetAlpha(target, v.x); break;
            default:
                if (onUpdateFloat != null) onUpdateFloat(v.x);
                if (onUpdateVector3 != null) onUpdateVector3(v);
                break;
        }
    }

    /// <summary>Advances the tween; true once it has ended.</summary>
    internal bool Update(float dt)
    {
        if (target == null) return true;
        if (delay > 0)
        {
            delay -= dt;
            if (delay > 0) return false;
            dt = -delay;
            delay = 0;
        }
        if (!started)
        {
            started = true;
            init();
        }
        passed += dt;
        float ratio = time <= 0 ? 1f : Math.Min(1f, passed / time);
        Apply(ratio >= 1f ? to : from + (to - from) * Ease(ease, ratio));
        if (ratio < 1f) return false;
        if (loopCount > 1 || loopCount < 0)
        {
            if (loopCount > 0) loopCount--;
            if (pingPong) { Vector3 swap = from; from = to; to = swap; }
            passed = 0;
            return false;
        }
        if (destroyOnComplete) UnityEngine.Object.Destroy(target);
        if (onComplete != null) onComplete();
        return true;
    }

    static float Ease(LeanTweenType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case LeanTweenType.easeOutBack:
                t -= 1;
                return t * t * ((s + 1) * t + s) + 1;
            case LeanTweenType.easeInBack:
                return t * t * ((s + 1) * t - s);
            case LeanTweenType.easeInOutElastic:
                {
                    if (t <= 0) return 0;
                    if (t >= 1) return 1;
                    const float p = 0.45f, q = p / 4f;
                    t = t * 2 - 1;
                    float wave = MathF.Sin((t - q) * 2 * MathF.PI / p);
                    return t < 0 ? -0.5f * MathF.Pow(2, 10 * t) * wave : 0.5f * MathF.Pow(2, -10 * t) * wave + 1;
                }
            case LeanTweenType.easeInOutBounce:
                return t < 0.5f ? (1 - BounceOut(1 - 2 * t)) / 2 : (1 + BounceOut(2 * t - 1)) / 2;
            default:
                return t;
        }
    }

    static float BounceOut(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1 / d) return n * t * t;
        if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
}

/// <summary>The library's static calls; an instance is its hidden updater.</summary>
public class LeanTween : MonoBehaviour
{
    static LeanTween updater;
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static Action<LTEvent>[] eventListeners;
    static GameObject[] goListeners;

    public static int LISTENERS_MAX = 10;
    public static int EVENTS_MAX = 10;

    /// <summary>A new scene has no updater yet: one is made, and what the last scene left goes.</summary>
    static void Init()
    {
        if (updater != null) return;
        tweens.Clear();
        eventListeners = null;
        goListeners = null;
        GameObject go = new GameObject("~LeanTween");
        go.hideFlags = HideFlags.HideAndDontSave;
        updater = go.AddComponent<LeanTween>();
    }

    void Update()
    {
        float dt = Time.deltaTime;
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.done) continue;
            try
            {
                tween.done = tween.Update(dt);
            }
            catch (Exception e)
            {
                tween.done = true;
                Engine.Fail(e);
            }
            if (tween.done) tweens.Remove(tween);
        }
    }

    static LTDescr Add(GameObject target, LTDescr.Kind kind, Vector3 to, float time)
    {
        Init();
        LTDescr tween = new LTDescr { target = target, kind = kind, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, LTDescr.Kind.Move, to, time); }

    public static LTDescr moveX(GameObject gameObject, float to, float time) { return Add(gameObject, LTDescr.Kind.MoveX, new Vector3(to, 0, 0), time); }

    public static LTDescr moveY(GameObject gameObject, float to, float time) { return Add(gameObject, LTDescr.Kind.MoveY, new Vector3(0, to, 0), time); }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, LTDescr.Kind.Scale, to, time); }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time) { return Add(gameObject, LTDescr.Kind.RotateZ, new Vector3(to, 0, 0), time); }

    public static LTDescr alpha(GameObject gameObject, float to, float time) { return Add(gameObject, LTDescr.Kind.Alpha, new Vector3(to, 0, 0), time); }

    public static LTDescr alpha(RectTransform rectTransform, float to, float time) { return alpha(rectTransform.gameObject, to, time); }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr tween = Add(gameObject, LTDescr.Kind.Value, new Vector3(to, 0, 0), time);
        tween.from = new Vector3(from, 0, 0);
        tween.fromSet = true;
        return tween;
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        LTDescr tween = value(gameObject, from, to, time);
        tween.onUpdateFloat = callOnUpdate;
        return tween;
    }

    public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time)
    {
        LTDescr tween = Add(gameObject, LTDescr.Kind.Value, to, time);
        tween.from = from;
        tween.fromSet = true;
        tween.onUpdateVector3 = callOnUpdate;
        return tween;
    }

    /// <summary>The alpha of the object's Image or Text colour, else of its renderer's material.</summary>
    internal static float GetAlpha(GameObject go)
    {
        Graphic graphic = go.GetComponent<Graphic>();
        if (graphic != null) return graphic.color.a;
        Renderer renderer = go.GetComponent<Renderer>();
        return renderer != null ? renderer.material.color.a : 1f;
    }

    internal static void SetAlpha(GameObject go, float a)
    {
        Graphic graphic = go.GetComponent<Graphic>();
        if (graphic != null)
        {
            Color c = graphic.color;
            c.a = a;
            graphic.color = c;
            return;
        }
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null)
        {
            Color c = renderer.material.color;
            c.a = a;
            renderer.material.color = c;
        }
    }

    /// <summary>Drops every tween of the object; none of them completes.</summary>
    public static void cancel(GameObject gameObject)
    {
        // Marked done as well, so a cancel from a callback also stops this frame's later updates.
        foreach (LTDescr tween in tweens)
            if (tween.target == gameObject) tween.done = true;
        tweens.RemoveAll(t => t.target == gameObject);
    }

    public static void addListener(GameObject caller, int eventId, Action<LTEvent> callback)
    {
        Init();
        if (eventListeners == null)
        {
            eventListeners = new Action<LTEvent>[EVENTS_MAX * LISTENERS_MAX];
            goListeners = new GameObject[EVENTS_MAX * LISTENERS_MAX];
        }
        for (int i = 0; i < LISTENERS_MAX; i++)
        {
            int point = eventId * LISTENERS_MAX + i;
            if (goListeners[point] == null)
            {
                goListeners[point] = caller;
                eventListeners[point] = callback;
                return;
            }
        }
        Debug.Log("LeanTween: no room for another listener of event " + eventId + "; raise LISTENERS_MAX");
    }

    public static void dispatchEvent(int eventId) { dispatchEvent(eventId, null); }

    /// <summary>Calls each listener of that id whose object still exists, with the data.</summary>
    public static void dispatchEvent(int eventId, object data)
    {
        if (eventListeners == null) return;
        for (int i = 0; i < LISTENERS_MAX; i++)
        {
            int point = eventId * LISTENERS_MAX + i;
            if (goListeners[point] != null) eventListeners[point](new LTEvent(eventId, data));
        }
    }
}
