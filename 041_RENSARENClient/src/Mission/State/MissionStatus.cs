/*
 * Tracks a mission's state along a fixed forward path: Preparing, then WaitForServerStart, then
 * Running, then Ended. The parameterless constructor starts at Preparing.
 */
using System;

namespace RENSAREN.Client.Mission.State
{
    public class MissionStatus
    {
        public MissionState CurrentState { get; private set; }

        #region Constructor

        public MissionStatus()
            : this(MissionState.Preparing)
        {

        }

        public MissionStatus(MissionState state)
        {
            CurrentState = state;
        }

        #endregion

        #region Methods

        public void TransitionTo(MissionState next)
        {
            // An invalid transition throws and leaves CurrentState unchanged.
            if (!IsValidTransition(CurrentState, next))
                throw new InvalidOperationException(
                    string.Format("invalid state transition {0} -> {1}", CurrentState, next));

            CurrentState = next;
        }

        #endregion

        #region Static

        /// <summary>
        /// Only the three single forward steps pass. Staying in the same state, skipping a state,
        /// going back, or leaving Ended all return false; for example, Preparing to Running is
        /// rejected.
        /// </summary>
        public static bool IsValidTransition(MissionState old, MissionState next)
        {
            switch (old)
            {
                case MissionState.Preparing:
                    return next == MissionState.WaitForServerStart;

                case MissionState.WaitForServerStart:
                    return next == MissionState.Running;

                case MissionState.Running:
                    return next == MissionState.Ended;

                default:
                    return false;
            }
        }

        #endregion
    }
}
