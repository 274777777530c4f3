/*
 * Places Target, or a copy of it, under an anchor of the effect's controller with the given local
 * position, rotation and scale, and can release it back to the world. It then sets Target's active
 * state and reports completion in the same call. ResetAndDeactivate can destroy the placed object
 * and refresh the controller's anchors.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    [UsedImplicitly]
    internal class ParentToAnchorEffect : AVisualEffect
    {
        [UsedImplicitly] public string Anchor = string.Empty;
        [UsedImplicitly] public bool DestroyOnReset = false;
        [UsedImplicitly] public bool DoNotInstantiate = false;
        private GameObject mInstance;
        private IUnityEntityController mUnityCharacterController;
        [UsedImplicitly] public Vector3 PositionOffset = Vector3.zero;
        [UsedImplicitly] public Vector3 RotationOffset = Vector3.zero;
        [UsedImplicitly] public Vector3 Scale = Vector3.one;
        [UsedImplicitly] public bool ReleaseAfterParenting = false;
        [UsedImplicitly] public GameObject Target;
        [UsedImplicitly, SerializeField] public TargetStates TargetState;
        [UsedImplicitly] public bool UpdateCharacterAnchors;

        protected override void Execute()
        {
            // With DoNotInstantiate the scene object itself is moved, and DestroyOnReset then
            // destroys that object rather than a copy.
            mInstance = DoNotInstantiate ? Target : Instantiate(Target);
            
            if (mInstance != null)
            {
                Transform anchor = TargetObjectController.Anchors.Get(Anchor);
                // A missing anchor leaves the instance where it was created, but the active-state
                // step and completion still run.
                if (anchor != null)
                {
                    mInstance.transform.parent = anchor;
                    mInstance.transform.localPosition = PositionOffset;
                    mInstance.transform.localEulerAngles = RotationOffset;
                    mInstance.transform.localScale = Scale;

                    if (ReleaseAfterParenting)
                    {
                        // Clearing the parent keeps the world transform just set, so the object
                        // stays where the anchor put it.
                        mInstance.transform.parent = null;
                    }
                    else
                    {
                        mUnityCharacterController = TargetObjectController;
                        // The controller is stored only in the parented case, so reset refreshes
                        // anchors only when the object stayed attached.
                        mUnityCharacterController?.Anchors.Update();
                    }
                }
            }

            // TargetState acts on the Target field, which is the placed object only with
            // DoNotInstantiate; otherwise the source object changes, not the copy.
            if (TargetState == TargetStates.SetActive)
            {
                Target.SetActive(true);
            }
            else if (TargetState == TargetStates.SetInactive)
            {
                Target.SetActive(false);
            }

            OwningTimeline.EffectFinished(this);
        }

        public override void ResetAndDeactivate()
        {
            // UpdateCharacterAnchors affects only this reset path; Execute refreshes the anchors
            // whenever it leaves the object attached.
            if (DestroyOnReset && Target != null)
            {
                Destroy(mInstance);
                
                if(!ReleaseAfterParenting && UpdateCharacterAnchors && mUnityCharacterController != null)
                    mUnityCharacterController.Anchors.Update();
            }
        }

        public enum TargetStates
        {
            DoNotChange,
            SetActive,
            SetInactive
        }
    }
}
