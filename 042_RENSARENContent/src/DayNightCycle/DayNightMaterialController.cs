/*
 * Tints a particle system's material by time of day. It uses the snapshots in SnapshotSetup when
 * that is assigned and the component's own list otherwise. Awake takes the renderer's material
 * instance and applies the current time from a VisualDayNightCycleControls in the scene, if one
 * exists.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.DayNightCycle;
using UnityEngine;

namespace RENSAREN.Content.DayNightCycle {
    [System.Serializable]
    [UsedImplicitly]
    public class DayNightMaterialController : MonoBehaviour, IDayNightCycleController {

        public List<MaterialSnapshot> DaytimeSnapshots = new List<MaterialSnapshot>();

        public DayNightMaterialSnapshotSetupScriptableObject SnapshotSetup;
        private Material mMaterial;

        private void Awake()
        {
            var r = GetComponent<ParticleSystem>().GetComponent<ParticleSystemRenderer>();
            // Renderer.material returns a per-renderer copy, which OnDestroy destroys.
            mMaterial = r.material;
        //Material renderer was getting created during some other params changed
            var visuals2DController = GameObject.FindObjectOfType<VisualDayNightCycleControls>();
            if (visuals2DController != null) {
                SetTimeOfDay(visuals2DController.DayOfTime);
            }
        }

        public void SetTimeOfDay(float timeOfDay)
        {
            List<MaterialSnapshot> snapshots;
            // A shared asset, when assigned, overrides the local list.
            if (SnapshotSetup == null) {
                snapshots = DaytimeSnapshots;
            }
            else {
                snapshots = SnapshotSetup.DaytimeSnapshots;
            }
            
            // An empty list leaves the color unchanged.
            if (snapshots.Count <= 0) {
                return;
            }

            if (snapshots.Count == 1) {
                var snapshot = snapshots[0];
                ApplySettings(snapshot.Color);
                return;
            }

            MaterialSnapshot before, after;
            // Lookup's earlier snapshot is written into after and the later one into before, so
            // the lerp below still runs from the earlier color to the later.
            var lerpProgress = DayNightCycleHelper.Lookup(snapshots, timeOfDay, out after, out before);
            ApplySettings(Color.Lerp(after.Color, before.Color, lerpProgress));
        }

        private void ApplySettings(Color color)
        {
            mMaterial.color = color;
            mMaterial.SetColor("_TintColor", color);//for legacy shader
        }

        void OnDestroy() {
            Object.DestroyImmediate(mMaterial);
        }
    }

}
