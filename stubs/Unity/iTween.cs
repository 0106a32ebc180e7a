// Stand-in for iTween: MoveTo moves an object along a path of Transforms or to a position over its
// time, then sends `oncomplete` to it by SendMessage and removes itself.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Hashtable args;
    List<Vector3> points;
    bool local;
    float time = 1f, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.args = args;
        t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (args.ContainsKey("time")) t.time = System.Convert.ToSingle(args["time"]);
        t.points = new List<Vector3> { t.Current };
        if (args["path"] is Transform[])
            foreach (Transform p in (Transform[])args["path"]) t.points.Add(t.local ? p.localPosition : p.position);
        else if (args.ContainsKey("position"))
            t.points.Add((Vector3)args["position"]);
    }

    Vector3 Current
    {
        get { return local ? transform.localPosition : transform.position; }
        set { if (local) transform.localPosition = value; else transform.position = value; }
    }

    void Update()
    {
        if (points == null) return;
        elapsed += Time.deltaTime;
        float f = time <= 0f ? 1f : Mathf.Clamp(elapsed / time, 0f, 1f);
        Current = PointAt(f);
        if (f < 1f) return;
        points = null;
        Destroy(this);
        if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
    }

    /// <summary>The point a share f of the way along the path, by length (linear ease).</summary>
    Vector3 PointAt(float f)
    {
        float total = 0f;
        for (int i = 1; i < points.Count; i++) total += Vector3.Distance(points[i - 1], points[i]);
        float want = f * total;
        for (int i = 1; i < points.Count; i++)
        {
            float len = Vector3.Distance(points[i - 1], points[i]);
            if (want <= len && len > 0f) return Vector3.Lerp(points[i - 1], points[i], want / len);
            want -= len;
        }
        return points[points.Count - 1];
    }
}
