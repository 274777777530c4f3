// Stand-in for the Unity engine's canvas classes (Canvas, CanvasGroup, CanvasRenderer): they hold the
// values the UI code sets and reads; nothing is drawn.
using System;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    [Flags] public enum AdditionalCanvasShaderChannels { None = 0, TexCoord1 = 1, TexCoord2 = 2, TexCoord3 = 4, Normal = 8, Tangent = 16 }

    public sealed class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();
        public static event WillRenderCanvases willRenderCanvases;
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
        public bool pixelPerfect { get; set; }
        public bool overrideSorting { get; set; }
        public bool overridePixelPerfect { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int renderOrder { get { return sortingOrder; } }
        public int targetDisplay { get; set; }
        public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }
        public bool isRootCanvas { get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; } }
        public Canvas rootCanvas { get { Canvas c = this; for (var t = transform.parent; t != null; t = t.parent) { var p = t.GetComponent<Canvas>(); if (p != null) c = p; } return c; } }
        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
        public static void ForceUpdateCanvases() { willRenderCanvases?.Invoke(); }
        public static Material GetDefaultCanvasMaterial() { return new Material(Shader.Find("UI/Default")); }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return blocksRaycasts; }
    }

    public sealed class CanvasRenderer : Component
    {
        private Color mColor = Color.white;
        private float mAlpha = 1f;
        private Material[] mMaterials = new Material[1];
        public bool cull { get; set; }
        /// <summary>
        /// hasMoved is always false and absoluteDepth always 0 here, while Unity reports them from
        /// the renderer's state within its canvas.
        /// </summary>
        public bool hasMoved { get { return false; } }
        public int materialCount { get { return mMaterials.Length; } set { Array.Resize(ref mMaterials, value); } }
        public int absoluteDepth { get { return 0; } }
        public Mesh mesh { get; private set; }
        public Texture texture { get; private set; }
        public void SetColor(Color color) { mColor = color; }
        public Color GetColor() { return mColor; }
        public void SetAlpha(float alpha) { mAlpha = alpha; }
        public float GetAlpha() { return mAlpha; }
        public float GetInheritedAlpha()
        {
            float a = mAlpha;
            for (var t = transform; t != null; t = t.parent) { var g = t.GetComponent<CanvasGroup>(); if (g != null) { a *= g.alpha; if (g.ignoreParentGroups) break; } }
            return a;
        }
        public void SetMaterial(Material material, int index) { if (index >= mMaterials.Length) materialCount = index + 1; mMaterials[index] = material; }
        public void SetMaterial(Material material, Texture texture) { SetMaterial(material, 0); this.texture = texture; }
        public Material GetMaterial() { return mMaterials[0]; }
        public Material GetMaterial(int index) { return mMaterials[index]; }
        public void SetTexture(Texture texture) { this.texture = texture; }
        public void SetMesh(Mesh mesh) { this.mesh = mesh; }
        public void Clear() { mesh = null; texture = null; }
        /// <summary>
        /// Rect clipping is ignored here; Unity clips the rendered geometry to the rect.
        /// </summary>
        public void EnableRectClipping(Rect rect) { }
        public void DisableRectClipping() { }
    }
}
