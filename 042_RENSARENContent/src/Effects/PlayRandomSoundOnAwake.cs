/*
 * On Start, plays one clip chosen at random from AudioClips, sending it to the commentator when
 * the mixer uses the commentator channel and to SoundManager otherwise.
 */
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Audio;
using UnityEngine;


namespace RENSAREN.Content.Effects
{
    public class PlayRandomSoundOnAwake : MonoBehaviour
    {
        public AudioClip[] AudioClips;
        public AudioMixer AudioMixer = new AudioMixer( AudioChannel.ChannelType.Commentator );

        public void Start()
        {
            // An empty array plays nothing.
            if( AudioClips.Length == 0 )
                return;

            // The integer Random.Range excludes its upper bound, so with four clips the index is 0
            // to 3.
            var audioClip = AudioClips[Random.Range( 0, AudioClips.Length )];

            if( AudioMixer.ChannelType == AudioChannel.ChannelType.Commentator )
                CommentatorFactory.Instance.Speak(audioClip, 0, 0);
            else
                SoundManager.PlaySound( audioClip, AudioMixer );
        }
    }
}
