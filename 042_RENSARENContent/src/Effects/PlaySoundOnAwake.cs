/*
 * Plays AudioClip as soon as the component wakes, through the commentator on the commentator
 * channel and otherwise through SoundManager with this game object passed along.
 */
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Audio;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class PlaySoundOnAwake : MonoBehaviour
    {
        public AudioMixer AudioMixer = new AudioMixer( AudioChannel.ChannelType.Commentator );
		public AudioClip AudioClip;

        private void Awake()
        {
            // The mixer defaults to the commentator channel, so unless changed the clip goes to
            // CommentatorFactory.
            if( AudioMixer.ChannelType == AudioChannel.ChannelType.Commentator )
                CommentatorFactory.Instance.Speak( AudioClip, 0, 0 );
            else
                SoundManager.PlaySound( AudioClip, AudioMixer, new Dalvevio.Core.Unity.GameObject(gameObject));
        }
    }
}
