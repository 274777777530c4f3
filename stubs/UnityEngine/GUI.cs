// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent, GUIUtility, TextEditor,
// Gizmos, Font): nothing is drawn and no device is pressed, so buttons return false and editing
// controls return the value they were given (except that a key event a host sets as Event.current
// types its character into the focused, named GUILayout text field); colours and skins hold what is set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum TextClipping { Overflow, Clip }
    public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public Material material { get; set; }
        public int fontSize { get; set; } = 16;
        /// <summary>
        /// Derived from fontSize, so 16 gives 18; Unity reads the line height from the font's
        /// metrics.
        /// </summary>
        public int lineHeight { get { return fontSize + 2; } }
        public bool dynamic { get { return true; } }
        public string[] fontNames { get; set; } = new string[0];
        public static event Action<Font> textureRebuilt;
        /// <summary>
        /// True for every character here; Unity checks whether the font has a glyph for it.
        /// </summary>
        public bool HasCharacter(char c) { return true; }
        public void RequestCharactersInTexture(string characters) { }
        public void RequestCharactersInTexture(string characters, int size) { }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname) { fontSize = size }; }
        public static string[] GetOSInstalledFontNames() { return new string[0]; }
    }

    [Serializable]
    public class GUIContent
    {
        public static GUIContent none { get { return new GUIContent(""); } }
        public string text { get; set; } = "";
        public Texture image { get; set; }
        public string tooltip { get; set; } = "";
        public GUIContent() { }
        public GUIContent(string text) { this.text = text ?? ""; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text ?? ""; this.image = image; }
        public GUIContent(string text, string tooltip) { this.text = text ?? ""; this.tooltip = tooltip ?? ""; }
        public GUIContent(string text, Texture image, string tooltip) { this.text = text ?? ""; this.image = image; this.tooltip = tooltip ?? ""; }
        public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
    }

    [Serializable]
    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    [Serializable]
    public sealed class GUIStyle
    {
        public static GUIStyle none { get { return new GUIStyle(); } }
        public string name { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; } = true;
        public bool stretchWidth { get; set; } = true;
        public bool stretchHeight { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public TextClipping clipping { get; set; }
        public ImagePosition imagePosition { get; set; }
        public Vector2 contentOffset { get; set; }
        public RectOffset border { get; set; }
        public RectOffset margin { get; set; }
        public RectOffset padding { get; set; }
        public RectOffset overflow { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public GUIStyleState focused { get; set; } = new GUIStyleState();
        public GUIStyleState onNormal { get; set; } = new GUIStyleState();
        public GUIStyleState onHover { get; set; } = new GUIStyleState();
        public GUIStyleState onActive { get; set; } = new GUIStyleState();
        public GUIStyleState onFocused { get; set; } = new GUIStyleState();
        public float lineHeight { get { return (fontSize > 0 ? fontSize : 13) + 2; } }
        public GUIStyle() { }
        /// <summary>
        /// Copies only some fields, unlike Unity, which copies the whole style. stretchWidth,
        /// stretchHeight, clipping, imagePosition, contentOffset, overflow and the on* states keep
        /// their defaults. The normal, hover, active and focused state objects are shared with the
        /// source, so setting textColor on the copy's normal also changes the original.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap;
            richText = other.richText; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight; border = other.border; margin = other.margin; padding = other.padding;
            normal = other.normal; hover = other.hover; active = other.active; focused = other.focused;
        }
        /// <summary>Size of the text at 7 pixels a character per line (no font metrics here).</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            var lines = (content?.text ?? "").Split('\n');
            int longest = 0; foreach (var l in lines) longest = Math.Max(longest, l.Length);
            // An estimate in place of Unity's glyph measurement plus padding. Width is the longest
            // line's length times fontSize (13 when unset) times 0.55; height is the line count
            // times lineHeight. For example "ab\ncde" with no fontSize gives 3 × 13 × 0.55 = 21.45
            // wide and 2 × 15 = 30 high.
            return new Vector2(longest * (fontSize > 0 ? fontSize : 13) * 0.55f, lines.Length * lineHeight);
        }
        public float CalcHeight(GUIContent content, float width)
        {
            var s = CalcSize(content);
            // With wordWrap on and a positive width, the single-row width is divided by the width,
            // rounded up and multiplied by lineHeight, so newlines in the text are not counted
            // then.
            return wordWrap && width > 0f ? Mathf.Ceil(s.x / width) * lineHeight : s.y;
        }
        public void CalcMinMaxWidth(GUIContent content, out float minWidth, out float maxWidth) { minWidth = maxWidth = CalcSize(content).x; }
        public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
    }

    public sealed class GUISettings
    {
        public bool doubleClickSelectsWord { get; set; } = true;
        public Color cursorColor { get; set; } = Color.white;
        public Color selectionColor { get; set; } = Color.blue;
    }

    public sealed class GUISkin : ScriptableObject
    {
        private readonly Dictionary<string, GUIStyle> mCustom = new Dictionary<string, GUIStyle>();
        public Font font { get; set; }
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
        public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
        public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
        public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
        public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea" };
        public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
        public GUIStyle horizontalSlider { get; set; } = new GUIStyle();
        public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle();
        public GUIStyle verticalSlider { get; set; } = new GUIStyle();
        public GUIStyle verticalSliderThumb { get; set; } = new GUIStyle();
        public GUIStyle horizontalScrollbar { get; set; } = new GUIStyle();
        public GUIStyle verticalScrollbar { get; set; } = new GUIStyle();
        public GUIStyle scrollView { get; set; } = new GUIStyle();
        public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];
        public GUISettings settings { get; } = new GUISettings();
        /// <summary>
        /// A name that matches no style gives a new empty style with that name, and nothing is
        /// logged; Unity logs a warning that the style was not found in the skin.
        /// </summary>
        public GUIStyle GetStyle(string styleName) { return FindStyle(styleName) ?? new GUIStyle { name = styleName }; }
        public GUIStyle FindStyle(string styleName)
        {
            // Built-in styles match ignoring case, but custom styles need the exact case; Unity
            // looks up every style name ignoring case.
            foreach (var s in new[] { box, label, button, toggle, textField, textArea, window }) if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            foreach (var s in customStyles) if (s != null && s.name == styleName) return s;
            return mCustom.TryGetValue(styleName ?? "", out var c) ? c : null;
        }
    }

    public sealed class GUILayoutOption
    {
        internal readonly string mKind; internal readonly object mValue;
        internal GUILayoutOption(string kind, object value) { mKind = kind; mValue = value; }
    }

    public class GUI
    {
        public delegate void WindowFunction(int id);
        private static GUISkin sSkin;
        public static GUISkin skin { get { return sSkin ?? (sSkin = ScriptableObject.CreateInstance<GUISkin>()); } set { sSkin = value; } }
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        /// <summary>
        /// No control in this stub ever sets this; Unity sets it when a control's value changes, so
        /// here it reads true only after code sets it.
        /// </summary>
        public static bool changed { get; set; }
        public static int depth { get; set; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static string tooltip { get; set; } = "";
        private static string sFocused = "", sNextName = "";

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }
        public static void Label(Rect position, Texture image) { }
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, GUIContent content) { }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { }
        public static void Box(Rect position, Texture image) { }
        /// <summary>
        /// Every button form returns false, since nothing can be clicked; Unity returns true in the
        /// event in which the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static bool Button(Rect position, GUIContent content) { return false; }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return false; }
        public static bool Button(Rect position, Texture image) { return false; }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return false; }
        public static bool RepeatButton(Rect position, string text) { return false; }
        /// <summary>
        /// Toggles, sliders, toolbars, grids, scroll views and most text fields return the value
        /// they were given; Unity returns the value as the user changed it.
        /// </summary>
        public static bool Toggle(Rect position, bool value, string text) { return value; }
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return value; }
        public static bool Toggle(Rect position, bool value, GUIContent content) { return value; }
        public static string TextField(Rect position, string text) { return text; }
        public static string TextField(Rect position, string text, int maxLength) { return text; }
        public static string TextField(Rect position, string text, GUIStyle style) { return text; }
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return text; }
        public static string PasswordField(Rect position, string password, char maskChar) { return password; }
        public static string TextArea(Rect position, string text) { return text; }
        public static string TextArea(Rect position, string text, GUIStyle style) { return text; }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return value; }
        public static int Toolbar(Rect position, int selected, string[] texts) { return selected; }
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return selected; }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void EndScrollView(bool handleScrollWheel) { }
        public static void BeginGroup(Rect position) { }
        public static void BeginGroup(Rect position, GUIStyle style) { }
        public static void EndGroup() { }
        /// <summary>
        /// The window function is never called, so code inside it does not run, and the rect comes
        /// back unchanged; Unity calls the function to lay out the window's contents. The
        /// GUILayout.Window forms behave the same.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return clientRect; }
        public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
        public static void BringWindowToFront(int windowID) { }
        public static void FocusWindow(int windowID) { }
        /// <summary>
        /// Unity's name applies only to the next control drawn. Here it stays until the next
        /// GUI.Typed call, which only GUILayout.TextField(text, options) makes, so labels or
        /// buttons drawn in between do not use it up.
        /// </summary>
        public static void SetNextControlName(string name) { sNextName = name ?? ""; }
        /// <summary>A key pressed while the text field named last is focused adds its character to the text.</summary>
        internal static string Typed(string text)
        {
            string name = sNextName;
            sNextName = "";
            Event e = Event.current;
            // Keys whose character is below a space, such as backspace, Return or arrow keys,
            // change nothing, unlike a Unity text field. Example: FocusControl("name"),
            // SetNextControlName("name"), text "ab" and a KeyDown carrying 'c' give "abc" and mark
            // the event used.
            if (e.type != EventType.KeyDown || e.character < ' ' || name == "" || name != sFocused) return text;
            e.Use();
            return text + e.character;
        }
        public static string GetNameOfFocusedControl() { return sFocused; }
        public static void FocusControl(string name) { sFocused = name ?? ""; }
        public static void UnfocusWindow() { }
    }

    public class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("MinWidth", minWidth); }
        public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption("MaxWidth", maxWidth); }
        public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption("MinHeight", minHeight); }
        public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption("MaxHeight", maxHeight); }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption("ExpandWidth", expand); }
        public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption("ExpandHeight", expand); }

        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Label(Texture image, params GUILayoutOption[] options) { }
        public static void Box(string text, params GUILayoutOption[] options) { }
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Box(GUIContent content, params GUILayoutOption[] options) { }
        public static void Box(Texture image, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
        public static bool Button(GUIContent content, params GUILayoutOption[] options) { return false; }
        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return false; }
        public static bool Button(Texture image, params GUILayoutOption[] options) { return false; }
        public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) { return false; }
        public static bool RepeatButton(string text, params GUILayoutOption[] options) { return false; }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return value; }
        public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] options) { return value; }
        public static bool Toggle(bool value, Texture image, params GUILayoutOption[] options) { return value; }
        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Typed(text); }
        /// <summary>
        /// Only the overload above types; this and the other TextField, TextArea and PasswordField
        /// forms return the text unchanged.
        /// </summary>
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return text; }
        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return text; }
        public static string TextField(string text, int maxLength, GUIStyle style, params GUILayoutOption[] options) { return text; }
        public static string PasswordField(string password, char maskChar, params GUILayoutOption[] options) { return password; }
        public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
        public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) { return text; }
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
        public static float VerticalSlider(float value, float topValue, float bottomValue, params GUILayoutOption[] options) { return value; }
        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) { return selected; }
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return selected; }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void BeginArea(Rect screenRect, string text) { }
        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        public static void BeginArea(Rect screenRect, string text, GUIStyle style) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { return screenRect; }
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options) { return screenRect; }
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, GUIContent content, params GUILayoutOption[] options) { return screenRect; }

        public class HorizontalScope : IDisposable
        {
            public HorizontalScope(params GUILayoutOption[] options) { }
            public HorizontalScope(GUIStyle style, params GUILayoutOption[] options) { }
            public void Dispose() { }
        }
        public class VerticalScope : IDisposable
        {
            public VerticalScope(params GUILayoutOption[] options) { }
            public VerticalScope(GUIStyle style, params GUILayoutOption[] options) { }
            public void Dispose() { }
        }
        public class ScrollViewScope : IDisposable
        {
            public Vector2 scrollPosition { get; }
            public bool handleScrollWheel { get; set; } = true;
            public ScrollViewScope(Vector2 scrollPosition, params GUILayoutOption[] options) { this.scrollPosition = scrollPosition; }
            public ScrollViewScope(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { this.scrollPosition = scrollPosition; }
            public void Dispose() { }
        }
        public class AreaScope : IDisposable
        {
            public AreaScope(Rect screenRect) { }
            public AreaScope(Rect screenRect, string text) { }
            public void Dispose() { }
        }
    }

    public class GUILayoutUtility
    {
        /// <summary>
        /// A fixed 1×1 rect at the origin; Unity returns the rect that the last layout control
        /// took.
        /// </summary>
        public static Rect GetLastRect() { return new Rect(0, 0, 1, 1); }
        public static Rect GetRect(float width, float height) { return new Rect(0, 0, width, height); }
        public static Rect GetRect(float width, float height, params GUILayoutOption[] options) { return new Rect(0, 0, width, height); }
        public static Rect GetRect(GUIContent content, GUIStyle style) { var s = style.CalcSize(content); return new Rect(0, 0, s.x, s.y); }
        public static Rect GetRect(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GetRect(content, style); }
    }

    public enum FocusType { Passive = 2, Keyboard = 1 }

    public class GUIUtility
    {
        private static readonly Dictionary<(Type, int), object> sState = new Dictionary<(Type, int), object>();
        private static int sNextId = 1;
        public static int keyboardControl { get; set; }
        public static int hotControl { get; set; }
        public static string systemCopyBuffer { get; set; } = "";
        public static bool hasModalWindow { get { return false; } }
        /// <summary>
        /// The counter only grows, so a control gets a new ID on every call. Unity gives a control
        /// the same ID in each event of a frame, and GetStateObject keys on that ID. Here each call
        /// therefore leads to a fresh state object rather than the one from the last pass.
        /// </summary>
        public static int GetControlID(FocusType focus) { return sNextId++; }
        public static int GetControlID(int hint, FocusType focus) { return sNextId++; }
        public static int GetControlID(int hint, FocusType focus, Rect position) { return sNextId++; }
        public static object GetStateObject(Type t, int controlID)
        {
            if (!sState.TryGetValue((t, controlID), out var o)) sState[(t, controlID)] = o = Activator.CreateInstance(t);
            return o;
        }
        public static object QueryStateObject(Type t, int controlID) { return sState.TryGetValue((t, controlID), out var o) ? o : null; }
        /// <summary>
        /// Returns the point unchanged; Unity applies GUI.matrix and the current group and clip
        /// offsets.
        /// </summary>
        public static Vector2 GUIToScreenPoint(Vector2 guiPoint) { return guiPoint; }
        public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) { return screenPoint; }
        /// <summary>
        /// Does nothing here, so statements after a call still run; Unity throws ExitGUIException
        /// to leave the GUI code.
        /// </summary>
        public static void ExitGUI() { }
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
    }

    public class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        /// <summary>
        /// Gizmo calls draw nothing; color and matrix only hold what is set.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawRay(Ray r) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation) { }
        public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation) { }
        public static void DrawFrustum(Vector3 center, float fov, float maxRange, float minRange, float aspect) { }
        public static void DrawGUITexture(Rect screenRect, Texture texture) { }
    }

    // The editing state of a text field: its text, the caret (pos) and the selection's other end
    // (selectPos); Copy puts the selected text on GUIUtility.systemCopyBuffer.
    public class TextEditor
    {
        public GUIContent content = new GUIContent("");
        public int pos;
        public int selectPos;
        public string text { get { return content.text; } set { content.text = value ?? ""; } }
        public void SelectAll() { selectPos = 0; pos = text.Length; }
        public void MoveTextEnd() { pos = selectPos = text.Length; }
        public void Copy()
        {
            int from = Mathf.Clamp(Mathf.Min(pos, selectPos), 0, text.Length), to = Mathf.Clamp(Mathf.Max(pos, selectPos), 0, text.Length);
            if (to > from) GUIUtility.systemCopyBuffer = text.Substring(from, to - from);
        }
    }
}
