/*
 * Publishes a named audio event on the effect's target when the timeline runs it, then reports the
 * effect finished in the same call, so the timeline never waits on playback.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Inspectors;

namespace RENSAREN.UnityCommons.Effects
{
	using Dalvevio.Core.Compatibility.Annotations.ReSharper;
	using UnityEngine;

    /// <summary>
    /// Timeline effect for playing an audio file.
    /// </summary>
    [UsedImplicitly]
	internal class PlaySoundEffect : AVisualEffect
	{
        #region Public Fields

        /// <summary>
        /// The audio event to be played, baked into Wwise.
        /// </summary>
        [AudioParameterField(typeof(Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters))]
        [UsedImplicitly]
		public string EventName;

        #endregion

        #region Methods

		protected override void Execute()
		{
            if (!string.IsNullOrEmpty(EventName))
            {
                // With no target controller the null-conditional skips publishing silently, unlike
                // an empty name, which logs a warning.
                TargetObjectController?.PublishAudioEvent(EventName);
            }
            else
            {
                RENSAREN.Core.Compatibility.Logging.Logger.Default.Warning($"{nameof(PlaySoundEffect)}, {nameof(Execute)}: EventName is null for timeline: {OwningTimeline}");
            }

            // Runs on both branches, so an empty name or missing target still lets the timeline
            // advance.
            OwningTimeline.EffectFinished(this);
		}

		#endregion
	}
}
