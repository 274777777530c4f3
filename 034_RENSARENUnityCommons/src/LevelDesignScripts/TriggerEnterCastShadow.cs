/*
 * Switches the MeshRenderers under Targets to shadows-only while at least one collider marked with
 * TriggersCastShadowChange, on itself or a parent, is inside this trigger, and restores them when
 * the last one leaves. The switching goes through a MeshVisibilityManager, which LateUpdate looks
 * for every frame until one exists, adding one to the TriggerScriptComponent's object if no
 * manager is found.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.Gameplay;
using UnityEngine;
using UnityEngine.Rendering;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [RequireComponent(typeof(Collider))]
    public class TriggerEnterCastShadow : MonoBehaviour
    {
        //Just to get a cleaner reference on the Inspector
        public GameObject[] Targets;
        MeshVisibilityManager mMeshVisibilityManager;
        MeshRenderer[] mRenderers;
        /// <summary>
        /// Count of marked colliders now inside; the renderers are switched only when it moves
        /// between 0 and 1.
        /// </summary>
        int mUnitsInside;

        void Start()
        {
            // Flattens the renderers of all targets and their children into one array, collected
            // once at start.
            mRenderers = Targets.SelectMany(t => t.GetComponentsInChildren<MeshRenderer>()).ToArray();
        }

        [UsedImplicitly]
        void LateUpdate()
        {
            // Unity's bool conversion treats a destroyed manager as missing, so the search starts
            // again if it is removed.
            if (mMeshVisibilityManager)
            {
                return;
            }

            mMeshVisibilityManager = FindObjectOfType<MeshVisibilityManager>();

            if (!mMeshVisibilityManager)
            {
                // If neither component exists, nothing is created and the search repeats next
                // frame.
                var triggerScriptComponent = FindObjectOfType<TriggerScriptComponent>();
                if (triggerScriptComponent)
                {
                    mMeshVisibilityManager = triggerScriptComponent.gameObject.AddComponent<MeshVisibilityManager>();
                }
            }
        }

        void OnTriggerEnter(Collider other)
        {
            // Enter and exit are both ignored until a manager exists. Exits that would take the
            // count below zero are ignored too, so units counted before that are not miscounted.
            if (!mMeshVisibilityManager)
            {
                return;
            }

            // GetComponentInParent checks the entering object itself and then its ancestors.
            if (other.GetComponentInParent<TriggersCastShadowChange>() == null)
            {
                return;
            }

            // Only the first entry switches modes, e.g. two units enter (count 2), one leaves (1,
            // still shadows-only), the second leaves (0, reset).
            if (mUnitsInside == 0)
            {
                foreach (var meshRenderer in mRenderers)
                {
                    mMeshVisibilityManager.ChangeMode(meshRenderer, ShadowCastingMode.ShadowsOnly);
                }
            }

            mUnitsInside++;
        }

        void OnTriggerExit(Collider other)
        {
            if (!mMeshVisibilityManager)
            {
                return;
            }

            if (other.GetComponentInParent<TriggersCastShadowChange>() == null)
            {
                return;
            }

            if (mUnitsInside == 0)
            {
                return;
            }

            mUnitsInside--;
            if (mUnitsInside == 0)
            {
                foreach (var meshRenderer in mRenderers)
                {
                    mMeshVisibilityManager.ResetMode(meshRenderer);
                }
            }
        }
    }
}
