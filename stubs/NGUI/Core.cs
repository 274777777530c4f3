// Stand-in for NGUI's helpers: BetterList (a list with a visible size), EventDelegate (callback
// lists that widgets execute when they change), NGUITools (child/widget creation, depth, lookups)
// and NGUIMath (widget bounds).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BetterList<T> : IEnumerable<T>
{
    public T[] buffer = new T[0];
    public int size;

    public T this[int i]
    {
        // Reading or writing at or past size throws here, whereas NGUI's BetterList indexes its
        // buffer directly, so only the array's own bounds are checked there.
        get { if (i < 0 || i >= size) throw new IndexOutOfRangeException(); return buffer[i]; }
        set { if (i < 0 || i >= size) throw new IndexOutOfRangeException(); buffer[i] = value; }
    }

    public void Add(T item)
    {
        if (size == buffer.Length)
            Array.Resize(ref buffer, Math.Max(8, buffer.Length * 2));
        buffer[size++] = item;
    }

    public int IndexOf(T item)
    {
        for (int i = 0; i < size; i++)
            if (EqualityComparer<T>.Default.Equals(buffer[i], item)) return i;
        return -1;
    }

    public bool Contains(T item) { return IndexOf(item) >= 0; }

    public void RemoveAt(int index)
    {
        if (index < 0 || index >= size) return;
        size--;
        Array.Copy(buffer, index + 1, buffer, index, size - index);
        buffer[size] = default(T);
    }

    public bool Remove(T item)
    {
        int i = IndexOf(item);
        if (i < 0) return false;
        RemoveAt(i);
        return true;
    }

    /// <summary>
    /// This stub also wipes the buffer, whereas NGUI's Clear only sets size to zero and leaves the
    /// old items in the array.
    /// </summary>
    public void Clear() { Array.Clear(buffer, 0, buffer.Length); size = 0; }

    public T[] ToArray() { var a = new T[size]; Array.Copy(buffer, a, size); return a; }

    public IEnumerator<T> GetEnumerator() { for (int i = 0; i < size; i++) yield return buffer[i]; }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    public EventDelegate(Callback callback) { mCallback = callback; }

    public bool isValid { get { return mCallback != null; } }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null || callback == null) return null;
        foreach (EventDelegate d in list)
            if (d.mCallback == callback) return d;
        var ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return;
        list.Clear();
        Add(list, callback);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        return list.RemoveAll(d => d.mCallback == callback) > 0;
    }

    /// <summary>Calls every delegate of the list (on a copy, so callbacks may change the list).</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
            d.Execute();
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject("GameObject");
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        // The child is named after the bare type name here, such as UILabel, whereas NGUI's
        // AddChild<T> drops a leading UI and names it Label.
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    /// <summary>A new widget child drawn above the widgets already under parent.</summary>
    public static T AddWidget<T>(GameObject parent) where T : UIWidget
    {
        int depth = CalculateNextDepth(parent);
        T widget = AddChild<T>(parent);
        widget.depth = depth;
        return widget;
    }

    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
            depth = Math.Max(depth, w.depth);
        return depth + 1;
    }

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        return comp != null ? comp : go.AddComponent<T>();
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go != null ? go.GetComponentInParent<T>(true) : null;
    }

    /// <summary>Moves every widget and panel under go by that many depth steps.</summary>
    public static int AdjustDepth(GameObject go, int adjustment)
    {
        // This stub shifts panels and widgets alike and returns 1 whenever it moves anything.
        // NGUI's AdjustDepth shifts only the panels when go has one, returning 1, and otherwise
        // only the widgets, returning 2.
        if (go == null || adjustment == 0) return 0;
        foreach (UIPanel p in go.GetComponentsInChildren<UIPanel>(true))
            p.depth += adjustment;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
            w.depth += adjustment;
        return 1;
    }

    /// <summary>The first enabled camera that draws that layer.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera c in Camera.allCameras)
            if (c != null && (c.cullingMask & mask) != 0)
                return c;
        return null;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }
}

public static class NGUIMath
{
    /// <summary>Bounds of the widgets under root (root included), in world space.</summary>
    public static Bounds CalculateAbsoluteWidgetBounds(Transform root)
    {
        if (root == null) return new Bounds(Vector3.zero, Vector3.zero);
        bool any = false;
        var b = new Bounds();
        foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>(false))
        {
            if (!w.enabled) continue;
            foreach (Vector3 c in w.worldCorners)
            {
                if (!any) { b = new Bounds(c, Vector3.zero); any = true; }
                else b.Encapsulate(c);
            }
        }
        return any ? b : new Bounds(root.position, Vector3.zero);
    }

    /// <summary>Bounds of the widgets under root, in root's local space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform root, bool considerInactive)
    {
        return CalculateRelativeWidgetBounds(root, root, considerInactive);
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
    {
        if (relativeTo == null || content == null) return new Bounds(Vector3.zero, Vector3.zero);
        bool any = false;
        var b = new Bounds();
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled) continue;
            foreach (Vector3 c in w.worldCorners)
            {
                Vector3 local = relativeTo.InverseTransformPoint(c);
                if (!any) { b = new Bounds(local, Vector3.zero); any = true; }
                else b.Encapsulate(local);
            }
        }
        return any ? b : new Bounds(Vector3.zero, Vector3.zero);
    }
}
