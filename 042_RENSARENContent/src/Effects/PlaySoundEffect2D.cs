/*
 * Plays a clip without a position, via the commentator or through SoundManager on the mixer's
 * channel, and reports the effect finished at once.
 */
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class PlaySoundEffect2D : MonoBehaviour, IVisualEffect
    {
        public AudioClip AudioClip;

        public AudioMixer AudioMixer = new AudioMixer(AudioChannel.ChannelType.Commentator);

        #region IVisualEffect Members

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {

            if (AudioMixer.ChannelType == AudioChannel.ChannelType.Commentator)
                Dalvevio.Unity.Audio.CommentatorFactory.Instance.Speak(AudioClip, 0, 0);
            else
                Dalvevio.Unity.Audio.SoundManager.PlaySound(AudioClip, AudioMixer);
            // Reported in the same call, without waiting for the clip to end.
            owningTimeline.EffectFinished(this);
        }


        /// <summary>
        /// No playback state is stored, so there is nothing to reset.
        /// </summary>
        public void ResetAndDeactivate()
        {

        }

        #endregion
    }
}
