/*
 * An updatable turn timer with tick events, current and total turn times, and controls to reset,
 * stop, set the time left, and pause or resume with a reason.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.Mission.Timer
{
    public interface ITurnTimer : IUpdatableSystem
    {
        event EventHandler<TurnTimerEventArgs> OnTurnTimerTick;
        float CurrentTime { get; }
        float TurnTime { get; }
        void Reset();
        void Stop();
        void Pause(string reason);
        void Resume(string reason);
        void SetCurrent(float remainingTime);
    }
}
