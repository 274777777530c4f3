/*
 * Fires a named timeline event after TimeOffset seconds, but only on the FireOnEventCount-th run;
 * earlier runs just count and stop without reporting. Execute stores the timeline and starts the
 * clock, and Update does the timing. FinishEffect resets the count and, with FireOnce, disables
 * the component so Update stops running.
 */
using System.Diagnostics;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Content.Effects
{
	public class DelayedEventTriggererEffect : MonoBehaviour, IVisualEffect
	{
		public string EventToTrigger;
		public float TimeOffset;

        public int FireOnEventCount = 1;
		public bool FireOnce;

		private float mElapsedTime;
		private ITimeline mOwningTimeline;

		private bool mPlaying;
		private int mEventFireCount;


        [Conditional("VERBOSE")]
        [StringFormatMethod("message")]
        private static void LogWarning(string message, params object[] parameters)
        {
            Logger.Warning(string.Format("DelayedEventTriggererEffect.cs:{0}", message), parameters);
        }

        private void Update()
		{
			if (mPlaying)
			{
				mElapsedTime += Time.deltaTime;

				if (mElapsedTime >= TimeOffset)
				{
					// Example: with FireOnEventCount 3, the first two runs only reset once their
					// time is up, and the third fires the event and reports finished.
					if (++mEventFireCount >= FireOnEventCount)
						FireEvent();
					else
						ResetAndDeactivate();
				}
			}
		}

		private void FireEvent()
		{
			// An empty event name skips the event but still finishes the effect.
			if (EventToTrigger != string.Empty)
				mOwningTimeline.FireEvent(EventToTrigger);

			FinishEffect();
		}

		private void FinishEffect()
		{
			ResetAndDeactivate();
			mOwningTimeline.EffectFinished(this);
		    mEventFireCount = 0;

			if (FireOnce)
				enabled = false;
		}

		public void Execute(ITimeline owningTimeline, object programmingEnvironment)
		{
			mOwningTimeline = owningTimeline;
			mPlaying = true;
		}

		public void ResetAndDeactivate()
		{
			mElapsedTime = 0f;
			mPlaying = false;
		}
	}
}
