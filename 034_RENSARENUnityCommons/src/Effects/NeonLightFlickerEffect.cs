using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    /// <summary>
    /// This is a looping flicker driven by one row of a texture, not a timeline effect, so it never
    /// finishes.
    /// </summary>
    [UsedImplicitly]
    [IgnoreForCoverage]
	internal class NeonLightFlickerEffect : MonoBehaviour
    {
        #region Public Fields

        /// <summary>
        /// The duration of the full light sequence (start to finish)
        /// </summary>
        [UsedImplicitly]
		public float Duration;

        /// <summary>
        /// The lights that are affected by this effect.
        /// </summary>
        [UsedImplicitly]
		public Light[] Lights;

        /// <summary>
        /// The meshes that are being switched between diffuse and neon shaders depending on phase.
        /// </summary>
        [UsedImplicitly]
		public MeshRenderer[] MeshRenderers;

        /// <summary>
        /// The texture that is used to drive the animation. (sorry)
        /// </summary>
        [UsedImplicitly]
		public Texture2D Texture;

        #endregion

        #region Private Fields

        /// <summary>
        /// The initial intensitys of the light. Since the values are relative, it is needed to store them when the effect is turned on.
        /// </summary>
        private float[] mStartIntensties;

        /// <summary>
        /// Private field for timer.
        /// </summary>
        private float mTimer;

        /// <summary>
        /// The "neon" shader to be set.
        /// </summary>
        private Shader neonShader;

        #endregion

        #region Methods

        /// <summary>
        /// Unity start method. 
        /// </summary>
        [UsedImplicitly]
		private void Start()
		{
			// The first renderer's starting shader is taken as the neon shader, so MeshRenderers
			// needs at least one entry.
			neonShader = MeshRenderers[0].GetComponent<Renderer>().sharedMaterial.shader;

			mStartIntensties = new float[Lights.Length];

			for (var i = 0; i < Lights.Length; i++)
			{
				// The starting intensities are stored because each frame's texture value scales
				// them instead of replacing them.
				mStartIntensties[i] = Lights[i].intensity;
			}
		}

        #endregion

        /// <summary>
        /// The line in the texture that will be sample from.
        /// </summary>
        [UsedImplicitly]
		public int PatternLine;

        /// <summary>
        /// Unity update method.
        /// </summary>
        [UsedImplicitly]
		private void Update()
		{
			// When a cycle has fully elapsed the timer restarts, so the sampled position keeps
			// repeating over 0..1.
			if (mTimer + Duration < Time.time)
			{
				mTimer = Time.time;
			}

			// The position maps across the texture width. At 0.5 on a 64 pixel wide texture this
			// reads column 32 of PatternLine.
			var intensity = GetIntensity((Time.time - mTimer) / Duration);

			for (var i = 0; i < Lights.Length; i++)
			{
				Lights[i].intensity = mStartIntensties[i] * intensity;
			}

			// Below half intensity the meshes switch to the Diffuse shader, and otherwise back to
			// the neon shader.
			var currentShader = intensity < 0.5f ? Shader.Find("Diffuse") : neonShader;

			foreach (var mRenderer in MeshRenderers)
			{
				// Setting .material creates a per-renderer material instance rather than changing
				// the shared one.
				mRenderer.material.shader = currentShader;
			}
		}

        /// <summary>
        /// Method for finding the right pixel in the texture for the current time
        /// </summary>
        /// <param name="position">The current time of the animation</param>
        /// <returns>The red value of the pixel</returns>
        private float GetIntensity(float position)
		{
			var resolution = Texture.width;

			return Texture.GetPixel(Mathf.FloorToInt((position * resolution)), PatternLine).r;
		}
    }
}
