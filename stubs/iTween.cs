// Stand-in for the tween kit (iTween): MoveTo, MoveAdd, ScaleTo and ValueTo, driven each frame in
// scaled time by a component added to the target, with the easings and loop type the scripts use.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none, loop, pingPong }

    public enum EaseType { linear, easeInOutQuad, easeInOutCubic, easeInOutSine }

    enum Kind { Move, Scale, Value }

    Kind kind;
    Hashtable args;
    Vector3 from, to;
    float valueFrom, valueTo;
    bool intValues, relative;
    float time, delay, elapsed;
    bool running;
    int direction = 1;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves to the given x/y/z (the others stay).</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, false); }

    /// <summary>Moves by the given x/y/z.</summary>
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, true); }

    /// <summary>Scales to "scale".</summary>
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args, false); }

    /// <summary>Sends each value from "from" to "to" to the target's "onupdate" method; an int when both are ints.</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args, false); }

    static void Launch(GameObject target, Kind kind, Hashtable args, bool relative)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        tween.relative = relative;
        if (kind == Kind.Value)
        {
            tween.intValues = args["from"] is int && args["to"] is int;
            tween.valueFrom = Number(args, "from", 0f);
            tween.valueTo = Number(args, "to", 0f);
        }
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key], System.Globalization.CultureInfo.InvariantCulture) : fallback;
    }

    void Begin()
    {
        running = true;
        if (kind == Kind.Scale)
        {
            from = transform.localScale;
            to = (Vector3)args["scale"];
        }
        else if (kind == Kind.Move)
        {
            from = transform.position;
            Vector3 target = relative ? Vector3.zero : from;
            target.x = Number(args, "x", target.x);
            target.y = Number(args, "y", target.y);
            target.z = Number(args, "z", target.z);
            to = relative ? from + target : target;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (!running)
        {
            if (elapsed < delay)
                return;
            elapsed -= delay;
            Begin();
        }
        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        Apply(Ease(direction > 0 ? t : 1f - t));
        if (t < 1f)
            return;
        // Only pingPong repeats here: LoopType.loop ends after one pass like none, while iTween
        // restarts a looping tween, and finishing sends no "oncomplete" message, which iTween
        // would send.
        if (args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.pingPong)
        {
            direction = -direction;
            elapsed = 0f;
        }
        else
            Destroy(this);
    }

    float Ease(float t)
    {
        EaseType ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        switch (ease)
        {
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeInOutCubic:
                return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
            case EaseType.easeInOutSine:
                return 0.5f - 0.5f * (float)Math.Cos(t * Math.PI);
            default:
                return t;
        }
    }

    void Apply(float k)
    {
        // Moves always set the world position; an "islocal" argument, which makes iTween move the
        // local position, is ignored in this stub.
        if (kind == Kind.Move)
            transform.position = Vector3.Lerp(from, to, k);
        else if (kind == Kind.Scale)
            transform.localScale = Vector3.Lerp(from, to, k);
        else
        {
            float value = valueFrom + (valueTo - valueFrom) * k;
            if (intValues)
                gameObject.SendMessage((string)args["onupdate"], Mathf.RoundToInt(value));
            else
                gameObject.SendMessage((string)args["onupdate"], value);
        }
    }
}
