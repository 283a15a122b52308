// Stand-in for the LeanTween tweening plug-in: position, rotation and scale tweens advanced each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeOutBack
}

public class LTDescr
{
    internal enum Kind
    {
        Move, MoveX, MoveY, MoveLocalX, MoveLocalY, MoveLocalZ, RotateLocal, RotateY, Scale
    }

    internal enum Loop
    {
        Once, Clamp, PingPong
    }

    internal GameObject target;
    internal Kind kind;
    internal Vector3 from;
    internal Vector3 to;
    internal float duration;
    internal float passed;
    internal bool started;
    internal bool useEstimatedTime;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Loop loop = Loop.Once;
    internal int repeat;      // 0 not set, -1 forever, else runs (legs when ping-ponging)
    internal int runsDone;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        this.useEstimatedTime = useEstimatedTime;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        loop = Loop.PingPong;
        return this;
    }

    public LTDescr setRepeat(int repeat)
    {
        this.repeat = repeat;
        if (loop == Loop.Once)
        {
            loop = Loop.Clamp;
        }
        return this;
    }

    public LTDescr setLoopClamp()
    {
        loop = Loop.Clamp;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    // Advances by one frame; true when the tween has ended.
    internal bool Advance()
    {
        if (!started)
        {
            from = Read();
            started = true;
        }
        passed += useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
        bool runEnded = passed >= duration;
        float t = runEnded ? 1f : passed / duration;
        Write(from + (to - from) * Ease(t));
        if (!runEnded)
        {
            return false;
        }
        runsDone++;
        if (loop == Loop.Once || (repeat > 0 && runsDone >= repeat))
        {
            return true;
        }
        passed = 0f;
        if (loop == Loop.PingPong)
        {
            Vector3 swap = from;
            from = to;
            to = swap;
        }
        return false;
    }

    float Ease(float t)
    {
        if (ease == LeanTweenType.easeOutBack)
        {
            const float s = 1.70158f;
            t -= 1f;
            return t * t * ((s + 1f) * t + s) + 1f;
        }
        return t;
    }

    Vector3 Read()
    {
        Transform tr = target.transform;
        switch (kind)
        {
            case Kind.Move:
                return tr.position;
            case Kind.MoveX:
                return new Vector3(tr.position.x, 0f, 0f);
            case Kind.MoveY:
                return new Vector3(tr.position.y, 0f, 0f);
            case Kind.MoveLocalX:
                return new Vector3(tr.localPosition.x, 0f, 0f);
            case Kind.MoveLocalY:
                return new Vector3(tr.localPosition.y, 0f, 0f);
            case Kind.MoveLocalZ:
                return new Vector3(tr.localPosition.z, 0f, 0f);
            case Kind.RotateLocal:
                return tr.localEulerAngles;
            case Kind.RotateY:
                return new Vector3(tr.eulerAngles.y, 0f, 0f);
            default:
                return tr.localScale;
        }
    }

    // Single-axis kinds keep their value in x and touch only their own axis.
    void Write(Vector3 value)
    {
        Transform tr = target.transform;
        Vector3 v;
        switch (kind)
        {
            case Kind.Move:
                tr.position = value;
                break;
            case Kind.MoveX:
                v = tr.position;
                tr.position = new Vector3(value.x, v.y, v.z);
                break;
            case Kind.MoveY:
                v = tr.position;
                tr.position = new Vector3(v.x, value.x, v.z);
                break;
            case Kind.MoveLocalX:
                v = tr.localPosition;
                tr.localPosition = new Vector3(value.x, v.y, v.z);
                break;
            case Kind.MoveLocalY:
                v = tr.localPosition;
                tr.localPosition = new Vector3(v.x, value.x, v.z);
                break;
            case Kind.MoveLocalZ:
                v = tr.localPosition;
                tr.localPosition = new Vector3(v.x, v.y, value.x);
                break;
            case Kind.RotateLocal:
                tr.localEulerAngles = value;
                break;
            case Kind.RotateY:
                v = tr.eulerAngles;
                tr.eulerAngles = new Vector3(v.x, value.x, v.z);
                break;
            default:
                tr.localScale = value;
                break;
        }
    }
}

public static class LeanTween
{
    /// <summary>
    /// This list has no size limit in the stub; LeanTween itself keeps a fixed number of tween
    /// slots, 400 unless init sets another, and logs an error beyond that.
    /// </summary>
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, LTDescr.Kind.Move, to, time);
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, LTDescr.Kind.MoveX, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, LTDescr.Kind.MoveY, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, LTDescr.Kind.MoveLocalX, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, LTDescr.Kind.MoveLocalY, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, LTDescr.Kind.MoveLocalZ, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, LTDescr.Kind.RotateLocal, to, time);
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time)
    {
        return Add(gameObject, LTDescr.Kind.RotateY, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, LTDescr.Kind.Scale, to, time);
    }

    static LTDescr Add(GameObject gameObject, LTDescr.Kind kind, Vector3 to, float time)
    {
        LTDescr tween = new LTDescr();
        tween.target = gameObject;
        tween.kind = kind;
        tween.to = to;
        tween.duration = time;
        tweens.Add(tween);
        // Exactly one subscription, even after the host cleared the event.
        Engine.Frame -= Update;
        Engine.Frame += Update;
        return tween;
    }

    static void Update()
    {
        // Tweens added by an onComplete start on the next frame.
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            if (!tween.Advance())
            {
                continue;
            }
            tweens.Remove(tween);
            if (tween.onComplete != null)
            {
                Engine.Guard(tween.onComplete);
            }
        }
    }
}
