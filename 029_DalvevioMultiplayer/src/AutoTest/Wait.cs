/*
 * Pauses a queue for a number of seconds by adding the fixed time step, not the frame delta, on
 * each update.
 */
using RENSAREN.Core.Compatibility.Time;

namespace Dalvevio.Multiplayer.AutoTest
{
    public class Wait : Process
    {
        #region field

        private float mProgress;

        private readonly float mSeconds;
        #endregion
        #region constructor

        public Wait(float seconds)
        {
            mSeconds = seconds;
        }

        #endregion

        #region override 

        protected override void OnActivated()
        {
            mProgress = 0.0f;
        }

        /// <summary>
        /// Ends once the total reaches the target. With a 0.02 fixed step and 1.0 seconds it runs
        /// about 50 updates, and a zero or negative duration ends on the first update.
        /// </summary>
        protected override ProcessState OnUpdate(IDeltaTime delta)
        {
            mProgress += delta.FixedDeltaTime;
            if (mProgress < mSeconds)
            {
                return ProcessState.Runnning;
            }
            return ProcessState.Terminated;
        }
        #endregion
    }
}
