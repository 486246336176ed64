// Stand-in for the iTween tweening library (outside code that no registry serves): a small working replacement of the
// calls the game makes. Each tween runs on its object per frame in scaled time, after its delay, linearly over its time,
// and when it ends sends oncomplete to oncompletetarget (or the tweened object). Keys are matched without regard to case.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        linear
    }

    internal static List<iTween> tweens = new List<iTween>();
    private GameObject target;
    private Hashtable args;
    private char kind;
    private float elapsed, progress, startAlpha = -1f;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves by x, y, z along the object's own axes.</summary>
    public static void MoveBy(GameObject target, Hashtable args) => tweens.Add(new iTween { target = target, args = args, kind = 'm' });

    /// <summary>Turns by x, y, z in whole turns.</summary>
    public static void RotateBy(GameObject target, Hashtable args) => tweens.Add(new iTween { target = target, args = args, kind = 'r' });

    /// <summary>Takes the alpha of the colours on the object and its children to alpha.</summary>
    public static void FadeTo(GameObject target, Hashtable args) => tweens.Add(new iTween { target = target, args = args, kind = 'f' });

    public static void Stop(GameObject target) => tweens.RemoveAll(t => t.target == target);

    internal static void Step(float dt)
    {
        foreach (iTween tween in tweens.ToList())
            if (tweens.Contains(tween))
                tween.Advance(dt);
    }

    private float Get(string key, float otherwise = 0f) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    private static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g);

    private void Advance(float dt)
    {
        if (target == null)
        {
            tweens.Remove(this);
            return;
        }
        if (!target.activeInHierarchy || (elapsed += dt) < Get("delay"))
            return;
        float time = Get("time", 1f), before = progress;
        progress = time <= 0f ? 1f : Math.Min(1f, (elapsed - Get("delay")) / time);
        Vector3 amount = new Vector3(Get("x"), Get("y"), Get("z")) * (progress - before);
        if (kind == 'm')
            target.transform.position += target.transform.rotation * amount;
        else if (kind == 'r')
            target.transform.Rotate(amount * 360f);
        else
        {
            var tinted = Tree(target).SelectMany(g => g.components.Select(c => c is Renderer r ? (object)r.material : c)).OfType<ITinted>().ToList();
            if (startAlpha < 0f)
                startAlpha = tinted.Count > 0 ? tinted[0].color.a : 1f;
            foreach (ITinted t in tinted)
                t.color = new Color(t.color.r, t.color.g, t.color.b, startAlpha + (Get("alpha") - startAlpha) * progress);
        }
        if (progress < 1f)
            return;
        tweens.Remove(this);
        if (args["oncomplete"] is string message)
            ((args["oncompletetarget"] as GameObject) ?? target).SendMessage(message);
    }
}
