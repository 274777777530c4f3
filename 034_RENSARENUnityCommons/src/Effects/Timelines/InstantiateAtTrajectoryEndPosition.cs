/*
 * Spawns Prefab at the end cell of the context's TrajectoryResult plus Offset, with identity
 * rotation, and finishes at once. OnDestroy destroys the first renderer's materials and then the
 * instance.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    public class InstantiateAtTrajectoryEndPosition : AVisualEffect {
        public GameObject Prefab;
        public Vector3 Offset;
        private GameObject mInstance;

        protected override void Execute() {
            if (Prefab != null) {
                // The trajectory is read only when a prefab is set, so a missing prefab needs no
                // trajectory in the context.
                TrajectoryResult trajectory = VisualEffectParameters.Context.Get<TrajectoryResult>();

                // The end cell position is converted to a Unity Vector3 before Offset is added.
                mInstance = Instantiate(Prefab, trajectory.EndCellPosition.ToVector3() + Offset, Quaternion.identity);
            }
            else {
                Debug.LogWarning($"{OwningTimeline} / {nameof(InstantiateAtTrajectoryEndPosition)}: Prefab is null!");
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
