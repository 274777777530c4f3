/*
 * Lowers a target AudioSource's volume to a fraction of a recorded original volume, either at once
 * or eased over a set time. InitializeDucking must run first to capture that original; until then
 * mOriginalVolume is 0 and both duck calls aim at silence. SetDuckValue and SetDuckDuration set
 * the fraction and time that Duck then uses, and Update drives the easing.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class AudioSourceDucking : MonoBehaviour
    {
        bool mDuck;
        float mDuckDuration;
        float mDuckVolume;
        float mOriginalVolume;
        float mTimeAccum;

        [UsedImplicitly] public bool ShowDebugMessages;
        [UsedImplicitly] public AudioSource TargetAudioSource;

        [UsedImplicitly]
        void OnEnable()
        {
            // Without a target the component disables itself, which stops Update; the public
            // methods can still be called.
            if (TargetAudioSource == null)
            {
                enabled = false;
            }
        }

        [UsedImplicitly]
        public void InitializeDucking()
        {
            mOriginalVolume = TargetAudioSource.volume;
            ShowDebugMessage($"InitializeDucking | mOriginalVolume: {mOriginalVolume}");
        }

        [UsedImplicitly]
        public void SetDuckDuration(float duration)
        {
            ShowDebugMessage($"SetDuckDuration | duration: {duration}");
            mDuckDuration = duration;
        }

        [UsedImplicitly]
        public void SetDuckValue(float volume)
        {
            ShowDebugMessage($"SetDuckValue | volume: {volume}");
            mDuckVolume = volume;
        }

        [UsedImplicitly]
        public void DuckInstantly(float volume)
        {
            ShowDebugMessage($"DuckInstantly | volume: {volume}");
            // Scales the recorded original, not the current volume, e.g. original 0.8 and volume
            // 0.5 give 0.4.
            TargetAudioSource.volume = mOriginalVolume * volume;
        }

        [UsedImplicitly]
        public void Duck()
        {
            ShowDebugMessage("Duck");
            // Restarting the timer lets a new Duck call begin from whatever volume is current.
            mTimeAccum = 0;
            mDuck = true;
        }


        [UsedImplicitly]
        void Update()
        {
            if (!mDuck)
            {
                return;
            }

            mTimeAccum += Time.deltaTime;

            // The start value is the current volume each frame, so the approach eases in;
            // Mathf.Lerp clamps t at 1, so the last frame lands exactly on the target and a zero
            // duration jumps there at once.
            TargetAudioSource.volume = Mathf.Lerp(TargetAudioSource.volume, mOriginalVolume * mDuckVolume, mTimeAccum / mDuckDuration);

            if (mTimeAccum >= mDuckDuration)
            {
                mDuck = false;
            }
        }

        void ShowDebugMessage(string message)
        {
            if (ShowDebugMessages)
            {
                Debug.Log(message);
            }
        }
    }
}
