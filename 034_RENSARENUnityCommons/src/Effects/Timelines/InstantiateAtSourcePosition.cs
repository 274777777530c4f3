/*
 * Spawns Prefab at the source's world position plus Offset, with identity rotation, and finishes
 * at once. The instance is not parented and lives until OnDestroy destroys its first renderer's
 * materials and then the instance.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    public class InstantiateAtSourcePosition : AVisualEffect {
        public GameObject Prefab;
        public Vector3 Offset;

        private GameObject mInstance;

        protected override void Execute() {
            if (Prefab != null) {
                // The position is read once at spawn; later movement of the source does not move
                // the instance.
                mInstance = Instantiate(Prefab, VisualEffectParameters.Source.WorldPosition + Offset, Quaternion.identity);
            }
            else {
                Debug.LogWarning($"{OwningTimeline} / {nameof(InstantiateAtSourcePosition)}: Prefab is null!");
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
