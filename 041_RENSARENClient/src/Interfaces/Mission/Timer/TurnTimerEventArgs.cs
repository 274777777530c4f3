using System;

namespace RENSAREN.Client.Interfaces.Mission.Timer
{
    /// <summary>
    /// Carries the time left in the turn, in seconds, at one tick of the turn timer.
    /// </summary>
    public class TurnTimerEventArgs : EventArgs
    {
        public float CurrentTime { get; private set; }

        /// <summary>
        /// True once no time is left; the timer clamps the time at zero.
        /// </summary>
        public bool TimedOut { get { return CurrentTime <= 0f; } }

        public TurnTimerEventArgs(float currentTime)
        {
            CurrentTime = currentTime;
        }
    }
}
