/*
 * Turns animation event names into foley sound triggers on one GameObject. A plain step always
 * plays. Left and right steps play only when the foot differs from the last one heard, and a reset
 * event forgets the last foot.
 */
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using RENSAREN.UnityCommons.Audio;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    public class FootstepAnimationSoundSubscriber : IAnimationEventsSubscriber
    {
        private readonly IBattleAudioManager mAudioManager;
        private readonly GameObject mGameObject;
        private string mLastStep;

        public FootstepAnimationSoundSubscriber(IBattleAudioManager audioManager, GameObject gameObject)
        {
            mAudioManager = audioManager;
            mGameObject = gameObject;
        }

        /// <summary>
        /// Event names not matched by the cases below are ignored.
        /// </summary>
        public void ProcessEvent(string eventName)
        {
            switch (eventName)
            {
                case "resetStep": ResetSteps();  return;
                case "step": PlayStep(); return;
                case "stepL":
                case "stepR": ProcessStep(eventName); return;
            }
        }

        private void PlayStep()
        {
            mAudioManager.Trigger(mGameObject, AudioParameters.play_foley);
        }

        private void ProcessStep(string eventName)
        {
            // Example: stepL, stepL, stepR plays two sounds, because the second stepL matches
            // mLastStep and is skipped. The first foot step after construction or reset always
            // plays, since mLastStep is then null or empty.
            if (mLastStep != eventName)
            {
                mLastStep = eventName;
                PlayStep();
            }
        }

        private void ResetSteps()
        {
            mLastStep = string.Empty;
        }
    }
}
