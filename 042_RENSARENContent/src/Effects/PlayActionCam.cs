/*
 * Places an animated camera rig at the source and starts an action animation. Execute sets the
 * Animator's Action integer to AnimationId, copies the source's position and rotation, and stores
 * the first child camera's field of view. It then reports finished at once, but Update keeps
 * running until ResetAndDeactivate. Each frame, the camera parent's x scale controls the field of
 * view.
 */
namespace RENSAREN.Content.Effects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalvevio.Unity.Timelines.Interfaces;
    using UnityCommons.Effects;
    using UnityCommons.Interfaces.Visualization;
    using UnityEngine;

    [RequireComponent(typeof(Animator))]
    public class PlayActionCam : MonoBehaviour, IVisualEffect
    {
        public int AnimationId = 1;

        private bool mIsPlaying;
        private ITimeline mOwningTimeline;

        private GameObject mSource;
        private IEnumerable<GameObject> mTargets;

        private float mDefaultCamFoV;
        private Camera mCamera;
        private Animator mAnimator;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            this.mOwningTimeline = owningTimeline;
            this.mAnimator = GetComponent<Animator>();

            VisualActivityParameters parameters = programmingEnvironment.ToParameters();
            this.mSource = parameters.Source.GameObject;

            this.mTargets = parameters.Targets.Select(t => t.GameObject);
            this.mAnimator.SetInteger("Action", AnimationId);

            this.mAnimator.transform.position  = this.mSource.transform.position;
            this.mAnimator.transform.rotation  = this.mSource.transform.rotation;

            // Inactive cameras are included in the search. First throws if this object has no
            // camera at all.
            this.mCamera = GetComponentsInChildren<Camera>(true).First();
            this.mDefaultCamFoV = this.mCamera.fieldOfView;

            this.mIsPlaying = true;
            // The timeline is told the effect finished straight away, while the field-of-view
            // updates carry on.
            this.mOwningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
            mIsPlaying = false;
        }

        private void Update()
        {
            if(false == this.mIsPlaying)
                return;

            Transform camP = this.mCamera.transform.parent;

            if(camP != null)
                this.mCamera.fieldOfView = camP.localScale.x > 1f ? camP.localScale.x : this.mDefaultCamFoV;           
        }
    }
}
