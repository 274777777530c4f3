using System.Text;
using Dalvevio.Unity.Timelines.Interfaces.Debugging;
using UnityEngine;
using RENSAREN.UnityCommons.Logging;

namespace RENSAREN.UnityCommons.Effects
{
	using Dalvevio.Core.Compatibility.Annotations.ReSharper;

	/// <summary>
	/// A timer script for timeout before we exit timeline as a failsafe.
	/// </summary>
    internal class TimelineTimeout : AVisualEffect
	{
		#region Public Fields

		/// <summary>
		/// The duration of the timeline effect before it shall time out.
		/// </summary>
        [UsedImplicitly]
		public float Duration;

		#endregion

		#region Private Fields

		/// <summary>
		/// The current timer for the effect.
		/// </summary>
		private float mCurrentTime;

		/// <summary>
		/// Flag stating if the effect as started or not.
		/// </summary>
		private bool mStarted;

		#endregion

		#region Methods
		
		protected override void Execute()
		{
			mStarted = true;

			mCurrentTime = 0;
		}

        #endregion

        private void Update()
		{
			if (!mStarted)
			{
				return;
			}

			// Time uses scaled deltaTime, so the timeout pauses whenever time scale is 0.
			mCurrentTime += Time.deltaTime;

			if (mCurrentTime < Duration)
			{
				return;
			}

			Finish();
		}

		public override void ResetAndDeactivate()
		{
			// Only the component is disabled. mStarted stays as it was.
			enabled = false;
		}

		private void Finish()
		{
			var debugEvents = string.Empty;

			if (OwningTimeline.DebugEvents != null)
			{
				var debugEventStringBuilder = new StringBuilder();

				// The debug events are drained while being logged, so they are gone afterward.
				while (OwningTimeline.DebugEvents.EventCount > 0)
				{
					var debugEvent = OwningTimeline.DebugEvents.Get();

					debugEventStringBuilder.AppendLine(string.Format("* {0}", debugEvent));
				}

				debugEvents = debugEventStringBuilder.ToString();
			}

			this.TimelineErrorEvent(string.Format("Effect {0} timed out for (source: {1} target: {2}, targetPosition {3})\n{4}", gameObject.transform.root.name, VisualEffectParameters.Source, VisualEffectParameters.Target, VisualEffectParameters.TargetGridPosition, debugEvents));

			// Mark the timeline item as finished
			OwningTimeline.EffectFinished(this);
			
			// Let the programmer that originated the timelime-effect know that we're done.
			VisualEffectParameters.InvokeFinishCallback();
			
			// Call finished() as a fail safe to help debugging.
			OwningTimeline.Finished();

			// This mirrors TimelineEndEffect, forcing the callback, finish and reset so that a
			// stuck timeline still completes.
			OwningTimeline.ResetAndDeactivate();

			mStarted = false;
		}
	}
}
