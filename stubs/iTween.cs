// Stand-in for the iTween tweening plug-in: MoveBy and PunchPosition, driven by a component that
// it adds to the target and that moves the target's position each frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 start, amount;
    float duration, delay, elapsed;
    bool punch, pingPong, expo;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves the target by x, y, z over time after delay, once or, with loopType pingPong, there and back for ever.</summary>
    public static void MoveBy(GameObject target, Hashtable args) => Add(target, args, false);

    /// <summary>Shakes the target's position by x, y, z, fading out over time, and leaves it where it was.</summary>
    public static void PunchPosition(GameObject target, Hashtable args) => Add(target, args, true);

    static void Add(GameObject target, Hashtable args, bool punch)
    {
        float Get(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
        var tween = target.AddComponent<iTween>();
        tween.start = target.transform.position;
        tween.amount = new Vector3(Get("x", 0), Get("y", 0), Get("z", 0));
        tween.duration = Get("time", 1);
        tween.delay = Get("delay", 0);
        tween.punch = punch;
        tween.pingPong = (args["loopType"] as string) == "pingPong";
        tween.expo = (args["easeType"] as string) == "easeInOutExpo";
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = Math.Max(0, elapsed - delay) / duration;
        if (punch)
        {
            transform.position = p >= 1 ? start : start + amount * (float)(Math.Sin(p * 6 * Math.PI) * (1 - p));
        }
        else
        {
            if (pingPong) p = p % 2 > 1 ? 2 - p % 2 : p % 2;
            p = Math.Min(p, 1);
            transform.position = start + amount * Ease(p);
        }
        if (p >= 1 && !pingPong) Destroy(this);
    }

    float Ease(float p)
    {
        if (!expo || p <= 0 || p >= 1) return p;
        return p < 0.5f ? 0.5f * Mathf.Pow(2, 20 * p - 10) : 1 - 0.5f * Mathf.Pow(2, 10 - 20 * p);
    }
}
