// Stand-in for the LeanTween tweening library: tweens run on the engine's frame loop (Engine.FrameTick)
// over their duration, interpolating linearly whatever ease is set; setOnUpdate is called each frame,
// setOnComplete at the end. A tween whose GameObject is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeOutBounce }

public class LTDescr
{
    public int id { get; internal set; }
    internal GameObject go;
    internal float time, passed;
    internal Action<float> step; // applies the tween at fraction t of its time
    internal Action<float> onUpdate;
    internal Action<Color> onUpdateColor;
    internal Action onComplete;
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setEase(LeanTweenType easeType) => this;
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int lastId;

    static LTDescr Add(GameObject go, float time, Action<LTDescr, float> step)
    {
        LTDescr d = new LTDescr { id = ++lastId, go = go, time = time };
        d.step = t => step(d, t);
        tweens.Add(d);
        Engine.FrameTick -= Tick; // hooked once, and again if the engine was reset
        Engine.FrameTick += Tick;
        return d;
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time) =>
        Add(gameObject, time, (d, t) => d.onUpdate?.Invoke(from + (to - from) * t));

    public static LTDescr value(GameObject gameObject, Color from, Color to, float time) =>
        Add(gameObject, time, (d, t) => d.onUpdateColor?.Invoke(Color.Lerp(from, to, t)));

    // Moves and scales start from where the object is on the tween's first frame.
    public static LTDescr moveX(GameObject gameObject, float to, float time) => Move(gameObject, to, time, 0);
    public static LTDescr moveY(GameObject gameObject, float to, float time) => Move(gameObject, to, time, 1);

    static LTDescr Move(GameObject go, float to, float time, int axis)
    {
        float? from = null;
        return Add(go, time, (d, t) =>
        {
            Vector3 p = go.transform.position;
            from ??= axis == 0 ? p.x : p.y;
            float v = from.Value + (to - from.Value) * t;
            if (axis == 0) p.x = v; else p.y = v;
            go.transform.position = p;
        });
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        float? from = null;
        return Add(gameObject, time, (d, t) =>
        {
            Vector3 s = gameObject.transform.localScale;
            from ??= s.x;
            s.x = from.Value + (to - from.Value) * t;
            gameObject.transform.localScale = s;
        });
    }

    public static bool isTweening(int uniqueId) => tweens.Exists(d => d.id == uniqueId);
    public static bool isTweening(GameObject gameObject) => tweens.Exists(d => d.go == gameObject);
    public static void cancel(int uniqueId) => tweens.RemoveAll(d => d.id == uniqueId);

    static void Tick()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!tweens.Contains(d)) continue; // cancelled by an earlier tween's callback this frame
            if (d.go == null) { tweens.Remove(d); continue; }
            d.passed += Time.deltaTime;
            float t = d.time > 0 ? Mathf.Clamp01(d.passed / d.time) : 1;
            d.step(t);
            if (t >= 1)
            {
                tweens.Remove(d);
                d.onComplete?.Invoke();
            }
        }
    }
}
