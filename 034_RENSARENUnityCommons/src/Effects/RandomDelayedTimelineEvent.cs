namespace RENSAREN.UnityCommons.Effects
{
	using Dalvevio.Core.Compatibility.Annotations.ReSharper;
	using Dalvevio.Unity.Timelines;
    using UnityEngine;

	/// <summary>
	///     Unity class script time and delayed timeline event.
	/// </summary>
    internal class RandomDelayedTimelineEvent : AVisualEffect
	{
        #region Public Fields

        /// <summary>
        /// The event that should be fired upon finish.
        /// </summary>
        [UsedImplicitly]
		public string Event = string.Empty;

        /// <summary>
        /// The maximum duration (in seconds) until the even should be fired. One will be randomize between MinDuration and MaxDuration
        /// </summary>
        [UsedImplicitly]
		public float MaxDuration;

        /// <summary>
        /// The minimum duration (in seconds) until the even should be fired. One will be randomize between MinDuration and MaxDuration
        /// </summary>
        [UsedImplicitly]
		public float MinDuration;

        #endregion

        #region Private Fields

        /// <summary>
        /// The current timer of the effect.
        /// </summary>
        private float mCurrentTime;

        /// <summary>
        /// The current duration of the effect
        /// </summary>
		private float mDuration;

        /// <summary>
        /// Boolean stating if the effect has started.
        /// </summary>
		private bool mStarted;

        #endregion

        #region Methods

        /// <summary>
        /// Method overriden by the child class for custom execution of the timeline data set.
        /// </summary>
        protected override void Execute()
		{
			// Setup our random duration
			mDuration = Random.Range(MinDuration, MaxDuration);

			// Perform Action Here
			mStarted = true;

			// Time accumulates through deltaTime, so it follows time scale and pauses.
			mCurrentTime = 0;
		}

        #endregion

        /// <summary>
        /// Unity update method.
        /// </summary>
		private void Update()
		{
			if (!mStarted)
			{
				return;
			}

			mCurrentTime += Time.deltaTime;

			// The delay is drawn once per Execute. With a range of 1 to 3 and a draw of 2.2, the
			// event fires after 2.2 seconds.
			if (mCurrentTime < mDuration)
			{
				return;
			}

			Finish();
		}

        /// <summary>
        /// Handle the event finish, fire event and let the owning timeline now the effect is finished.
        /// </summary>
		private void Finish()
		{
			// The event is fired before the effect reports finished, so listeners run while the
			// effect is still part of the timeline.
			OwningTimeline.FireEvent(Event);
			OwningTimeline.EffectFinished(this);

			mStarted = false;
		}
	}
}
