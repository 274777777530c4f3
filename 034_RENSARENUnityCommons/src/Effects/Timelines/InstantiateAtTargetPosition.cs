/*
 * Spawns Prefab at the stored TargetWorldPosition plus Offset, with identity rotation, and
 * finishes at once. The position is the value in the parameters, not the live target entity's
 * position. OnDestroy destroys the first renderer's materials and then the instance.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    public class InstantiateAtTargetPosition : AVisualEffect {
        public GameObject Prefab;
        public Vector3 Offset;

        private GameObject mInstance;

        protected override void Execute() {
            if (Prefab != null) {
                mInstance = Instantiate(Prefab, VisualEffectParameters.TargetWorldPosition + Offset, Quaternion.identity);
            }
            else {
                Debug.LogWarning($"{OwningTimeline} / {nameof(InstantiateAtTargetPosition)}: Prefab is null!");
            }

            FinishEffect();
        }

        private void OnDestroy() {
            if (mInstance != null) {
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
