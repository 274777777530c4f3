/*
 * Enumerates touch metrics and reports touch counts for the current and previous update, with
 * Update taking a time delta.
 */
using System;
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Interfaces.Input.Gesture
{
    public interface ITouchMetricsManager : IDisposable, IEnumerable<ITouchMetrics>
    {
        int CurrentTouchCount { get; }
        int PreviousTouchCount { get; }

        void Update(float deltaTime);
    }
}
