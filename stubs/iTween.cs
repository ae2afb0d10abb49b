// Replacement for iTween (outside code not on NuGet), written from its callers in src/: MoveTo and ScaleTo move a
// transform's position or scale over "time" seconds of frames along the "easetype" curve, then send "onComplete"
// to "onCompletetarget" (else to the target). Each running tween is a component on its target.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad }

    private bool scale;
    private Vector3 from, to;
    private float duration, elapsed;
    private EaseType ease;
    private Hashtable args;

    // Keys are case-insensitive: callers mix "onComplete" and "onCompletetarget".
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, (Vector3)args["position"], false);

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, (Vector3)args["scale"], true);

    // A new tween replaces one of the same kind still running on the target.
    private static void Launch(GameObject target, Hashtable args, Vector3 to, bool scale)
    {
        foreach (iTween running in target.components.OfType<iTween>().Where(t => t.scale == scale).ToList()) Destroy(running);
        iTween tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.from = scale ? target.transform.localScale : target.transform.position;
        tween.to = to;
        tween.duration = Convert.ToSingle(args["time"]);
        tween.ease = args["easetype"] is EaseType ease ? ease : EaseType.linear;
        tween.args = args;
    }

    private void Update()
    {
        elapsed += Engine.deltaTime;
        float t = duration > 0f ? Math.Min(1f, elapsed / duration) : 1f;
        float k = ease == EaseType.easeInQuad ? t * t : ease == EaseType.easeOutQuad ? t * (2f - t) : t;
        Vector3 value = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
        if (scale) transform.localScale = value;
        else transform.position = value;
        if (t < 1f) return;
        Destroy(this);
        if (args["onComplete"] is string method) ((args["onCompletetarget"] as GameObject) ?? gameObject).SendMessage(method);
    }
}
