/*
 * Plays an intro camera animation found in the scene and hands the view back when it ends. Execute
 * locates the IntroCamContainer, gathers its animator, camera, sound, event handler and finish
 * notifier, and then switches rendering from the main camera to the intro camera. The effect ends
 * when OnAnimationFinished is raised or a needed component is missing, and FinishEffect then
 * restores the main camera and notifies the timeline. While it runs, animation events arrive in
 * ProcessEvent and become tutorial triggers, and ResetAndDeactivate undoes the subscriptions that
 * Execute made.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Effects;
using RENSAREN.Content.Utilities;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using UnityEngine;
using Log = RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Content.Effects
{
    public class IntroCameraPlayer : AIntroCameraPlayer, IVisualEffect, IAnimationEventSubscriber
    {
        private ITimeline mOwningTimeline;

        private Camera mIntroCamera;
        private PlayRandomSoundOnAwake mSoundOnAwake;
        private AnimationFinishedTriggerDelegator mAnimationFinishedTriggerDelegator;
        private CharacterEventHandler mEventHandler;
        private AnimationEventTutorialTriggers mEventsToTriggers;
        private ITriggerableElement mTutorialSystem;
        private Camera mMainCamera;

        private void Awake()
        {
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;

            // The lookup runs on every Execute, so the scene is searched again each time the
            // effect plays.
            FindMembers();

            if (mSoundOnAwake != null)
            {
                mSoundOnAwake.enabled = true;
            }

            // Animation events are routed only when both the handler and the event-to-trigger map
            // exist. ResetAndDeactivate checks the same pair before it unsubscribes, so subscribe
            // and unsubscribe stay matched.
            if (mEventHandler != null && mEventsToTriggers != null)
            {
                mTutorialSystem = EffectHelper.ToParameters(programmingEnvironment).TutoríalSystem;
                mEventHandler.SubscribeToAnimationEvents(this);
            }
            EnableCam("Execute");
        }

        private void EnableCam(string source)
        {
            // The intro camera and the inherited mAnimator are switched on only together, and if
            // either is missing the effect ends at once.
            if (mAnimator != null)
            {
                if (mIntroCamera != null)
                {
                    mIntroCamera.enabled = true;
                    mAnimator.enabled = true;
                }
                else
                {
                    Log.Logger.Error("IntroCameraPlayer.EnableCam(): Camera Component is null. Killing timeline.");
                    FinishEffect();
                }

                // The main camera is turned off only when an intro camera exists and has just been
                // enabled.
                if (mMainCamera != null && mIntroCamera != null)
                {
                    mMainCamera.enabled = false;
                }
            }
            else
            {
                Log.Logger.Error("IntroCameraPlayer.EnableCam(): Animator Component is null. Killing timeline.");
                FinishEffect();
            }
        }

        private void FindMembers()
        {
            // FindObjectsOfType scans the active scene objects. The Transform whose name starts
            // with IntroCamContainer becomes the root for every other lookup except the main
            // camera.
            Transform introCamBase = Object.FindObjectsOfType<Transform>().FirstOrDefaultAotCompatible(c => c.name.StartsWith("IntroCamContainer"));

            if (introCamBase != null)
            {
                mAnimator = introCamBase.GetComponentInChildren<Animator>();
                if (mAnimator == null)
                    Log.Logger.Error("IntroCameraPlayer.FindMembers(): Could not find Animator Component in IntroCamContainer.");

                mIntroCamera = introCamBase.GetComponentInChildren<Camera>();
                if (mIntroCamera == null)
                    Log.Logger.Error("IntroCameraPlayerFindMembers(): Could not find Camera Component in IntroCamContainer.");

                GameObject mainCamObj = GameObject.FindGameObjectWithTag("MainCamera");

                if (mainCamObj == null)
                {
                    Log.Logger.Error("MainCamera gameobject couldn't be found.");
                }
                else
                {
                    mMainCamera = mainCamObj.GetComponent<Camera>();
                    if (mMainCamera == null)
                    {
                        Log.Logger.Error("Couldn't find main camera on gameObject tagged MainCamera");
                    }
                }

                mSoundOnAwake = introCamBase.GetComponentInChildren<PlayRandomSoundOnAwake>();
                if (mSoundOnAwake == null)
                    Log.Logger.Info("IntroCameraPlayerFindMembers: Could not find Sound Component in IntroCamContainer.");

                mEventHandler = introCamBase.GetComponentsInChildren<CharacterEventHandler>(true).FirstOrDefaultAotCompatible();
                mEventsToTriggers = introCamBase.GetComponentsInChildren<AnimationEventTutorialTriggers>(true).FirstOrDefaultAotCompatible();

                mAnimationFinishedTriggerDelegator = introCamBase.GetComponentInChildren<AnimationFinishedTriggerDelegator>();
                // FinishEffect is added on each Execute and removed in ResetAndDeactivate, so
                // ResetAndDeactivate must run before the next Execute or the handler is attached
                // twice.
                if (mAnimationFinishedTriggerDelegator != null)
                    mAnimationFinishedTriggerDelegator.OnAnimationFinished += FinishEffect;
                else
                    Log.Logger.Error("IntroCameraPlayer.FindMembers(): Could not find AnimationFinishedTriggerDelegator in IntroCamContainer.");

            }
            else
            {
                // Without a container there is nothing to play, so the effect finishes right away.
                FinishEffect();
            }
        }

        /// <summary>
        /// Releases what Execute attached: the event subscription, the intro camera and the finish
        /// handler. The main camera is restored by FinishEffect, not here.
        /// </summary>
        public void ResetAndDeactivate()
        {
            if (mEventHandler != null && mEventsToTriggers != null)
            {
                mEventHandler.Unsubscribe(this);
            }
            if (mIntroCamera != null)
                mIntroCamera.enabled = false;
            if (mAnimationFinishedTriggerDelegator != null)
                mAnimationFinishedTriggerDelegator.OnAnimationFinished -= FinishEffect;
        }


        /// <summary>
        /// This is reached from the finish event or from the missing-component paths.
        /// </summary>
        private void FinishEffect()
        {
            if (mIntroCamera != null)
                mIntroCamera.enabled = false;
            if (mMainCamera != null)
                mMainCamera.enabled = true;

            mOwningTimeline.EffectFinished(this);
            Log.Logger.Info("IntroCameraPlayer: FinishEffect");
        }

        /// <summary>
        /// Maps an animation event name to a tutorial trigger id, and names without an entry are
        /// ignored. This subscription is made only when mEventsToTriggers is set, so the map is
        /// present when events arrive this way.
        /// </summary>
        public void ProcessEvent(string eventName)
        {
            ulong tutorialTriggerGuid;
            if (mEventsToTriggers.TryGet(eventName, out tutorialTriggerGuid))
            {
                mTutorialSystem.Fire(tutorialTriggerGuid);
            }                        
        }

        public void UnSubScribe()
        {
        }
    }
}
