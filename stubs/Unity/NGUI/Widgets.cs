// Stand-in for NGUI 3.x widgets: they keep the state the game sets on them (text, sprite name, fill,
// texture, colour, depth, values); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour { }

public class UIWidget : UIRect
{
    [SerializeField] Color mColor = Color.white;
    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    [SerializeField] float mFillAmount = 1f;
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp(value, 0f, 1f); } }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;
    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIPanel : UIRect
{
    [SerializeField] int mDepth;
    public int depth { get { return mDepth; } set { mDepth = value; } }
}

public class UISlider : UIWidget
{
    [SerializeField] float mValue = 1f;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp(value, 0f, 1f); } }
}

public class UIToggle : UIWidget
{
    [SerializeField] bool mValue;
    public bool value { get { return mValue; } set { mValue = value; } }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";
    public string value { get { return mValue; } set { mValue = value ?? ""; } }
}

public class UIButton : MonoBehaviour
{
    public GameObject tweenTarget;
}

/// <summary>Lays its children out in cells, in child order, when Reposition is called.</summary>
public class UIGrid : UIWidget
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(i * cellWidth, 0, t.localPosition.z)
                : new Vector3(0, -i * cellHeight, t.localPosition.z);
            i++;
        }
    }

    public Transform GetChild(int index) { return transform.GetChild(index); }
}

/// <summary>A scrolling list; nothing scrolls here, so ResetPosition has nothing to reset.</summary>
public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

/// <summary>The NGUI event camera; mainCamera is the Camera on the first active UICamera's object.</summary>
public class UICamera : MonoBehaviour
{
    public static Camera mainCamera
    {
        get
        {
            foreach (GameObject g in Host.ActiveObjects())
                if (g.GetComponent<UICamera>() != null) return g.GetComponent<Camera>();
            return null;
        }
    }

    /// <summary>A tap as NGUI delivers it: OnPress(true), OnPress(false), then OnClick to every
    /// component of an active object with an enabled collider. Returns false where nothing is tappable.</summary>
    public static bool Tap(GameObject go)
    {
        Collider c = go ? go.GetComponent<Collider>() : null;
        if (c == null || !c.enabled || !go.activeInHierarchy) return false;
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
        return true;
    }
}
