// Stand-in for the Unity engine (UnityEngine.Camera): projection values and the conversions between
// world, viewport and screen points (perspective or orthographic, over the Screen size); nothing renders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    [Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }
    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
    public enum OpaqueSortMode { Default, FrontToBack, NoDistanceSort }

    public sealed class Camera : Behaviour
    {
        public enum MonoOrStereoscopicEye { Left, Right, Mono }

        public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
        /// <summary>
        /// Always gives the main camera; in Unity, current is the camera that is rendering at that
        /// moment and is null outside rendering.
        /// </summary>
        public static Camera current { get { return main; } }
        public static Camera[] allCameras
        {
            get { return Object.FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).OrderBy(c => c.depth).ToArray(); }
        }
        public static int allCamerasCount { get { return allCameras.Length; } }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public DepthTextureMode depthTextureMode { get; set; }
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public bool allowHDR { get; set; }
        public bool hdr { get { return allowHDR; } set { allowHDR = value; } }
        public bool allowMSAA { get; set; } = true;
        public bool useOcclusionCulling { get; set; } = true;
        public OpaqueSortMode opaqueSortMode { get; set; }
        public float[] layerCullDistances { get; set; } = new float[32];
        public bool layerCullSpherical { get; set; }
        public bool stereoEnabled { get { return false; } }

        private float? mAspect;
        public float aspect { get { return mAspect ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); } set { mAspect = value; } }
        public void ResetAspect() { mAspect = null; }
        public Rect pixelRect
        {
            get { float w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height; return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h); }
            set { float w = Screen.width, h = Screen.height; rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h); }
        }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }
        /// <summary>
        /// Always zero here; Unity reports how fast the camera moves.
        /// </summary>
        public Vector3 velocity { get { return Vector3.zero; } }

        private Matrix4x4? mProjection;
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (mProjection.HasValue) return mProjection.Value;
                if (!orthographic) return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
                float h = orthographicSize, w = h * aspect;
                return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
            }
            set { mProjection = value; }
        }
        public void ResetProjectionMatrix() { mProjection = null; }
        /// <summary>World to camera space (camera looks down -z there, as in the engine).</summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix; }
        }
        public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var cam = worldToCameraMatrix.MultiplyPoint3x4(position);
            var clip = projectionMatrix * new Vector4(cam.x, cam.y, cam.z, 1f);
            float w = orthographic ? 1f : clip.w;
            if (Math.Abs(w) < 1e-8f) w = 1e-8f;
            return new Vector3(clip.x / w * 0.5f + 0.5f, clip.y / w * 0.5f + 0.5f, -cam.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 position, MonoOrStereoscopicEye eye) { return WorldToViewportPoint(position); }
        public Vector3 ViewportToScreenPoint(Vector3 p) { var r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 WorldToScreenPoint(Vector3 position, MonoOrStereoscopicEye eye) { return WorldToScreenPoint(position); }
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float x = p.x * 2f - 1f, y = p.y * 2f - 1f;
            Vector3 local;
            if (orthographic) local = new Vector3(x * orthographicSize * aspect, y * orthographicSize, p.z);
            else
            {
                float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                local = new Vector3(x * tan * aspect * p.z, y * tan * p.z, p.z);
            }
            return transform.TransformPoint(local);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
        public Ray ViewportPointToRay(Vector3 p)
        {
            var near = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            var far = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
        public Ray ScreenPointToRay(Vector3 p, MonoOrStereoscopicEye eye) { return ScreenPointToRay(p); }
        public void CalculateFrustumCorners(Rect viewport, float z, MonoOrStereoscopicEye eye, Vector3[] outCorners)
        {
            var pts = new[] { new Vector2(viewport.xMin, viewport.yMin), new Vector2(viewport.xMin, viewport.yMax), new Vector2(viewport.xMax, viewport.yMax), new Vector2(viewport.xMax, viewport.yMin) };
            for (int i = 0; i < 4 && i < outCorners.Length; i++)
                outCorners[i] = transform.InverseTransformPoint(ViewportToWorldPoint(new Vector3(pts[i].x, pts[i].y, z)));
        }
        public void SetTargetBuffers(RenderBuffer colorBuffer, RenderBuffer depthBuffer) { }
        public void SetTargetBuffers(RenderBuffer[] colorBuffer, RenderBuffer depthBuffer) { }
        /// <summary>
        /// Render and the shader-replacement methods do nothing here, whereas Unity draws the view
        /// or swaps the shaders used for it.
        /// </summary>
        public void Render() { }
        public void RenderWithShader(Shader shader, string replacementTag) { }
        public void SetReplacementShader(Shader shader, string replacementTag) { }
        public void ResetReplacementShader() { }
        /// <summary>
        /// Copies only the settings below plus position and rotation; Unity's CopyFrom also copies
        /// the rest, such as HDR, rendering path and layer.
        /// </summary>
        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane; orthographic = other.orthographic;
            orthographicSize = other.orthographicSize; depth = other.depth; cullingMask = other.cullingMask; backgroundColor = other.backgroundColor;
            clearFlags = other.clearFlags; rect = other.rect; targetTexture = other.targetTexture;
            transform.position = other.transform.position; transform.rotation = other.transform.rotation;
        }
        /// <summary>
        /// Command buffers are neither stored nor run here; Unity runs them at the given camera
        /// event.
        /// </summary>
        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) { }
        public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) { }
    }

    public sealed class FlareLayer : Behaviour { }
    public sealed class GUILayer : Behaviour { }
    public sealed class AudioReverbZone : Behaviour { }
}

namespace UnityEngine.Rendering
{
    public class CommandBuffer : IDisposable
    {
        public string name { get; set; }
        public void Clear() { }
        public void Dispose() { }
    }
}
