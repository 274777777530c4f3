/*
 * Counts down a turn's remaining time in fixed steps and reports the remaining time to listeners.
 * Reset refills the timer to the timeout and raises a tick. Each Update then subtracts the fixed
 * delta, clamped at zero, and raises a tick unless any pause reason is registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Client.Interfaces.Mission.Timer;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Mission.Timer
{
    public class TurnTimer : ITurnTimer, IUpdatableSystem
    {
        #region Fields

        #region Constants

        /// <summary>
        /// The smallest decrease that counts as progress. Once the time is zero, the clamped step
        /// is zero and no further ticks are raised.
        /// </summary>
        private const float EPSILON = 0.0001f;

        #endregion

        #region Members

        private readonly float mTimeout;
        private float mCurrentTime;

        #endregion

        #endregion

        #region Events

        #region Implementation of ITurnTimer

        private EventHandler<TurnTimerEventArgs> mOnTurnTimerTickDelegate;

        public event EventHandler<TurnTimerEventArgs> OnTurnTimerTick
        {
            add { mOnTurnTimerTickDelegate += value; }
            remove { mOnTurnTimerTickDelegate -= value; }
        }

        #endregion

        #endregion

        #region Properties

        #region Implementation of ITurnTimer

        public float CurrentTime
        {
            get { return mCurrentTime; }
        }

        public float TurnTime
        {
            get { return mTimeout; }
        }

        #endregion

        #endregion

        /// <summary>
        /// Pauses are keyed by reason, so the timer stays paused until every distinct reason has
        /// been resumed. Pausing twice with the same reason needs only one Resume.
        /// </summary>
        private readonly HashSet<string> mPauseRequests = new HashSet<string>();

        #region Constructor

        /// <summary>
        /// The remaining time starts at zero, so Update raises no ticks until Reset or SetCurrent
        /// gives it time.
        /// </summary>
        public TurnTimer(float timeout)
        {

            mTimeout = timeout;
        }

        #endregion

        #region Methods

        #region Implementation of IUpdatableSystem

        public void Update(IDeltaTime delta)
        {
            var currentTime = Math.Max(mCurrentTime - delta.FixedDeltaTime, 0f);

            // Example: 0.3 remaining with a fixed delta of 0.5 clamps to 0, a drop of 0.3, so one
            // last tick reports 0. After that the drop is 0 and Update returns early. While
            // paused, the time does not decrease at all.
            if (mCurrentTime - currentTime < EPSILON || mPauseRequests.Any())
                return;

            mCurrentTime = currentTime;
            
            InvokeTurnTimerTick();
        }

        #endregion

        #region Implementation of ITurnTimer

        public void Reset()
        {
            mCurrentTime = mTimeout;

            InvokeTurnTimerTick();
        }

        /// <summary>
        /// Sets the time to zero without raising a tick, and later Updates raise none either.
        /// </summary>
        public void Stop()
        {
            mCurrentTime = 0;
        }

        public void Pause(string reason)
        {
            mPauseRequests.Add(reason);
        }

        public void Resume(string reason)
        {
            mPauseRequests.Remove(reason);
        }

        #endregion

        /// <summary>
        /// Overwrites the remaining time directly, without raising a tick and without clamping to
        /// the timeout.
        /// </summary>
        public void SetCurrent(float remainingTime)
        {
            mCurrentTime = remainingTime;
        }

        private void InvokeTurnTimerTick()
        {
            if (mOnTurnTimerTickDelegate != null)
                mOnTurnTimerTickDelegate(this, new TurnTimerEventArgs(mCurrentTime));
        }

        #endregion
    }
}
