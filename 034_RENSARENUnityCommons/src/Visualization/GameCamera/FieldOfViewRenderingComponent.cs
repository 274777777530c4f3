/*
 * Draws the fog of war as a full-screen image effect on a camera. SetGridSize must run first: it
 * finds or adds a fog generator on the same game object, sizes the generator, creates a matching
 * InnerTexture and enables the component. SetCell then forwards each cell's visibility to the
 * generator and marks the texture dirty. In OnRenderImage, pending colors are uploaded once, the
 * camera's frustum corner rays and the fog parameters are handed to the material, and the source
 * image is blitted through it.
 */
namespace RENSAREN.UnityCommons.Visualization.GameCamera
{
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.Core.Compatibility.Coverage;
    using RENSAREN.Core.Compatibility.Logging;
    using RENSAREN.Core.Compatibility.Math;
    using RENSAREN.UnityCommons.PostProcessingEffects;
    using UnityEngine;
    using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

    [IgnoreForCoverage]
    public class FieldOfViewRenderingComponent : PostEffectsBase, IFieldOfViewRenderer
    {
        #region Fields

        [UsedImplicitly]
        public int FovPostProcessorPasses = 2;

        [UsedImplicitly]
        public float MaxHeight = 999f;

        [UsedImplicitly]
        public float MinHeight = -999f;

        [HideInInspector]
        public Shader FogShader;

        [HideInInspector]
        public Texture2D InnerTexture;

        private Material mFogMaterial;

        private AFogOfWarGenerator mGenerator;

        private Vector4 mGridVector;

        private bool mIsDirty;

        private int mTextureHeight;

        private int mTextureWidth;

        #endregion

        #region Properties
        /// <summary>
        /// Explicit interface member that forwards to Behaviour.enabled, so interface callers
        /// toggle the same flag that SetCell checks.
        /// </summary>
        bool IFieldOfViewRenderer.enabled
        {
            get { return base.enabled; }
            set { base.enabled = value; }
        }

        #endregion

        #region Methods

        public void SetGridSize(int width, int height, IGameworldInstance gameworldInstance)
        {
            // An existing generator component on the object wins; otherwise the pattern generator
            // with four texels per cell is added.
            this.mGenerator = this.GetComponent<AFogOfWarGenerator>();
            if (this.mGenerator == null)
            {
                //default added, theoretically could be overridden by optional other components extending from fow generator
                this.mGenerator = this.gameObject.AddComponent<RiotFogOfWarGenerator>();
            }

            this.mGenerator.Initialize(width, height, gameworldInstance);

            // The texture size mirrors the generator's own. A 64 x 32 grid at 4 pixels per cell
            // gives 256 x 128, which matches the length of TextureColors that ApplyChanges
            // uploads.
            this.mTextureWidth = width * this.mGenerator.PixelsPerCell;
            this.mTextureHeight = height * this.mGenerator.PixelsPerCell;

            // Enabling here lifts the block set in Awake, so SetCell starts accepting updates.
            this.enabled = true;
            Logger.Debug.Info(string.Format("[FieldOfViewRenderingComponent] Creating InnerTexture for {0}x{1} {2}", this.mTextureWidth, this.mTextureHeight, this.mGenerator.TextureFilterMode));

            this.InnerTexture = new Texture2D(this.mTextureWidth, this.mTextureHeight, TextureFormat.RGB24, false)
                                {
                                    wrapMode = TextureWrapMode.Clamp, 
                                    filterMode = this.mGenerator.TextureFilterMode
                                };

            // Vector used by the Fog of War Shader to convert grid/world space into texture (aka UV) space
            this.mGridVector = new Vector4(1f / width, 1f / height, 0f, 0f);
            // Makes the first rendered frame upload the generator's initial colors.
            this.mIsDirty = true;
        }

        /// <summary>
        /// Rejects coordinates outside the grid size, which is the texture size divided by the
        /// pixels per cell.
        /// </summary>
        public void SetCell(IntVector2D cell, bool isVisible, bool wasOnceSeen)
        {
            // Awake disables the component, so any call made before SetGridSize ends here.
            if (!this.enabled)
            {
                Logger.Debug.Warning("[FieldOfViewRenderingComponent] Innertexture in FieldOfViewRenderingComponent not set!");
                return;
            }

            var x = cell.X;
            var y = cell.Y;

            // The divisions give back the grid width and height. Negative or too-large cells are
            // dropped silently.
            if ((x < 0) || (x >= this.mTextureWidth / this.mGenerator.PixelsPerCell) || (y < 0) || (y >= this.mTextureHeight / this.mGenerator.PixelsPerCell))
            {
                return;
            }

            this.mGenerator.UpdateVisibility(x, y, isVisible, wasOnceSeen);
            this.mIsDirty = true;
        }

        [UsedImplicitly]
        private void Awake()
        {
            this.FogShader = Shader.Find("CH/PostProcessing/FogOfWar");
            // Stays disabled until SetGridSize has created the generator and the texture.
            this.enabled = false;
        }

        private void ApplyChanges()
        {
            // Several SetCell calls between frames are batched into one texture upload.
            if (!this.mIsDirty)
            {
                return;
            }

            this.mIsDirty = false;
            this.mGenerator.UpdateTiles();
            // SetPixels takes the colors row after row, the same layout as the generator's
            // CalculateIndex. Apply then pushes them to the GPU.
            this.InnerTexture.SetPixels(this.mGenerator.TextureColors);
            this.InnerTexture.Apply();
        }

        /// <summary>
        /// Builds mFogMaterial from FogShader through the base helper, passing the current material
        /// in. When support is lacking, ReportAutoDisable runs and false is returned.
        /// </summary>
        protected override bool CheckResources()
        {
            this.CheckSupport(true);

            this.mFogMaterial = this.CheckShaderAndCreateMaterial(this.FogShader, this.mFogMaterial);

            if (!this.isSupported)
            {
                this.ReportAutoDisable();
            }

            return this.isSupported;
        }

        [UsedImplicitly]
        private void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Nothing is drawn until SetGridSize has created the texture.
            if (this.InnerTexture == null)
            {
                return;
            }

            this.ApplyChanges();

            var cam = this.GetComponent<Camera>();
            var cameraTransform = cam.transform;

            var camNear = cam.nearClipPlane;
            var camFar = cam.farClipPlane;
            var camFov = cam.fieldOfView;
            var camAspect = cam.aspect;

            var frustumCorners = Matrix4x4.identity;

            var fovWHalf = camFov * 0.5f;
            // Half of the vertical field of view. For example, 60 degrees gives tan 30° ≈ 0.577,
            // so with a near plane of 0.3 the upward offset is about 0.173 units and the sideways
            // offset is that times the aspect.
            var tanFov = Mathf.Tan(fovWHalf * Mathf.Deg2Rad);

            var toRight = cameraTransform.right * camNear * tanFov * camAspect;
            var toTop = cameraTransform.up * camNear * tanFov;

            var v3T = cameraTransform.forward * camNear;

            var topLeft = (v3T - toRight + toTop);
            // Length of the corner ray scaled from the near plane out to the far plane. All four
            // corners share this length because they sit symmetrically around the forward axis.
            var camScale = topLeft.magnitude * camFar / camNear;

            topLeft.Normalize();
            topLeft *= camScale;

            var topRight = (v3T + toRight + toTop);
            topRight.Normalize();
            topRight *= camScale;

            var bottomRight = (v3T + toRight - toTop);
            bottomRight.Normalize();
            bottomRight *= camScale;

            var bottomLeft = (v3T - toRight - toTop);
            bottomLeft.Normalize();
            bottomLeft *= camScale;

            // These rows are camera-relative direction vectors, not positions; _CameraWS below
            // supplies the origin.
            frustumCorners.SetRow(0, topLeft);
            frustumCorners.SetRow(1, topRight);
            frustumCorners.SetRow(2, bottomLeft);
            frustumCorners.SetRow(3, bottomRight);

            this.mFogMaterial.SetMatrix("_FrustumCornersWS", frustumCorners);
            this.mFogMaterial.SetVector("_CameraWS", cameraTransform.position);
            this.mFogMaterial.SetTexture("_FogMap", this.InnerTexture);
            // Grid-to-UV scale from SetGridSize: on a 64-cell-wide grid, x = 32 maps to u = 0.5.
            this.mFogMaterial.SetVector("_FogUV", this.mGridVector);
            this.mFogMaterial.SetFloat("_MinHeight", this.MinHeight);
            this.mFogMaterial.SetFloat("_MaxHeight", this.MaxHeight);
            this.mFogMaterial.SetVector("_FogTextureSize", new Vector2(this.mTextureWidth, this.mTextureHeight));

            Graphics.Blit(source, destination, this.mFogMaterial, 0);
        }

        #endregion
    }
}
