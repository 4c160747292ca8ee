// A small working replacement of the iTween tweening library, only the calls the game makes. Each
// tween is a component on its object: it advances once a frame and ends with its object.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutCubic }
    public enum LoopType { none, loop, pingPong }

    Hashtable args;
    string kind;
    float time;
    float elapsed;
    bool isLocal;
    bool forward = true;
    Vector3 from;
    Vector3 to;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "MoveTo", args);
    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, "MoveBy", args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "RotateTo", args);
    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "ValueTo", args);

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.components.OfType<iTween>().ToList()) Engine.DestroyComponent(tween);
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = Number("time", 1);
        tween.isLocal = kind == "MoveBy" || args["isLocal"] is true;
        Vector3 start = kind == "RotateTo" ? tween.transform.eulerAngles : tween.isLocal ? tween.transform.localPosition : tween.transform.position;
        Vector3 end;
        if (kind == "ValueTo")
        {
            start = new Vector3(Number("from", 0), 0);
            end = new Vector3(Number("to", 0), 0);
        }
        else if (kind == "MoveBy")
        {
            end = start + new Vector3(Number("x", 0), Number("y", 0), Number("z", 0));
        }
        else if (args["position"] is Vector3 position)
        {
            end = position;
        }
        else
        {
            end = new Vector3(Number("x", start.x), Number("y", start.y), Number("z", start.z));
        }
        tween.from = start;
        tween.to = end;

        float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    static float Ease(EaseType ease, float p) => ease == EaseType.easeInOutCubic
        ? (p < 0.5f ? 4 * p * p * p : 1 - (float)Math.Pow(-2 * p + 2, 3) / 2)
        : p;

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = time <= 0 ? 1 : Math.Min(elapsed / time, 1);
        // A missing easeType, or one given as a string, gives linear here; iTween itself defaults
        // to easeOutExpo and also accepts ease names as strings.
        float e = Ease(args["easeType"] is EaseType ease ? ease : EaseType.linear, p);
        Vector3 now = Vector3.Lerp(from, to, forward ? e : 1 - e);
        if (kind == "RotateTo") transform.eulerAngles = now;
        else if (kind != "ValueTo" && isLocal) transform.localPosition = now;
        else if (kind != "ValueTo") transform.position = now;
        Send("onUpdate", "onUpdateTarget", kind == "ValueTo" ? now.x : (object)null);
        if (p < 1 || destroyed) return;
        if (args["loopType"] is LoopType loop && loop != LoopType.none)
        {
            forward = loop == LoopType.loop || !forward;
            elapsed = 0;
        }
        else
        {
            Engine.DestroyComponent(this);
        }
        Send("onComplete", "onCompleteTarget", null);
    }

    void Send(string method, string target, object value)
    {
        if (!(args[method] is string name) || name == "") return;
        GameObject to = args[target] as GameObject ?? gameObject;
        if (to != null) to.SendMessage(name, value);
    }
}
