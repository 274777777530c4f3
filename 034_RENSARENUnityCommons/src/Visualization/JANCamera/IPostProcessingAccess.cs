/*
 * Switches and tunes camera post-processing: depth of field, color lookup table, bloom,
 * anti-aliasing and vignette.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public interface IPostProcessingAccess
    {
        void SetDoFParameters(float aperture, float focallength, float focusdistance);
        void SetLUT(Texture2D lut);
        void SetLUTContribution(float value);
        void EnableDepthOfField(bool enabled);
        void EnableBloom(bool enabled);
        void SetAntiAliasing(bool enabled, int method, int fastAAQualityLevel);
        void SetVignette(bool enabled);
        void SetVignetteColor(Color color);
        void SetVignetteColorTween(bool enabled);
    }
}
