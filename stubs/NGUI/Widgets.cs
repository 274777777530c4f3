// Stand-in for NGUI's widgets: UIWidget (a rectangle with colour, depth and size, centred on its
// transform) and the label, sprite and texture widgets holding what the code sets and reads;
// UIFont for labels; UIPanel (depth and clipping of the widgets below it, keeping content inside
// the clipped area) and UIDrawCall (the panels' batched geometry).
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    private Color mColor = Color.white;
    private int mWidth = 100;
    private int mHeight = 100;
    private int mDepth;
    private bool mChanged = true;

    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }

    public Color color { get { return mColor; } set { if (mColor != value) { mColor = value; mChanged = true; } } }
    public float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; color = c; } }
    public int depth { get { return mDepth; } set { if (mDepth != value) { mDepth = value; mChanged = true; } } }
    public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, minWidth); mChanged = true; } }
    public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, minHeight); mChanged = true; } }
    public virtual int minWidth { get { return 2; } }
    public virtual int minHeight { get { return 2; } }
    public bool hasChanged { get { return mChanged; } }

    /// <summary>The four corners (bottom-left, top-left, top-right, bottom-right) in world space.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            float x = mWidth * 0.5f, y = mHeight * 0.5f;
            Transform t = transform;
            return new[]
            {
                t.TransformPoint(-x, -y, 0f), t.TransformPoint(-x, y, 0f),
                t.TransformPoint(x, y, 0f), t.TransformPoint(x, -y, 0f),
            };
        }
    }

    public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }

    public void MarkAsChanged() { mChanged = true; }

    /// <summary>Sizes the widget to its content's natural size and snaps it to whole pixels.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(s.x), Mathf.Sign(s.y), 1f);
    }
}

public class UIFont : MonoBehaviour
{
    public int defaultSize = 16;
    public int size { get { return defaultSize; } set { defaultSize = value; } }

    /// <summary>The printed size of a text in this font (a fixed advance per character).</summary>
    public Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        string[] lines = text.Split('\n');
        int longest = 0;
        foreach (string l in lines) longest = Mathf.Max(longest, l.Length);
        return new Vector2(longest * defaultSize * 0.5f, lines.Length * defaultSize);
    }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    private string mText = "";

    public UIFont font;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;

    public string text
    {
        get { return mText; }
        set { string v = value ?? ""; if (mText != v) { mText = v; MarkAsChanged(); } }
    }

    public override void MakePixelPerfect()
    {
        if (font != null)
        {
            Vector2 size = font.CalculatePrintedSize(mText);
            width = Mathf.RoundToInt(size.x);
            height = Mathf.RoundToInt(size.y);
        }
        base.MakePixelPerfect();
    }
}

public class UISprite : UIWidget
{
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

    private string mSpriteName;
    private float mFillAmount = 1f;

    public string spriteName { get { return mSpriteName; } set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } } }
    public FillDirection fillDirection = FillDirection.Radial360;
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); MarkAsChanged(); } }
    public bool invert;
    public bool fillCenter = true;
}

public class UITexture : UIWidget
{
    private Texture mTexture;

    public Material material;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

    public Texture mainTexture
    {
        get { return mTexture != null ? mTexture : material != null ? material.mainTexture : null; }
        set { mTexture = value; MarkAsChanged(); }
    }

    public override void MakePixelPerfect()
    {
        Texture tex = mainTexture;
        if (tex != null)
        {
            width = Mathf.RoundToInt(tex.width * uvRect.width);
            height = Mathf.RoundToInt(tex.height * uvRect.height);
        }
        base.MakePixelPerfect();
    }
}

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, HardClip, AlphaClip, SoftClip }

    private static readonly BetterList<UIDrawCall> sActive = new BetterList<UIDrawCall>();
    private static readonly BetterList<UIDrawCall> sInactive = new BetterList<UIDrawCall>();

    public static BetterList<UIDrawCall> activeList { get { return sActive; } }
    public static BetterList<UIDrawCall> inactiveList { get { return sInactive; } }

    public UIPanel panel;
    public Clipping clipping;

    private Mesh mMesh;

    /// <summary>The geometry the draw call batches; nothing renders in the stand-in, so it stays empty.</summary>
    public Mesh Mesh
    {
        get
        {
            if (mMesh == null) mMesh = new Mesh { name = "[NGUI] " + name };
            return mMesh;
        }
    }

    protected virtual void OnEnable()
    {
        sInactive.Remove(this);
        if (!sActive.Contains(this)) sActive.Add(this);
    }

    protected virtual void OnDisable()
    {
        sActive.Remove(this);
        if (!sInactive.Contains(this)) sInactive.Add(this);
    }

    protected virtual void OnDestroy()
    {
        sActive.Remove(this);
        sInactive.Remove(this);
    }

    /// <summary>Destroys the draw calls that are not in use.</summary>
    public static void ReleaseInactive()
    {
        foreach (UIDrawCall dc in sInactive.ToArray())
            if (dc != null) Destroy(dc.gameObject);
        sInactive.Clear();
    }
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    /// <summary>The clipped area: centre (x, y) and size (z, w) in the panel's space.</summary>
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
    public Vector2 clipOffset;
    /// <summary>Width of the faded border at the clipped area's edges (soft clipping).</summary>
    public Vector2 clipSoftness = new Vector2(4f, 4f);
    /// <summary>Marks the widgets below as not moving, so their geometry need not be rebuilt.</summary>
    public bool widgetsAreStatic;

    /// <summary>The widgets below the panel, inactive ones included.</summary>
    public BetterList<UIWidget> widgets
    {
        get
        {
            var list = new BetterList<UIWidget>();
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true)) list.Add(w);
            return list;
        }
    }

    /// <summary>The active draw calls that belong to this panel.</summary>
    public BetterList<UIDrawCall> drawCalls
    {
        get
        {
            var list = new BetterList<UIDrawCall>();
            foreach (UIDrawCall dc in UIDrawCall.activeList)
                if (dc != null && dc.panel == this) list.Add(dc);
            return list;
        }
    }

    /// <summary>Whether a world point falls inside the clipped area (always, without clipping).</summary>
    public bool IsVisible(Vector3 worldPos)
    {
        if (clipping == UIDrawCall.Clipping.None) return true;
        Vector3 p = transform.InverseTransformPoint(worldPos);
        float cx = baseClipRegion.x + clipOffset.x, cy = baseClipRegion.y + clipOffset.y;
        return Mathf.Abs(p.x - cx) <= baseClipRegion.z * 0.5f && Mathf.Abs(p.y - cy) <= baseClipRegion.w * 0.5f;
    }

    /// <summary>
    /// Moves target so that its widgets lie inside the clipped area; content larger than the area
    /// is moved so that it leaves no gap at the area's edges. Without clipping nothing moves.
    /// Tells whether target had to move. The stand-in has no spring animation, so target moves at
    /// once whether immediate is set or not.
    /// </summary>
    public bool ConstrainTargetToBounds(Transform target, bool immediate)
    {
        if (target == null || clipping == UIDrawCall.Clipping.None) return false;
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, target, false);
        float cx = baseClipRegion.x + clipOffset.x, cy = baseClipRegion.y + clipOffset.y;
        Vector2 areaMin = new Vector2(cx - baseClipRegion.z * 0.5f, cy - baseClipRegion.w * 0.5f);
        Vector2 areaMax = new Vector2(cx + baseClipRegion.z * 0.5f, cy + baseClipRegion.w * 0.5f);
        Vector3 offset = new Vector3(
            ConstrainOffset(b.min.x, b.max.x, areaMin.x, areaMax.x),
            ConstrainOffset(b.min.y, b.max.y, areaMin.y, areaMax.y), 0f);
        if (offset.sqrMagnitude < 0.000001f) return false;
        target.position += transform.TransformPoint(offset) - transform.TransformPoint(Vector3.zero);
        return true;
    }

    // Shift along one axis that brings [min, max] inside [areaMin, areaMax], or, when the content
    // is the larger one, makes it cover the area.
    private static float ConstrainOffset(float min, float max, float areaMin, float areaMax)
    {
        if (max - min > areaMax - areaMin)
        {
            if (min > areaMin) return areaMin - min;
            if (max < areaMax) return areaMax - max;
            return 0f;
        }
        if (min < areaMin) return areaMin - min;
        if (max > areaMax) return areaMax - max;
        return 0f;
    }
}
