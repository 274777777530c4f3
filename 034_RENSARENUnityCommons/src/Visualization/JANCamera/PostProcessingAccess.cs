using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;
using UnityEngine.PostProcessing;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    /// <summary>
    /// Sits on a camera beside its post-processing behaviour and sets the effects of that
    /// behaviour's profile. While the vignette colour tween is on, the vignette swings from its
    /// colour to TweenColor and back; turning the tween off gives it its colour again.
    /// </summary>
    [IgnoreForCoverage]
    [RequireComponent(typeof(PostProcessingBehaviour))]
    public class PostProcessingAccess : MonoBehaviour, IPostProcessingAccess
    {
        public Color TweenColor = Color.red;
        /// <summary>
        /// Seconds of one swing from the vignette colour to TweenColor.
        /// </summary>
        public float TweenDuration = 1f;

        private PostProcessingProfile mProfile;
        private Color mVignetteColor;
        private bool mVignetteColorTween;
        private float mTweenTime;

        /// <summary>
        /// The behaviour's profile, read on first use; a behaviour without one is given an empty
        /// profile.
        /// </summary>
        private PostProcessingProfile Profile
        {
            get
            {
                if (mProfile == null)
                {
                    var behaviour = GetComponent<PostProcessingBehaviour>();
                    mProfile = behaviour.profile ?? (behaviour.profile = ScriptableObject.CreateInstance<PostProcessingProfile>());
                }
                return mProfile;
            }
        }

        public void SetDoFParameters(float aperture, float focallength, float focusdistance)
        {
            var settings = Profile.depthOfField.settings;
            settings.aperture = aperture;
            settings.focalLength = focallength;
            settings.focusDistance = focusdistance;
            Profile.depthOfField.settings = settings;
        }

        public void SetLUT(Texture2D lut)
        {
            var settings = Profile.userLut.settings;
            settings.lut = lut;
            Profile.userLut.settings = settings;
        }

        public void SetLUTContribution(float value)
        {
            var settings = Profile.userLut.settings;
            settings.contribution = value;
            Profile.userLut.settings = settings;
        }

        public void EnableDepthOfField(bool enabled)
        {
            Profile.depthOfField.enabled = enabled;
        }

        public void EnableBloom(bool enabled)
        {
            Profile.bloom.enabled = enabled;
        }

        /// <summary>
        /// The method is the profile's anti-aliasing method by number (0 fast, 1 temporal), the
        /// quality level the preset of the fast one by number.
        /// </summary>
        public void SetAntiAliasing(bool enabled, int method, int fastAAQualityLevel)
        {
            var settings = Profile.antialiasing.settings;
            settings.method = (AntialiasingModel.Method)method;
            settings.fxaaSettings.preset = (AntialiasingModel.FxaaPreset)fastAAQualityLevel;
            Profile.antialiasing.settings = settings;
            Profile.antialiasing.enabled = enabled;
        }

        public void SetVignette(bool enabled)
        {
            Profile.vignette.enabled = enabled;
        }

        /// <summary>
        /// A running tween swings from the new colour on its next frame.
        /// </summary>
        public void SetVignetteColor(Color color)
        {
            mVignetteColor = color;
            ApplyVignetteColor(color);
        }

        /// <summary>
        /// The tween starts from the vignette's colour at the time; turning on a running tween
        /// leaves it where it is.
        /// </summary>
        public void SetVignetteColorTween(bool enabled)
        {
            if (enabled == mVignetteColorTween)
            {
                return;
            }
            if (enabled)
            {
                mVignetteColor = Profile.vignette.settings.color;
                mTweenTime = 0f;
            }
            else
            {
                ApplyVignetteColor(mVignetteColor);
            }
            mVignetteColorTween = enabled;
        }

        private void Update()
        {
            if (!mVignetteColorTween)
            {
                return;
            }
            mTweenTime += Time.deltaTime;
            ApplyVignetteColor(Color.Lerp(mVignetteColor, TweenColor, Mathf.PingPong(mTweenTime, TweenDuration) / TweenDuration));
        }

        private void ApplyVignetteColor(Color color)
        {
            var settings = Profile.vignette.settings;
            settings.color = color;
            Profile.vignette.settings = settings;
        }
    }
}
