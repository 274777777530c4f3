/*
 * A task that stays active until Finish is called or the scaled time reaches the timeout. At the
 * timeout it finishes itself and logs the message, and once completed it runs Callback a single
 * time.
 */
using System;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;

namespace RENSAREN.Core.Compatibility.Timing
{
	using Action = Action;

	public class WaitForCallbackTask : IUpdatableTask
	{
		private readonly float mTimeOutInSeconds;
		private readonly string mTimeOutMessage;
		private float mTime;

		public WaitForCallbackTask(float timeOutInSeconds, string timeOutMessage)
		{
			mTimeOutInSeconds = timeOutInSeconds;
			mTimeOutMessage = timeOutMessage;
		}

		public void Update(IDeltaTime delta)
		{
			mTime += delta.ScaledDeltaTime;

			if(mTime >= mTimeOutInSeconds)
			{
				Finish();

				Logger.Default.Error(mTimeOutMessage);
			}

			// Checked in the same Update, so a Finish called from outside takes effect at the next
			// Update; Callback is then cleared so it fires only once.
			if (Completed)
			{
				ProcessEnd();
			}
		}

		public bool Completed
		{
			get; private set;
		}

		public Action Callback
		{
			get; set;
		}

		public void Finish()
		{
			Completed = true;
		}

		private void ProcessEnd()
		{
			if (Callback != null) Callback();
			Callback = null;
		}
	}
}
