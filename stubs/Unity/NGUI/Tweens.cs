// Stand-in for NGUI's tweens: each moves its value from `from` to `to` over `duration` seconds in
// the frame loop, forward or in reverse, and stops at the end.
using UnityEngine;

/// <summary>
/// Each tween steps its factor by deltaTime / duration per frame, passes it to OnUpdate and
/// disables itself at the end; NGUI's tweens also offer loop styles, delays and finish callbacks,
/// which are absent here.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    [SerializeField] float mFactor;
    int mDirection = 1;

    public void PlayForward() { mDirection = 1; enabled = true; }
    public void PlayReverse() { mDirection = -1; enabled = true; }

    void Update()
    {
        mFactor = duration <= 0f ? (mDirection > 0 ? 1f : 0f) : Mathf.Clamp(mFactor + mDirection * Time.deltaTime / duration, 0f, 1f);
        OnUpdate(mFactor);
        if ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f)) enabled = false;
    }

    protected abstract void OnUpdate(float factor);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T t = go.GetComponent<T>() ?? go.AddComponent<T>();
        t.duration = duration;
        t.mFactor = 0f;
        t.mDirection = 1;
        t.enabled = true;
        if (duration <= 0f) t.Update();
        return t;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition t = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        t.from = go.transform.localPosition;
        t.to = pos;
        return Begin<TweenPosition>(go, duration);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        t.from = go.transform.localScale;
        t.to = scale;
        return Begin<TweenScale>(go, duration);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    /// <summary>
    /// Euler angles are lerped one by one here, while NGUI's TweenRotation slerps between
    /// rotations.
    /// </summary>
    protected override void OnUpdate(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

/// <summary>Fades the alpha of the widget on its object, if any; `value` holds the current alpha.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f, value = 1f;
    protected override void OnUpdate(float f)
    {
        value = from + (to - from) * f;
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = value;
    }
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha t = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        UIWidget w = go.GetComponent<UIWidget>();
        t.from = w != null ? w.alpha : t.value;
        t.to = alpha;
        return Begin<TweenAlpha>(go, duration);
    }
}
