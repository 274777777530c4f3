// Stand-in for Unity's Post Processing Stack (v1, UnityEngine.PostProcessing): the behaviour on a
// camera that renders the effects of its profile, and the profile's models of the effects the game
// sets (anti-aliasing, depth of field, bloom, user LUT, vignette), each switched on or off and
// holding its settings. Nothing renders; only what the game sets is held.
using System;

namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }

    public class PostProcessingProfile : ScriptableObject
    {
        public AntialiasingModel antialiasing = new AntialiasingModel();
        public DepthOfFieldModel depthOfField = new DepthOfFieldModel();
        public BloomModel bloom = new BloomModel();
        public UserLutModel userLut = new UserLutModel();
        public VignetteModel vignette = new VignetteModel();
    }

    [Serializable]
    public abstract class PostProcessingModel
    {
        public bool enabled { get; set; }
    }

    [Serializable]
    public class AntialiasingModel : PostProcessingModel
    {
        public enum Method { Fxaa, Taa }
        public enum FxaaPreset { ExtremePerformance, Performance, Default, Quality, ExtremeQuality }

        [Serializable]
        public struct FxaaSettings { public FxaaPreset preset; }

        [Serializable]
        public struct Settings { public Method method; public FxaaSettings fxaaSettings; }

        public Settings settings { get; set; }
    }

    [Serializable]
    public class DepthOfFieldModel : PostProcessingModel
    {
        [Serializable]
        public struct Settings { public float focusDistance; public float aperture; public float focalLength; }

        public Settings settings { get; set; }
    }

    [Serializable]
    public class BloomModel : PostProcessingModel
    {
    }

    [Serializable]
    public class UserLutModel : PostProcessingModel
    {
        [Serializable]
        public struct Settings { public Texture2D lut; public float contribution; }

        public Settings settings { get; set; }
    }

    [Serializable]
    public class VignetteModel : PostProcessingModel
    {
        [Serializable]
        public struct Settings { public Color color; }

        public Settings settings { get; set; }
    }
}
