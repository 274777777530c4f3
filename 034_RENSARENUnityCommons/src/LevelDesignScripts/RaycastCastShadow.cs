/*
 * Switches meshes to shadows-only while they lie under the screen centre or the mouse cursor, and
 * restores them once neither ray hits them. Every (SkipFrames + 1)th LateUpdate, DoUpdate casts
 * both rays against Layers. Newly hit transforms have their MeshRenderers passed to
 * MeshVisibilityManager.ChangeMode, and transforms hit in the previous pass but not this one get
 * ResetMode. Two hash sets hold the current and previous pass and are swapped every pass. Nothing
 * happens until a MeshVisibilityManager is found or added to the object holding a
 * TriggerScriptComponent.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Gameplay;
using UnityEngine;
using UnityEngine.Rendering;

namespace RENSAREN.UnityCommons.LevelDesignScripts {
    [IgnoreForCoverage]
    public class RaycastCastShadow : MonoBehaviour {
        public bool IncludeChildren = true;
        public Camera Camera;
        /// <summary>
        /// The default mask selects only layer 28.
        /// </summary>
        public LayerMask Layers = 1 << 28;
        public int SkipFrames;

        /// <summary>
        /// Shared hit buffer: RaycastNonAlloc stores at most 100 hits per ray and drops the rest.
        /// </summary>
        private readonly RaycastHit[] mRaycastHits = new RaycastHit[100];
        private readonly List<MeshRenderer> mTempRenderers = new List<MeshRenderer>();
        private int mFrameCounter;
        private HashSet<Transform> mCurrentHits = new HashSet<Transform>();
        private HashSet<Transform> mPreviousHits = new HashSet<Transform>();
        private float mRaycastDistance;
        private MeshVisibilityManager mMeshVisibilityManager;


        [UsedImplicitly]
        private void Start() {
            if (Camera == null) {
                Camera = Camera.main;
            }
            // Read once, so the ray length follows the far clip plane as it was at Start.
            mRaycastDistance = Camera.farClipPlane;
        }

        [UsedImplicitly]
        private void LateUpdate() {
            if (mMeshVisibilityManager == null) {
                mMeshVisibilityManager = FindObjectOfType<MeshVisibilityManager>();
                if (mMeshVisibilityManager == null) {
                    var triggerUnit = FindObjectOfType<TriggerScriptComponent>();
                    if (triggerUnit != null) {
                        mMeshVisibilityManager = triggerUnit.gameObject.AddComponent<MeshVisibilityManager>();
                    }
                    else {
                        return;
                    }
                }
            }

            // With SkipFrames 2 the counter goes 0, 1, 2, so DoUpdate runs every third frame; with
            // 0 it runs every frame.
            if (mFrameCounter >= SkipFrames) {
                mFrameCounter = 0;
                DoUpdate();
            }
            else {
                ++mFrameCounter;
            }
        }


        private void DoUpdate() {
            // The centre ray starts mRaycastDistance behind the camera and Raycast casts it twice
            // that far. With a far plane of 1000 it covers 1000 units behind the camera to 1000 in
            // front, so it also hits objects behind the camera.
            var cameraForward = Camera.transform.forward;
            // check the middle of the screen
            Raycast(Camera.transform.position + -cameraForward * mRaycastDistance, cameraForward);

            // check the mouse position
            var ray = Camera.ScreenPointToRay(UnityEngine.Input.mousePosition);
            Raycast(ray.origin, ray.direction);

            // the parent transform of colliders we did not hit up until now --> reset back to normal
            mPreviousHits.ExceptWith(mCurrentHits);
            // After ExceptWith, mPreviousHits holds only the transforms missed this pass, and
            // their renderers go back through ResetMode.
            foreach (var hit in mPreviousHits) {
                var meshRenderers = GetMeshRenderer(hit);
                foreach (var meshRenderer in meshRenderers) {
                    mMeshVisibilityManager.ResetMode(meshRenderer);
                }
            }
            // Clearing and then swapping makes this pass's set next pass's previous set and leaves
            // an empty set to collect new hits.
            mPreviousHits.Clear();

            // swap the lists
            var temp = mPreviousHits;
            mPreviousHits = mCurrentHits;
            mCurrentHits = temp;
        }

        private void Raycast(Vector3 origin, Vector3 direction) {
            var hits = Physics.RaycastNonAlloc(origin, direction, mRaycastHits, mRaycastDistance * 2f, Layers.value);
            for (var i = 0; i < hits; ++i) {
                var hitInfo = mRaycastHits[i];
                var hitTransform = hitInfo.transform;
                // ChangeMode runs only the first time a transform is seen, not again while it
                // stays hit across passes or when both rays hit it.
                if (!mPreviousHits.Contains(hitTransform) && !mCurrentHits.Contains(hitTransform)) {
                    var meshRenderers = GetMeshRenderer(hitTransform);
                    foreach (var meshRenderer in meshRenderers) {
                        mMeshVisibilityManager.ChangeMode(meshRenderer, ShadowCastingMode.ShadowsOnly);
                    }
                }
                mCurrentHits.Add(hitTransform);
            }
        }

        /// <summary>
        /// Returns the shared mTempRenderers list, refilled on each call, so a caller must finish
        /// iterating before the next call. With IncludeChildren, inactive children are included
        /// too.
        /// </summary>
        private List<MeshRenderer> GetMeshRenderer(Transform t) {
            mTempRenderers.Clear();
            if (IncludeChildren) {
                t.GetComponentsInChildren(true, mTempRenderers);
            }
            else {
                t.GetComponents(mTempRenderers);
            }
            return mTempRenderers;
        }
    }
}
