/*
 * Picks one clip uniformly from AudioClips and either gives it to the commentator or plays it
 * through SoundManager on the mixer's channel, then reports finished in the same call.
 */
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;
using Debug = System.Diagnostics.Debug;
using Random = UnityEngine.Random;

namespace RENSAREN.Content.Effects
{
	public class PlayRandomSoundEffect2D : MonoBehaviour, IVisualEffect
	{
		public AudioClip[] AudioClips;

        public AudioMixer AudioMixer = new AudioMixer(AudioChannel.ChannelType.Commentator);

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
		{
            if (AudioMixer.ChannelType == AudioChannel.ChannelType.Commentator)
            {
                // Random.Range with int bounds excludes the maximum, so the index stays within
                // 0..Length-1; an empty array throws on indexing.
                CommentatorFactory.Instance.Speak(AudioClips[Random.Range(0, AudioClips.Length)], 0, 0);
            }
            else
            {
                SoundManager.PlaySound(AudioClips[Random.Range(0, AudioClips.Length)], AudioMixer);
            }

            owningTimeline.EffectFinished(this);
		}

	    /// <summary>
	    /// Nothing to reset, because the effect finishes inside Execute.
	    /// </summary>
	    public void ResetAndDeactivate()
	    {
	    }
	}
}
