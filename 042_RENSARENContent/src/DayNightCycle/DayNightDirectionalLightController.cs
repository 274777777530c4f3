/*
 * Drives a Light's rotation, intensity and color from timed snapshots. With one snapshot its
 * values are applied directly; with more, each value is interpolated between the earlier and later
 * snapshot using the progress from Lookup.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.DayNightCycle;
using UnityEngine;

namespace RENSAREN.Content.DayNightCycle {
    /// <summary>
    /// Ensures that the Light fetched by the cached Light property is present.
    /// </summary>
    [RequireComponent(typeof(Light))]
    public class DayNightDirectionalLightController : MonoBehaviour, IDayNightCycleController {

        public List<Snapshot> DaytimeSnapshots = new List<Snapshot>();
        [System.NonSerialized]
        private Light mLight;

        private Light Light {
            // Fetched once and cached after the first access.
            get { return mLight != null ? mLight : mLight = GetComponent<Light>(); }
        }

        public void SetTimeOfDay(float timeOfDay) {
            if (DaytimeSnapshots.Count <= 0) {
                return;
            }

            if (DaytimeSnapshots.Count == 1) {
                var snapshot = DaytimeSnapshots[0];
                ApplySettings(snapshot.Direction, snapshot.Intensity, snapshot.Color);
                return;
            }

            Snapshot before, after;
            var lerpProgress = DayNightCycleHelper.Lookup(DaytimeSnapshots, timeOfDay, out before, out after);
            // Quaternion.Lerp returns a normalized rotation, so at progress 0.5 the light points
            // halfway between the two snapshot rotations.
            ApplySettings(Quaternion.Lerp(before.Direction, after.Direction, lerpProgress),
                          Mathf.Lerp(before.Intensity, after.Intensity, lerpProgress),
                          Color.Lerp(before.Color, after.Color, lerpProgress));
        }

        private void ApplySettings(Quaternion direction, float intensity, Color color) {
            transform.rotation = direction;
            Light.intensity = intensity;
            Light.color = color;
        }

        [System.Serializable]
        public class Snapshot : IDayNightCycleSnapshot{
            [Range(0,24)]
            public float Daytime;
            public Quaternion Direction;

            [UsedImplicitly]
            public float Intensity;

            [UsedImplicitly]
            public Color Color;

            float IDayNightCycleSnapshot.Daytime { get { return Daytime; } }

            public Snapshot() {
                
            }
        }

        /// <summary>
        /// Captures the light's current rotation, intensity and color as a new snapshot with
        /// Daytime 0, to be given its hour afterwards.
        /// </summary>
        public Snapshot CreateSnapshot() {
            return new Snapshot() { 
                Daytime = 0
                , Direction = transform.rotation
                , Intensity = Light.intensity
                , Color = Light.color
            };
        }
    }
}
