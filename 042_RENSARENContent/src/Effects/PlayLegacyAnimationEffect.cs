/*
 * Plays a legacy animation clip on AnimTarget, which holds its own child camera, as a cut-in while
 * the scene's main camera rig is switched off. Execute picks the source entity and places
 * AnimTarget at the source's named anchor. It then starts the clip, moves the renderers of the
 * source and targets to another layer, and enables the cut-in camera. Update drives the camera's
 * field of view, can ease AnimTarget toward the anchor, and ends the effect when the clip stops.
 * ResetAndDeactivate undoes these steps, and FinishAnimation also hides AnimTarget and reports to
 * the timeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Timelines;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.Utilities;
using RENSAREN.Content.TechArt;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using static RENSAREN.ServerClientCommons.Interfaces.Gameworld.GameLogicIDs;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class PlayLegacyAnimationEffect : MonoBehaviour, IVisualEffect
    {
        public GameObject AnimTarget;
        public string     AnimClip;
        public string     AnchorName = "anchor_root";
        public bool UseGlobalAnchor;
        public EffectTargetType EffectTargetType;

        [Range(20f, 120f)]
        public float DefaultCamFoV = 60f;

        public bool  EaseCameraMovement = false;
        [Range(0f, 1f)]
        public float EaseAmount         = 0.2f;

        private Camera                               mCamera;
        private ITimeline                            mOwningTimeline;
        private ITimelineEntity                      mSource;
        private IEnumerable<ITimelineEntity>         mTargets;
        private Transform                            mMainCameraTransform;
        private Transform                            mStartParent;
        private bool                                 mHasStartParent;

        private bool mIsPlaying;
        private Transform targetAnchor;

        private void Init()
        {
            // At least one Camera must sit under this object, inactive ones included. An
            // AudioListener is added if the camera lacks one, so sound is still heard while the
            // main camera rig is off.
            mCamera = GetComponentsInChildren<Camera>(true).First();
            var al = mCamera.GetComponent<AudioListener>();
            if (al == null)
                mCamera.gameObject.AddComponent<AudioListener>();
        }

        private void Update()
        {
            if (!mIsPlaying)
                return;

            Transform root = mCamera.transform.parent;
            // The clip can key the parent's x scale to carry a field of view. Any value above 1 is
            // used directly; otherwise DefaultCamFoV applies.
            if (root != null)
                mCamera.fieldOfView = root.localScale.x > 1f ? root.localScale.x : DefaultCamFoV;

            // Each frame keeps EaseAmount of the old position and takes the rest from the anchor.
            // With 0.2, the target closes 80% of the remaining gap per frame.
            if (EaseCameraMovement)
                AnimTarget.transform.position = AnimTarget.transform.position * EaseAmount +
                                                targetAnchor.transform.position * (1f - EaseAmount);

            // The effect ends on the first frame the clip is no longer playing.
            if (!AnimTarget.animation.isPlaying)
                FinishAnimation();
        }

        private void FinishAnimation()
        {
            ResetAndDeactivate();
            AnimTarget.SetActive(false);
            mOwningTimeline.EffectFinished(this);
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            VisualActivityParameters parameters = programmingEnvironment.ToParameters();
            // The query is deferred, so the lambda reads mSource only when enumerated, after the
            // switch below has set it. The current source is thus left out of the targets.
            if (parameters.Targets != null)
                mTargets = parameters.Targets.Where(t => t != mSource);

            // A missing source ends the effect at once, before any camera or layer change.
            if (parameters.Source == null)
            {
                FinishAnimation();
                return;
            }
            switch (EffectTargetType)
            {
                case EffectTargetType.Source:
                    mSource = parameters.Source;
                    break;
                case EffectTargetType.SourceCore:
                    mSource = parameters.GetCoreForTimelineEntity(parameters.Source);
                    break;
                case EffectTargetType.Target:
                    throw new NotImplementedException();
                default:
                    throw new ArgumentOutOfRangeException(String.Format(
                        "The EffectTargetType.{0} is unknown in PlayLegacyAnimationEffects.cs", EffectTargetType));
            }

            Init();

            // With no main camera the effect reports finished at once without playing.
            var mainCam = Camera.main;
            if (mainCam == null)
            {
                FinishAnimation();
                return;
            }
            mMainCameraTransform = mainCam.transform;

            // The whole main camera hierarchy stays disabled for the duration; ResetAndDeactivate
            // enables it again.
            mMainCameraTransform.root.gameObject.SetActive(false);
            AnimTarget.SetActive(true);

            var anchors = mSource.GameObject.GetComponent<CharacterAnchorPoints>();
            targetAnchor = anchors.FindAnchor(AnchorName);
            // The original parent is stored so that attaching to an anchor can be undone on reset.
            mStartParent = AnimTarget.transform.parent;
            mHasStartParent = true;
            // When easing, only the anchor's rotation is copied here, and the position follows in
            // Update. Otherwise AnimTarget is attached to a global anchor or to the source's own
            // anchor.
            if (EaseCameraMovement)
                AnimTarget.transform.rotation = targetAnchor.transform.rotation;
            else if (UseGlobalAnchor)
            {
                anchors.AttachToGlobalAnchor(AnimTarget.transform, AnchorName, true);
                // For a core source, the target is also turned to face along the line from the
                // source's world position to the anchor.
                if (mSource.IsCore)
                {
                    Logger.Info("ActionCamLookAt");
                    Transform anchor = anchors.FindAnchor(AnchorName);
                    AnimTarget.transform.forward = Vector3.Normalize(anchor.transform.position - mSource.WorldPosition.ToVector3()); 
                }
            }                
            else
                anchors.AttachToAnchor(AnimTarget.transform, AnchorName, true, Vector3.zero);

            AnimTarget.animation.CrossFade(AnimClip);

            RenderInSpecialLayer(mSource, true);
            if (mTargets != null)
                mTargets.Apply(target => RenderInSpecialLayer(target, true));

            mCamera.gameObject.SetActive(true);
            mIsPlaying = true;
        }

        public void ResetAndDeactivate()
        {
            mIsPlaying = false;
            if (AnimTarget != null)
            {
                AnimTarget.animation.Stop();
                if (mHasStartParent)
                    AnimTarget.transform.parent = mStartParent;
            }
            RenderInSpecialLayer(mSource, false);
            if(mTargets!=null)
                mTargets.Apply(target => RenderInSpecialLayer(target, false));
            if (mCamera != null)
                mCamera.gameObject.SetActive(false);

            if (mMainCameraTransform != null)
                mMainCameraTransform.root.gameObject.SetActive(true);
        }

        private static void RenderInSpecialLayer(ITimelineEntity target, bool action)
        {
            if (target == null || target.IsCore)
                return;

            GameObject go = target.GameObject;
            Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
            renderers.Apply(r =>
            {
                // Layer 16 is used while the effect plays and 14 after it. Core entities are never
                // moved between layers.
                if (r != null) r.gameObject.layer = (action ? 16 : 14);
            });
        }
    }
}
