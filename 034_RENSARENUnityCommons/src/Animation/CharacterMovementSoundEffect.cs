/*
 * Keeps a movement sound's object inactive except while it plays: Start deactivates it, Update
 * stops and deactivates it once playback ends, and PlaySound activates it and starts playback
 * unless the source plays on awake.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation
{
	[UsedImplicitly]
	[IgnoreForCoverage]
	internal class CharacterMovementSoundEffect : MonoBehaviour
	{
		[UsedImplicitly]
		public AudioSource AudioSource;

		[UsedImplicitly]
		public AnUnityEntityController CharacterController;

		[UsedImplicitly]
		private void Start()
		{
			AudioSource.gameObject.SetActive(false);
		}

		[UsedImplicitly]
		private void Update()
		{
			// If either reference is unset, the check is skipped.
			if(CharacterController == null || AudioSource == null)
			{
				return;
			}

			if(AudioSource.gameObject.activeSelf && !AudioSource.isPlaying)
			{
				StopSound();
			}
		}

		private void StopSound()
		{
			AudioSource.Stop();
			AudioSource.gameObject.SetActive(false);
		}

		private void PlaySound()
		{
			AudioSource.gameObject.SetActive(true);
			if(!AudioSource.playOnAwake)
			{
				AudioSource.Play();
			}
		}
	}
}
