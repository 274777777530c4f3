using Dalvevio.RENSAREN.ServerClientCommons;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.UnityCommons.Effects
{
	using Dalvevio.Core.Compatibility.Annotations.ReSharper;
	using UnityEngine;

	/// <summary>
	/// Timeline effect meant to play a random audio clip; it currently only reports that it is not supported.
	/// </summary>
    [UsedImplicitly]
	internal class PlayRandomSoundEffect : AVisualEffect
	{
        #region Public Fields

        /// <summary>
        /// Array of the audio files that should be played.
        /// </summary>
        [UsedImplicitly]
		public AudioClip[] AudioClips;

        #endregion

        #region Methods

        /// <summary>
        /// Method overriden by the child class for custom execution of the timeline data set.
        /// </summary>
        protected override void Execute()
		{
			// An empty AudioClips array skips straight to finishing.
			if (AudioClips.Length > 0)
			{
                GameObject targetGameObject;

				// The audio object goes on the target when there is one. Otherwise a new child
				// object is created under this effect every time Execute runs.
				if (TargetObjectController != null)
				{
                    targetGameObject = TargetObjectController.GameObject;
				}
				else
				{
					var audioGameObject = new GameObject("EffectAudioSource");
                    audioGameObject.transform.parent = transform;

					targetGameObject = audioGameObject;
				}

                // Random.Range with ints excludes the upper bound, so any index from 0 to Length
                // minus 1 can be picked.
                var clip = AudioClips[UnityEngine.Random.Range(0, AudioClips.Length)];
                RENSAREN.Core.Compatibility.Logging.Logger.Default.Error(string.Format("{0} isn't compatible with new audio system. Please fix!", nameof(PlayRandomSoundEffect)));
            }

            // The effect always finishes right away, whatever the clip count.
            FinishEffect();
        }

        #endregion
    }
}
