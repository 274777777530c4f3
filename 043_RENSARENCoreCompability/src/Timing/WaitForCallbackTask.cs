/*
 * Waits for an outside Finish call and gives up after a time limit. Each Update adds the scaled
 * delta time; once the total reaches the limit, the task finishes itself and logs the timeout
 * message as an error. The first Update that sees the task completed calls Callback once and
 * clears it.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Core.Compability.Timing
{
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

		/// <summary>
		/// Only marks completion; Callback runs on the next Update, not here.
		/// </summary>
		public void Finish()
		{
			Completed = true;
		}

		public void Update(IDeltaTime delta)
		{
			mTime += delta.ScaledDeltaTime;

			// With a 2 second limit and 0.5 second steps, the total reaches 2.0 on the fourth
			// update, which times out. A limit of zero or less times out on the first update.
			if (mTime >= mTimeOutInSeconds)
			{
				Finish();
				Logger.Error(mTimeOutMessage);
			}

			if (!Completed)
				return;

			ProcessEnd();
		}

		private void ProcessEnd()
		{
			if (Callback != null)
				Callback();

			// Clearing Callback keeps it from running again if Update is called after completion.
			Callback = null;
		}

		public bool Completed { get; private set; }

		public Action Callback { get; set; }

		public override string ToString()
		{
			return String.Format("WaitForCallbackTask(mTimeOutInSeconds: {0}, mTimeOutMessage: {1}, completed: {2})", mTimeOutInSeconds, mTimeOutMessage, Completed);
		}
	}
}
