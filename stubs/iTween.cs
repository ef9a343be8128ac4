// Replacement of the iTween tweening asset: small working code written from the game's calls (MoveTo,
// ScaleTo, RotateTo, Stop, Count, Hash), not taken from the asset. Every ease is linear here.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none, pingPong }

    char kind;
    Hashtable args;
    float time = 1, delay, elapsed;
    bool local, pingPong, begun;
    Vector3 from, to;
    readonly bool[] axes = new bool[3];

    public static Hashtable Hash(params object[] pairs)
    {
        var table = new Hashtable();
        // An odd last item is dropped here, while iTween itself logs an error and returns null for
        // an odd count.
        for (int i = 0; i + 1 < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Add(target, args, 'm');
    public static void ScaleTo(GameObject target, Hashtable args) => Add(target, args, 's');
    public static void RotateTo(GameObject target, Hashtable args) => Add(target, args, 'r');

    /// <summary>Ends every tween on the object where it stands.</summary>
    public static void Stop(GameObject target)
    {
        foreach (var t in target.components.OfType<iTween>().ToList()) Destroy(t);
    }

    /// <summary>The number of tweens on the object, waiting ones too.</summary>
    public static int Count(GameObject target) => target.components.OfType<iTween>().Count();

    static void Add(GameObject target, Hashtable args, char kind)
    {
        var t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        if (args.ContainsKey("time")) t.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) t.delay = Convert.ToSingle(args["delay"]);
        t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        // Here looptype must be a LoopType value, while iTween also takes the loop type's name as
        // a string.
        t.pingPong = args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.pingPong;
    }

    Vector3 Value
    {
        // Rotation reads and writes only the z angle, while iTween turns all three Euler axes.
        get => kind == 's' ? transform.localScale : kind == 'r' ? new Vector3(0, 0, transform.angle)
            : local ? transform.localPosition : transform.position;
        set
        {
            if (kind == 's') transform.localScale = value;
            else if (kind == 'r') transform.angle = value.z;
            else if (local) transform.localPosition = value;
            else transform.position = value;
        }
    }

    /// <summary>Takes the start value when the delay ends, and the target from the arguments.</summary>
    void Begin()
    {
        begun = true;
        from = to = Value;
        string key = kind == 's' ? "scale" : kind == 'r' ? "rotation" : "position";
        for (int i = 0; i < 3; i++)
        {
            string axis = "xyz".Substring(i, 1);
            if (args.ContainsKey(key)) { to[i] = ((Vector3)args[key])[i]; axes[i] = true; }
            if (kind == 'm' && args.ContainsKey(axis)) { to[i] = Convert.ToSingle(args[axis]); axes[i] = true; }
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay - 1e-4f) return;
        if (!begun) Begin();
        float p = time <= 0 ? 1 : (elapsed - delay) / time;
        bool done = !pingPong && p >= 1 - 1e-4f;
        if (pingPong)
        {
            int leg = (int)p;
            p -= leg;
            if (leg % 2 == 1) p = 1 - p;
        }
        else if (done) p = 1;
        var v = Value;
        for (int i = 0; i < 3; i++)
            if (axes[i]) v[i] = from[i] + (to[i] - from[i]) * p;
        Value = v;
        if (done) Destroy(this);
    }
}
