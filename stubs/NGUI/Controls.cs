// Stand-in for NGUI's interactive components: progress bars, sliders and scroll bars (a value in
// 0..1, optionally in steps), the text input, the pop-up list, the toggle, the image button, the
// UI camera's touch state, the draggable camera and drag forwarders, and tweens. Each holds what
// the code sets and reads, and fires its callbacks when its value changes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    private float mValue = 1f;
    private float mAlpha = 1f;

    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>The value in 0..1, snapped to the steps when there are any; a change fires onChange.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            if (Mathf.Approximately(v, mValue)) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }

    public float sliderValue { get { return value; } set { this.value = value; } }

    /// <summary>The alpha of the widgets of the bar.</summary>
    public float alpha
    {
        get { return mAlpha; }
        set
        {
            mAlpha = Mathf.Clamp01(value);
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true)) w.alpha = mAlpha;
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
    public delegate void OnDragFinished();

    private float mBarSize = 1f;

    public OnDragFinished onDragFinished;

    public float barSize { get { return mBarSize; } set { mBarSize = Mathf.Clamp01(value); } }

    /// <summary>A drag of the bar ends at that value.</summary>
    public void FinishDrag(float endValue)
    {
        value = endValue;
        if (onDragFinished != null) onDragFinished();
    }
}

public class UIInput : MonoBehaviour
{
    public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public static UIInput current;

    private string mValue = "";
    private bool mSelected;

    public UILabel label;
    public int characterLimit;
    public KeyboardType keyboardType = KeyboardType.Default;
    public OnValidate onValidate;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>The text; setting it cuts it to characterLimit and fires onChange when it differs.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (v == mValue) return;
            mValue = v;
            if (label != null) label.text = v;
            Fire(onChange);
        }
    }

    public string text { get { return value; } set { this.value = value; } }

    public bool selected
    {
        get { return mSelected; }
        set { mSelected = value; if (value) UICamera.selectedObject = gameObject; else if (UICamera.selectedObject == gameObject) UICamera.selectedObject = null; }
    }

    /// <summary>Typed characters: each passes onValidate (a '\0' answer drops it) and the limit.</summary>
    public void Append(string input)
    {
        string v = mValue;
        foreach (char ch in input)
        {
            if (characterLimit > 0 && v.Length >= characterLimit) break;
            char c = onValidate != null ? onValidate(v, v.Length, ch) : ch;
            if (c != '\0') v += c;
        }
        value = v;
    }

    public void Submit()
    {
        Fire(onSubmit);
    }

    private void Fire(List<EventDelegate> list)
    {
        UIInput before = current;
        current = this;
        try { EventDelegate.Execute(list); }
        finally { current = before; }
    }
}

public class UIPopupList : MonoBehaviour
{
    public enum Position { Auto, Above, Below }

    public static UIPopupList current;

    private string mSelection;
    private bool mOpen;

    public List<string> items = new List<string>();
    public Position position = Position.Auto;
    public string backgroundSprite;
    public string highlightSprite;
    public Color backgroundColor = Color.white;
    public Color textColor = Color.white;
    public Color highlightColor = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Vector2 padding = new Vector2(4f, 4f);
    public bool isAnimated = true;
    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool isOpen { get { return mOpen; } }

    /// <summary>The chosen item; a change fires onChange and the receiver's function.</summary>
    public string selection
    {
        get { return mSelection; }
        set
        {
            if (mSelection == value) return;
            mSelection = value;
            UIPopupList before = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
                GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
                if (!string.IsNullOrEmpty(functionName))
                    receiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
            }
            finally { current = before; }
        }
    }

    public void Open() { if (items.Count > 0) mOpen = true; }

    public void Close() { mOpen = false; }

    /// <summary>Picking an item of the open list selects it and closes the list.</summary>
    public void Select(string item)
    {
        if (!items.Contains(item)) return;
        selection = item;
        Close();
    }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    private bool mChecked = true;

    public UIWidget activeSprite;
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>On or off; a change shows or hides activeSprite, unchecks the group and fires onChange.</summary>
    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (mChecked == value) return;
            mChecked = value;
            if (activeSprite != null) activeSprite.alpha = value ? 1f : 0f;
            if (value && group != 0)
                foreach (UIToggle t in FindObjectsOfType<UIToggle>())
                    if (t != this && t.group == group) t.isChecked = false;
            UIToggle before = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = before; }
        }
    }

    public bool value { get { return isChecked; } set { isChecked = value; } }
}

public class UIImageButton : MonoBehaviour
{
    private bool mEnabled = true;

    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    /// <summary>Whether the button reacts; shows the normal or the disabled sprite.</summary>
    public bool isEnabled
    {
        get { return mEnabled; }
        set
        {
            mEnabled = value;
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            ShowSprite(value ? normalSprite : (string.IsNullOrEmpty(disabledSprite) ? normalSprite : disabledSprite));
        }
    }

    private UISprite Target { get { return target != null ? target : target = GetComponentInChildren<UISprite>(); } }

    private void ShowSprite(string sprite)
    {
        if (Target != null && !string.IsNullOrEmpty(sprite)) Target.spriteName = sprite;
    }

    protected virtual void OnHover(bool isOver) { if (mEnabled) ShowSprite(isOver ? hoverSprite : normalSprite); }
    protected virtual void OnPress(bool pressed) { if (mEnabled) ShowSprite(pressed ? pressedSprite : normalSprite); }
}

public class UICamera : MonoBehaviour
{
    /// <summary>The state of one touch (or the mouse).</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 delta;
        public GameObject current;
        public GameObject pressed;
    }

    private static readonly MouseOrTouch sMouse = new MouseOrTouch();

    public static MouseOrTouch currentTouch;
    public static GameObject selectedObject;
    public static GameObject hoveredObject;
    public static Vector2 lastTouchPosition = Vector2.zero;

    public LayerMask eventReceiverMask = -1;

    private Camera Cam { get { return GetComponent<Camera>(); } }

    /// <summary>Follows the pointer: its position, its movement and the object under it.</summary>
    protected virtual void Update()
    {
        Vector2 pos = Input.mousePosition;
        sMouse.delta = pos - sMouse.pos;
        sMouse.lastPos = sMouse.pos;
        sMouse.pos = pos;
        sMouse.current = Raycast(pos);
        hoveredObject = sMouse.current;
        lastTouchPosition = pos;
        currentTouch = sMouse;
    }

    private GameObject Raycast(Vector2 screenPos)
    {
        Camera cam = Cam;
        if (cam == null) return null;
        RaycastHit hit;
        if (Physics.Raycast(cam.ScreenPointToRay(screenPos), out hit, float.PositiveInfinity, eventReceiverMask.value))
            return hit.collider.gameObject;
        return null;
    }
}

public class UIDraggableCamera : MonoBehaviour
{
    public Transform rootForBounds;
    public Vector2 scale = Vector2.one;
    public float scrollWheelFactor;

    /// <summary>The area the camera may show (set from rootForBounds by the caller).</summary>
    public Bounds Bounds { get; set; }

    /// <summary>Moves the camera by a screen drag, kept inside Bounds when they are set.</summary>
    public void Drag(Vector2 delta)
    {
        Vector3 p = transform.localPosition - new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);
        if (Bounds.size != Vector3.zero)
        {
            p.x = Mathf.Clamp(p.x, Bounds.min.x, Bounds.max.x);
            p.y = Mathf.Clamp(p.y, Bounds.min.y, Bounds.max.y);
        }
        transform.localPosition = p;
    }
}

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;

    protected virtual void OnDrag(Vector2 delta)
    {
        if (enabled && draggableCamera != null) draggableCamera.Drag(delta);
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UIDragPanelContents : MonoBehaviour
{
    public UIScrollView scrollView;
}

public abstract class UITweener : MonoBehaviour
{
    public static UITweener current;

    private float mFactor;
    private bool mForward = true;

    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public float tweenFactor { get { return mFactor; } }

    public void Play() { Play(true); }

    public void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        OnUpdate(mFactor, false);
    }

    /// <summary>Advances the tween; at its end it stops and fires onFinished.</summary>
    protected virtual void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
        OnUpdate(mFactor, false);
        if ((mForward && mFactor >= 1f) || (!mForward && mFactor <= 0f))
        {
            OnUpdate(mFactor, true);
            enabled = false;
            UITweener before = current;
            current = this;
            try { EventDelegate.Execute(onFinished); }
            finally { current = before; }
        }
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}
