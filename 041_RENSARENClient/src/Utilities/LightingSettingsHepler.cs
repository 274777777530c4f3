/*
 * Switches bounce lighting on every active Light in the scene, setting bounceIntensity to 1 when
 * enabled and 0 otherwise.
 */
using UnityEngine;


namespace RENSAREN.Client.Utilities
{
    /// <summary>
    ///     Assists with LightMapping.
    /// </summary>
    public class LightingSettingsHepler
    {
        public void SetPrecomputedRealtimeGiEnabled(bool enabled)
        {
            foreach (var light in Object.FindObjectsOfType<Light>())
            {
                light.bounceIntensity = enabled ? 1 : 0;
            }
        }
    }
}
