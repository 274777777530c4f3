/*
 * Debug event that records a RotateTowardsTargetPosition event name and the time it happened.
 * Without an explicit timestamp, the Time.time at construction is used. ToString gives, for
 * example, "RotateTowardsTargetPosition(start) at 12.5".
 */
using Dalvevio.Unity.Timelines.Interfaces.Debugging;

using RENSAREN.UnityCommons.Animation;

using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.DebugEvents
{
    public class RotateTowardsTargetPositionDebugEvent : IDebugEvent
    {
        private readonly string mEvent;
        private readonly float mTimeStamp;

        public RotateTowardsTargetPositionDebugEvent(string                           @event, 
                                                     float? timeStamp = null)
        {
            mTimeStamp = timeStamp ?? Time.time;
            mEvent     = @event;
        }

        public override string ToString() => $"RotateTowardsTargetPosition({mEvent}) at {mTimeStamp}";
    }
}
