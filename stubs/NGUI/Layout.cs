// Stand-in for NGUI's layout components: UIRoot (scales the UI to the screen height), UIAnchor
// (keeps an object at a side of the screen or of a widget), UIGrid and UITable (lay their children
// out in cells or rows), UIViewport, and UIScrollView (moves its content inside the panel's
// clipped area and drives its scroll bars).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles, FlexibleHeight }

    public Scaling scalingStyle = Scaling.PixelPerfect;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    /// <summary>The virtual screen height the UI is laid out for.</summary>
    public int activeHeight
    {
        get
        {
            int screen = Mathf.Max(2, Screen.height);
            switch (scalingStyle)
            {
                case Scaling.FixedSize: return manualHeight;
                case Scaling.FixedSizeOnMobiles: return Application.isMobilePlatform ? manualHeight : screen;
                case Scaling.FlexibleHeight:
                case Scaling.PixelPerfect:
                default: return Mathf.Clamp(screen, minimumHeight, maximumHeight);
            }
        }
    }

    protected virtual void Update()
    {
        float s = 2f / activeHeight;
        transform.localScale = new Vector3(s, s, s);
    }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Camera uiCamera;
    public UIWidget container;
    public Side side = Side.Center;
    public Vector2 relativeOffset = Vector2.zero;
    public Vector2 pixelOffset = Vector2.zero;

    /// <summary>Where the side lies in the rectangle (0..1 each way).</summary>
    public static Vector2 SidePoint(Side side)
    {
        float x = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? 0f
            : side == Side.BottomRight || side == Side.Right || side == Side.TopRight ? 1f : 0.5f;
        float y = side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? 0f
            : side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? 1f : 0.5f;
        return new Vector2(x, y);
    }

    protected virtual void Update()
    {
        Vector2 p = SidePoint(side) + relativeOffset;
        if (container != null)
        {
            Vector3[] c = container.worldCorners;
            Vector3 pos = Vector3.Lerp(Vector3.Lerp(c[0], c[3], p.x), Vector3.Lerp(c[1], c[2], p.x), p.y);
            transform.position = pos + (Vector3)pixelOffset;
            return;
        }
        var screen = new Vector3(Screen.width * p.x + pixelOffset.x, Screen.height * p.y + pixelOffset.y, 0f);
        Camera cam = uiCamera != null ? uiCamera : NGUITools.FindCameraForLayer(gameObject.layer);
        if (cam != null)
        {
            Vector3 world = cam.ScreenToWorldPoint(screen);
            world.z = transform.position.z;
            transform.position = world;
        }
        else
        {
            transform.localPosition = new Vector3(screen.x - Screen.width * 0.5f, screen.y - Screen.height * 0.5f, transform.localPosition.z);
        }
    }
}

/// <summary>
/// This stub only reports the rectangle, whereas NGUI's UIViewport also applies it each frame to
/// the rect of the camera on its own object.
/// </summary>
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;

    /// <summary>The screen rectangle between the two corners.</summary>
    public Rect screenRect
    {
        get
        {
            Camera cam = sourceCamera != null ? sourceCamera : Camera.main;
            if (cam == null || topLeft == null || bottomRight == null) return new Rect(0f, 0f, 0f, 0f);
            Vector3 tl = cam.WorldToScreenPoint(topLeft.position);
            Vector3 br = cam.WorldToScreenPoint(bottomRight.position);
            return new Rect(tl.x, br.y, br.x - tl.x, tl.y - br.y);
        }
    }
}

/// <summary>The children that a grid or table lays out: the active ones (or all), by name when sorted.</summary>
internal static class LayoutChildren
{
    public static List<Transform> Of(Transform parent, bool hideInactive, bool sorted)
    {
        var children = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform t = parent.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) children.Add(t);
        }
        if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return children;
    }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    /// <summary>
    /// Layout happens here only when repositionNow is set, whereas NGUI's UIGrid also lays its
    /// children out once on its own when it starts.
    /// </summary>
    protected virtual void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Places the children in cells, row by row (or column by column), by name when sorted.</summary>
    public void Reposition()
    {
        List<Transform> children = LayoutChildren.Of(transform, hideInactive, sorted);
        int x = 0, y = 0;
        foreach (Transform t in children)
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool sorted = true;
    public bool hideInactive = true;
    public bool repositionNow;

    protected virtual void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Stacks the children (sorted by name) in rows, each as tall as its widgets.</summary>
    public void Reposition()
    {
        List<Transform> children = LayoutChildren.Of(transform, hideInactive, sorted);
        float x = 0f, y = 0f, rowHeight = 0f;
        int column = 0;
        foreach (Transform t in children)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, false);
            Vector3 scale = t.localScale;
            Vector3 size = new Vector3(b.size.x * scale.x, b.size.y * scale.y, 0f);
            Vector3 min = new Vector3(b.min.x * scale.x, b.max.y * scale.y, 0f);
            t.localPosition = new Vector3(x - min.x + padding.x, y - min.y - padding.y, t.localPosition.z);
            rowHeight = Mathf.Max(rowHeight, size.y + padding.y * 2f);
            x += size.x + padding.x * 2f;
            if (columns > 0 && ++column >= columns)
            {
                column = 0;
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
            else if (columns <= 0)
            {
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;

    private UIPanel Panel { get { return GetComponent<UIPanel>() ?? NGUITools.FindInParents<UIPanel>(gameObject); } }

    private Bounds ContentBounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, false); } }

    // The visible area, in this object's space.
    private Rect View
    {
        get
        {
            UIPanel p = Panel;
            Vector4 r = p != null ? p.baseClipRegion : Vector4.zero;
            Vector2 o = p != null ? p.clipOffset : Vector2.zero;
            return new Rect(r.x + o.x - r.z * 0.5f, r.y + o.y - r.w * 0.5f, r.z, r.w);
        }
    }

    public bool shouldMoveHorizontally { get { return ContentBounds.size.x > View.width + 0.001f; } }
    public bool shouldMoveVertically { get { return ContentBounds.size.y > View.height + 0.001f; } }

    /// <summary>Scrolls so that 0 shows the top-left end of the content and 1 the bottom-right end.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = Panel;
        if (p == null) return;
        Bounds b = ContentBounds;
        Rect v = View;
        Vector2 offset = p.clipOffset;
        if (b.size.x > v.width)
            offset.x = Mathf.Lerp(b.min.x + v.width * 0.5f, b.max.x - v.width * 0.5f, Mathf.Clamp01(x)) - p.baseClipRegion.x;
        if (b.size.y > v.height)
            offset.y = Mathf.Lerp(b.max.y - v.height * 0.5f, b.min.y + v.height * 0.5f, Mathf.Clamp01(y)) - p.baseClipRegion.y;
        p.clipOffset = offset;
        if (updateScrollbars) UpdateScrollbars(false);
    }

    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, true);
    }

    /// <summary>Sets the bars' size (visible part) and value (scroll position) from the content.</summary>
    public void UpdateScrollbars(bool recalculateBounds)
    {
        // recalculateBounds is ignored and the bounds are computed afresh on every call, whereas
        // NGUI's UIScrollView reuses its cached bounds unless asked to recalculate.
        Bounds b = ContentBounds;
        Rect v = View;
        if (horizontalScrollBar != null)
            Fill(horizontalScrollBar, b.size.x, v.width, v.center.x - v.width * 0.5f - b.min.x);
        if (verticalScrollBar != null)
            Fill(verticalScrollBar, b.size.y, v.height, b.max.y - (v.center.y + v.height * 0.5f));
    }

    private static void Fill(UIProgressBar bar, float content, float view, float scrolled)
    {
        float hidden = content - view;
        var scroll = bar as UIScrollBar;
        if (scroll != null) scroll.barSize = content > 0f ? Mathf.Clamp01(view / content) : 1f;
        bar.value = hidden > 0f ? Mathf.Clamp01(scrolled / hidden) : 0f;
    }

    /// <summary>Follows the scroll bars: moves the content to where their values point.</summary>
    public void UpdatePosition()
    {
        float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
        float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
        SetDragAmount(x, y, false);
    }
}
