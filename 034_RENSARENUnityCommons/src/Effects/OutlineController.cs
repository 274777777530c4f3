using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    using Dalvevio.Core;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    /// <summary>
    /// Data class for storing outline variables
    /// </summary>
    public class OutlineData
    {
        #region Public Fields

        /// <summary>
        /// The original layer of the renderer to set back after the outline is no longer active.
        /// </summary>
        public int Layer;

        /// <summary>
        /// The color of the outline
        /// </summary>
        public Color Color;

        #endregion
    }

	/// <summary>
	/// Class for handling the rendering outlines of characters.
	/// </summary>
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class OutlineController : MonoBehaviour, IOutlineController
	{
        #region Private Fields

        /// <summary>
        /// Shader values
        /// </summary>
        private const string MONOCOLOR_SHADER = "CH/OutlineSolid/OutlineMonoColor";
        /// <summary>
        /// These names are looked up with Shader.Find, so each shader must be included in the
        /// build.
        /// </summary>
        private const string COMPOSITE_SHADER = "CH/OutlineSolid/OutlineComposite";
        private const string BLUR_SHADER_FUZZY = "Hidden/FastBlur";
        private const string BLUR_SHADER_SOLID = "CH/OutlineSolid/OutlineBlur";

        /// <summary>
        /// Member for shaders and materials
        /// </summary>
        public Material mBlitMat;
        private Material mBlurMat;

        /// <summary>
        /// Shader for monochrome.
        /// </summary>
        private Shader mMonoColorShader;

        /// <summary>
        /// Camera used for outlining
        /// </summary>
        private Camera mOutlineCamera;

        /// <summary>
        /// Outline render targets
        /// </summary>
        private RenderTexture mOutlineRenderTexture, mCharacterDepthRenderTexture;

        /// <summary>
        /// Dictionary for all the components that has an outline.
        /// </summary>
        private Dictionary<Renderer, OutlineData> mOutlines;

        #endregion

        /// <summary>
        /// Property for static accessing of the class
        /// </summary>
        public static OutlineController Instance { get; private set; }

        /// <summary>
        /// Sets an outline with the given color on the given renderer.
        /// </summary>
        /// <param name="outlineRenderer">Renderer with materials to render outlines for.</param>
        /// <param name="color">Color of the outline</param>
        public  void SetOutline(Renderer outlineRenderer, Color color)
        {
			// Renderers tagged IgnoreForOutline are never outlined.
			if (outlineRenderer == null || outlineRenderer.tag == "IgnoreForOutline")
			{
				return;
			}

            // The original layer is recorded only the first time a renderer is outlined. A
            // repeated SetOutline call would otherwise record the Outline layer as the original.
            if (!mOutlines.ContainsKey(outlineRenderer))
            {
                var newOutline = new OutlineData();

                newOutline.Layer = outlineRenderer.gameObject.layer;

                mOutlines.Add(outlineRenderer, newOutline);
            }

            // The outline camera culls everything except the Outline layer, so this line is what
            // puts the renderer into the outline pass.
            outlineRenderer.gameObject.layer = LayerMask.NameToLayer("Outline");

            UpdateMaterials(outlineRenderer, color);
        }

        /// <summary>
        /// Removes a specific outline.
        /// </summary>
        /// <param name="outlineRenderer">The renderer of the outline to remove.</param>
        public void RemoveOutline(Renderer outlineRenderer)
        {
            OutlineData outline;

            // Renderers that were never outlined are ignored, and so is a null renderer.
            if (outlineRenderer == null || !mOutlines.TryGetValue(outlineRenderer, out outline))
            {
                return;
            }

            if (outlineRenderer.gameObject != null)
            {
                // This restores the layer recorded when the outline was first set.
                outlineRenderer.gameObject.layer = outline.Layer;
            }

            mOutlines.Remove(outlineRenderer);
        }

        private float mOutlineWidth = 1.5f;

        /// <summary>
        /// Sets the width of the outline. Has no effect.
        /// </summary>
        /// <param name="outlineWidth">The width of the outline.</param>
        public void SetWidth(float outlineWidth)
        {
           
        }

        /// <summary>
        /// Updates the color of an outlined object. The object needs to have an active outline for this to work.
        /// </summary>
        /// <param name="renderer">The renderer of the active outline</param>
        /// <param name="color">The new color of the outline</param>
        public void UpdateOutline(Renderer renderer, Color color)
        {
            // Only renderers already outlined are recoloured. Others are left untouched.
            if (mOutlines.ContainsKey(renderer))
            {
                UpdateMaterials(renderer, color);
            }
        }

        /// <summary>
        /// Unity Awake method
        /// </summary>
        [UsedImplicitly]
        private void Awake()
        {
            // The last Awake wins the static Instance, which OnDestroy clears again.
            Instance = this;

            // The outline camera copies the Camera on this same GameObject, so the controller must
            // sit on a camera.
            InitOutlineCamera();

            mOutlines = new Dictionary<Renderer, OutlineData>();

            mMonoColorShader = Shader.Find(MONOCOLOR_SHADER);

            var mBlitShader = Shader.Find(COMPOSITE_SHADER);

            var mBlurShaderFuzzy = Shader.Find(BLUR_SHADER_FUZZY);

            mBlitMat = new Material(mBlitShader);

            mBlurMat = new Material(mBlurShaderFuzzy);

            //Create RenderTextures
            mOutlineRenderTexture = new RenderTexture(Screen.width, Screen.height, 0);

            mOutlineRenderTexture.name = "OutlineRenderTexture";

            mOutlineRenderTexture.Create();

            // This holds a 32-bit depth target. The monochrome pass renders into it and it is
            // published globally as _CharacterDepthTexture.
            mCharacterDepthRenderTexture = new RenderTexture(Screen.width, Screen.height, 32, RenderTextureFormat.Depth);

            mCharacterDepthRenderTexture.name = "CharacterDepthRenderTexture";

            mCharacterDepthRenderTexture.Create();
        }

        /// <summary>
        /// Recreates the render textures with the given size.
        /// </summary>
        public void ResetRenderTextures(int width, int height)
        {
            // The old textures are destroyed first so a resize does not leak GPU memory.
            DestroyImmediate(mOutlineRenderTexture);
            DestroyImmediate(mCharacterDepthRenderTexture);

            mOutlineRenderTexture = new RenderTexture(width, height, 0);

            mOutlineRenderTexture.name = "OutlineRenderTexture";

            mOutlineRenderTexture.Create();

            mCharacterDepthRenderTexture = new RenderTexture(width, height, 32, RenderTextureFormat.Depth);

            mCharacterDepthRenderTexture.name = "CharacterDepthRenderTexture";

            mCharacterDepthRenderTexture.Create();
        }

        /// <summary>
        /// Unity start method
        /// </summary>
        [UsedImplicitly]
        private void Start()
        {
            // Awake already creates the camera, and the null guard makes this second call do
            // nothing.
            InitOutlineCamera();
        }

        /// <summary>
        /// Unity method for handling when application focus is gained and lost.
        /// </summary>
        /// <param name="hasFocus">True if we gained focus</param>
        [UsedImplicitly]
        private void OnApplicationFocus(bool hasFocus)
        {
        	if (hasFocus)
        	{
				// Colours are reapplied when the application regains focus. The cached
				// OutlineData.Color exists to make this possible.
				foreach (var outline in mOutlines)
				{
					UpdateMaterials(outline.Key, outline.Value.Color);
				}
			}
        }

        /// <summary>
        /// Method for initializing the camera, setting ut all the render data on the camera.
        /// </summary>
        private void InitOutlineCamera()
        {
            if (mOutlineCamera != null)
            {
                return;
            }

            // The camera is parented at zero offset, so it follows the main camera's pose.
            var cameraParent = new GameObject("OutlineCamera", new[] { typeof(Camera) });

            cameraParent.transform.parent = transform;

            cameraParent.transform.localPosition = Vector3.zero;

            cameraParent.transform.localRotation = Quaternion.identity;

            mOutlineCamera = cameraParent.GetComponent<Camera>();

            mOutlineCamera.CopyFrom(GetComponent<Camera>());

            // It clears to transparent black, so the outline texture only holds colour where
            // outlined renderers are drawn.
            mOutlineCamera.backgroundColor = new Color(0, 0, 0, 0);

            mOutlineCamera.clearFlags = CameraClearFlags.SolidColor;

            mOutlineCamera.renderingPath = RenderingPath.Forward;

            mOutlineCamera.allowHDR = false;

            mOutlineCamera.depthTextureMode = DepthTextureMode.Depth;

            mOutlineCamera.cullingMask = 1 << LayerMask.NameToLayer("Outline");

            // The camera stays disabled and is rendered by hand in OnPreRender, which keeps it out
            // of the normal camera loop.
            mOutlineCamera.enabled = false;
        }

        /// <summary>
        /// Unity method for when the object is destroyed.
        /// </summary>
        [UsedImplicitly]
        private void OnDestroy()
        {
            Destroy(mOutlineCamera.gameObject);

            // Release frees the GPU memory and Destroy removes the object itself.
            mOutlineRenderTexture.Release();

            Destroy(mOutlineRenderTexture);

            mCharacterDepthRenderTexture.Release();

            Destroy(mCharacterDepthRenderTexture);

            Instance = null;
        }

        /// <summary>
        /// Helper method updating the materials on the renderer to reflect a certain color
        /// </summary>
        /// <param name="outlineRenderer">The renderer of the materials to update</param>
        /// <param name="color">The state of the material.</param>
        private void UpdateMaterials(Renderer outlineRenderer, Color color)
        {
            if (outlineRenderer == null)
            {
                return;
            }

            // Reading .materials instantiates per-renderer copies, so the colour only affects this
            // renderer.
            var materials = outlineRenderer.materials;

            foreach (var material in materials)
            {
                material.SetColor("_OutlineColor", color);
            }

            OutlineData outlineData;

            // The colour is cached only for tracked renderers. UpdateMaterials on an untracked
            // renderer still recolours it but keeps no record.
            if (mOutlines.TryGetValue(outlineRenderer, out outlineData))
            {
                outlineData.Color = color;
            }
        }

        /// <summary>
        /// Unity OnPreRender method
        /// </summary>
        [UsedImplicitly]
        private void OnPreRender()
        {
            // If the instance has been cleared, the outline pass is skipped for this frame.
            if (Instance == null)
            {
                return;
            }

            //Render Monochrome
            mOutlineCamera.SetTargetBuffers(mOutlineRenderTexture.colorBuffer, mCharacterDepthRenderTexture.depthBuffer);

            // An empty replacement tag makes every visible object on the Outline layer draw with
            // the monochrome shader.
            mOutlineCamera.RenderWithShader(mMonoColorShader, "");

            Shader.SetGlobalTexture("_CharacterDepthTexture", mCharacterDepthRenderTexture);
        }

        /// <summary>
        /// Unity OnRenderImage Method
        /// </summary>
        /// <param name="source">RenderTexture source</param>
        /// <param name="destination">RenderTexture destination</param>
        [UsedImplicitly]
        private void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            //Blur Monochrome
            FuzzyBlur(mOutlineRenderTexture, mOutlineRenderTexture);
            //Compose
            mBlitMat.SetTexture("_OutlineColor", mOutlineRenderTexture);

            // The composite shader blends the blurred outline texture over the camera image.
            Graphics.Blit(source, destination, mBlitMat);
        }

        /// <summary>
        /// Blur method
        /// </summary>
        /// <param name="source"></param>
        private void SolidBlur(RenderTexture source)
        {
            mBlurMat.SetFloat("_OutlineWidth", mOutlineWidth);

            source.filterMode = FilterMode.Bilinear;

            var renderBuffer = RenderTexture.GetTemporary(source.width, source.height, 0, source.format);

            renderBuffer.filterMode = FilterMode.Bilinear;

            Graphics.Blit(source, renderBuffer, mBlurMat, 0);

            Graphics.Blit(renderBuffer, source, mBlurMat, 1);

            RenderTexture.ReleaseTemporary(renderBuffer);
        }

        /// <summary>
        /// Fuzzy blur method
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        private void FuzzyBlur(RenderTexture source, RenderTexture destination)
        {
            // Blur pass 0 runs into a temporary buffer, then passes 1 and 2 ping-pong between
            // temporaries. Each temporary is released once it has been consumed.
            mBlurMat.SetVector("_Parameter", new Vector4(mOutlineWidth, -mOutlineWidth, 0, 0));

            source.filterMode = FilterMode.Bilinear;

            var width = source.width;

            var height = source.height;

            var format = source.format;

            var renderBuffer = RenderTexture.GetTemporary(width, height, 0, format);

            renderBuffer.filterMode = FilterMode.Bilinear;

            Graphics.Blit(source, renderBuffer, mBlurMat, 0);

            //repeat
            mBlurMat.SetVector("_Parameter", new Vector4(mOutlineWidth, -mOutlineWidth, 0, 0));
            var blurBuffer = RenderTexture.GetTemporary(width, height, 0, format);
            blurBuffer.filterMode = FilterMode.Bilinear;
            Graphics.Blit(renderBuffer, blurBuffer, mBlurMat, 1);
            RenderTexture.ReleaseTemporary(renderBuffer);
            renderBuffer = blurBuffer;
            blurBuffer = RenderTexture.GetTemporary(width, height, 0, format);
            blurBuffer.filterMode = FilterMode.Bilinear;
            Graphics.Blit(renderBuffer, blurBuffer, mBlurMat, 2);
            RenderTexture.ReleaseTemporary(renderBuffer);
            renderBuffer = blurBuffer;

            // The result is copied back to the destination, which in OnRenderImage is the same
            // outline texture as the source.
            Graphics.Blit(renderBuffer, destination);

            RenderTexture.ReleaseTemporary(renderBuffer);
        }
    }
}
