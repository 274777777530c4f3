/*
 * Loads a GameObject prefab from Resources and attaches it to a named anchor on the target with
 * zero local position and rotation. Context parameters "PrefabPath" and "AnchorName" override the
 * serialized fields when present. The effect finishes in the same call. The spawned instance
 * outlives it until this component is destroyed, when OnDestroy destroys the materials of its
 * first renderer and then the instance.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    public class InstantiateAndAnchorParameterizedEffect : AVisualEffect {
        public string AnchorName;
        public string PrefabPath;

        private GameObject mInstance;

        protected override void Execute() {
            string assetPath = string.Empty;

            if (VisualEffectParameters.Context.TryGetParameter("PrefabPath", out assetPath)) {
                PrefabPath = assetPath;
            }

            string anchorName = string.Empty;

            if (VisualEffectParameters.Context.TryGetParameter("AnchorName", out anchorName)) {
                AnchorName = anchorName;
            }

            // Both values are required; if either is empty nothing is spawned, but the effect
            // still finishes.
            if (!string.IsNullOrEmpty(PrefabPath) && !string.IsNullOrEmpty(AnchorName)) {
                Transform anchor = TargetObjectController.Anchors.Get(AnchorName);
                mInstance = (GameObject) Instantiate(Resources.Load(PrefabPath, typeof(GameObject)));

                mInstance.transform.SetParent(anchor);
                mInstance.transform.localPosition = Vector3.zero;
                mInstance.transform.localEulerAngles = Vector3.zero;
            }

            FinishEffect();
        }

        private void OnDestroy() {
            if (mInstance != null) {
                // Only the first renderer found in the instance hierarchy has its materials
                // destroyed.
                var renderer = mInstance.GetComponentInChildren<Renderer>();

                if (renderer == null) {
                    return;
                }

                foreach (Material material in renderer.materials) {
                    Destroy(material);
                }

                Destroy(mInstance);
            }
        }
    }
}
