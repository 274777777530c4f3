/*
 * Creates an empty GameObject named AudioSource, placed at the controller or halfway between
 * source and target, and logs an error about the audio system. Until Duration seconds of game time
 * pass, Update sets the volume from VolumeCurve on normalised time whenever that object carries an
 * AudioSource component. After that it destroys the object and reports completion.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    [UsedImplicitly]
    internal class FadeSoundEffect : AVisualEffect
    {
        [UsedImplicitly] public AudioClip AudioClip;

        [UsedImplicitly] public float Duration;
        private GameObject mAudioTarget;
        private bool mStarted;
        private float mTimer;

        [UsedImplicitly] public bool PositionHalfway;
        [UsedImplicitly] public AnimationCurve VolumeCurve;

        protected override void Execute()
        {
            mStarted = true;
            mTimer = Time.time;

            mAudioTarget = new GameObject("AudioSource");

            if (PositionHalfway)
            {
                Vector3 sourcePos = VisualEffectParameters.Source.GameObject.transform.position;
                Vector3 targetPos = VisualEffectParameters.Target.GameObject.transform.position;
                // Midpoint example: a source at (0, 0, 0) and a target at (4, 0, 2) place the
                // object at (2, 0, 1).
                mAudioTarget.transform.position = (sourcePos + targetPos) * 0.5f;
            }
            else
            {
                mAudioTarget.transform.position = TargetObjectController.GameObject.transform.position;
            }

            Logger.Default.Error($"{nameof(FadeSoundEffect)} isn't compatible with new audio system. Please fix!");
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!mStarted)
                return;

            // Progress is elapsed game time over Duration, so 1.5 s of a 3 s Duration gives 0.5
            // for VolumeCurve.
            float deltaT = (Time.time - mTimer) / Duration;

            if (deltaT >= 1f)
            {
                // The object made in Execute is destroyed before completion is reported.
                Destroy(mAudioTarget);
                mStarted = false;
                OwningTimeline.EffectFinished(this);
                return;
            }

            // Nothing plays until the effect is ported to the new audio system, so the object may
            // carry no AudioSource to fade.
            AudioSource audioSource = mAudioTarget.GetComponent<AudioSource>();
            if (audioSource != null)
                audioSource.volume = VolumeCurve.Evaluate(deltaT);
        }
    }
}
