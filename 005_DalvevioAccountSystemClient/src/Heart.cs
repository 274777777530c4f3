/*
 * Sends a heartbeat for the current session on each tick of the session's shared sequential timer,
 * and disposes that timer on Dispose.
 */
namespace Dalvevio.AccountSystem.Client
{
    using System;
    using Dalvevio.Core.Compatibility.Threading;
    using Dalvevio.Core.Compatibility.Promises;

    internal sealed class Heart : IHeart
    {
        internal SessionContext SessionContext { get; private set; }

        public Heart(SessionContext sessionContext)
        {
            SessionContext = sessionContext;

            // Subscribe the heartbeat to the timer ticks.
            SessionContext.SequentialTimer.SubscribeForTick(Heartbeat);
        }

        public void Dispose()
        {
            // Clean up the timer.
            if (SessionContext.SequentialTimer != null)
            {
                // The timer lives on the shared SessionContext, so disposing it here stops it for
                // anything else subscribed to it; nulling it makes a second Dispose do nothing.
                SessionContext.SequentialTimer.Dispose();
                SessionContext.SequentialTimer = null;
            }
        }

        internal void Heartbeat()
        {
            // Waits on the heartbeat request with the heartbeat rate as its time span, using a
            // ThreadSafeSynchronizationContext created for this call.
            TimeSpan rate = SessionContext.Static.HeartbeatRate;

            // Perform the actual heartbeat.
            SessionContext.Static.AccountSystemWebCommunication.Heartbeat(SessionContext.SessionHash)
                .Wait(rate, new ThreadSafeSynchronizationContext());
        }
    }
}
