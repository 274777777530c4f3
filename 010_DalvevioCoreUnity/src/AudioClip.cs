using Dalvevio.Core.Unity.Interfaces;

namespace Dalvevio.Core.Unity
{
    /// <summary>
    /// Adapts an engine audio clip to IAudioClip; a null clip is never ready to play.
    /// </summary>
    public sealed class AudioClip : IAudioClip
    {
        private readonly UnityEngine.AudioClip mAudioClip;

        public AudioClip(UnityEngine.AudioClip audioClip)
        {
            mAudioClip = audioClip;
        }

        public bool IsReadyToPlay
        {
            get { return mAudioClip != null && mAudioClip.isReadyToPlay; }
        }

        public UnityEngine.AudioClip EngineObject
        {
            get { return mAudioClip; }
        }
    }
}
