/*
 * Sets the shadow casting mode of every MeshRenderer under Targets when any collider enters this
 * object's trigger, and a second mode when any collider leaves it. Renderers are gathered once in
 * Awake, so renderers added later are not affected.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;
using UnityEngine.Rendering;

namespace RENSAREN.UnityCommons.LevelDesignScripts {
    [IgnoreForCoverage]
    public class ChangeCastShadowsOnTrigger : MonoBehaviour {
        public GameObject[] Targets;
        public ShadowCastingMode ShadowCastingOnTriggerEnter = ShadowCastingMode.ShadowsOnly;
        public ShadowCastingMode ShadowCastingOnTriggerExit = ShadowCastingMode.On;

        /// <summary>
        /// Filled in Awake with the renderers of all Targets and their children. A renderer under
        /// two targets appears twice, which only repeats the same assignment.
        /// </summary>
        private readonly List<MeshRenderer> mMeshRenderer = new List<MeshRenderer>();


        private void Awake() {
            foreach (var target in Targets) {
                foreach (var meshRenderer in target.GetComponentsInChildren<MeshRenderer>()) {
                    mMeshRenderer.Add(meshRenderer);
                }
            }
        }


        /// <summary>
        /// No count of colliders inside is kept: the first exit applies the exit mode even while
        /// another collider is still inside.
        /// </summary>
        private void OnTriggerEnter(Collider other) {
            SetShadowCastingMode(ShadowCastingOnTriggerEnter);
        }

        private void SetShadowCastingMode(ShadowCastingMode shadowCastingMode) {
            foreach (var meshRenderer in mMeshRenderer) {
                meshRenderer.shadowCastingMode = shadowCastingMode;
            }
        }

        private void OnTriggerExit(Collider other) {
            SetShadowCastingMode(ShadowCastingOnTriggerExit);
        }
    }
}
