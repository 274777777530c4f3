using System;
using System.Collections.Generic;
using TormeTo.DataTypes;

namespace TormeTo.Entities
{
    /// <summary>
    /// Round timing of a round based entity. The owning server ends the rounds: field events that
    /// arrive during a round are held and fired when the server reports that round finished, then
    /// the receiver hears that the round finished and moved on. If the timer is started by the
    /// frame loop (FrameMoved), finished rounds are handled there, on the frame's thread;
    /// otherwise at once when reported.
    /// </summary>
    public class RoundBasedEntityInfo
    {
        private struct HeldEvent
        {
            public ushort Field;
            public RawData Data;
            public ulong Sender;
        }

        private readonly object thisLock = new object();
        private readonly IRoundBasedEntityReceiver receiver;
        private readonly int roundTimeInMs;
        private List<HeldEvent> heldEvents;
        private int round;
        private int remoteRound;
        private bool timerRunning;
        private bool drivenByFrames;
        private DateTime roundStart;
        private double msBehindSum;
        private int msBehindCount;

        public RoundBasedEntityInfo(int roundTimeInMs, IRoundBasedEntityReceiver receiver)
        {
            this.roundTimeInMs = roundTimeInMs;
            this.receiver = receiver;
            heldEvents = new List<HeldEvent>();
            round = 0;
            remoteRound = 0;
            timerRunning = false;
            drivenByFrames = false;
        }

        public int RoundTimeInMS { get { return roundTimeInMs; } }

        /// <summary>
        /// Number of rounds finished so far.
        /// </summary>
        public int Round { get { lock (thisLock) { return round; } } }

        public void StartTimer()
        {
            lock (thisLock)
            {
                timerRunning = true;
                roundStart = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Called once a frame; the first call starts the timer if nothing else did.
        /// </summary>
        public void FrameMoved()
        {
            lock (thisLock)
            {
                if (!timerRunning)
                {
                    drivenByFrames = true;
                    timerRunning = true;
                    roundStart = DateTime.UtcNow;
                }
            }
            processFinishedRounds();
        }

        /// <summary>
        /// Holds a field event until the current round finishes.
        /// </summary>
        public void AddEvent(ushort field, RawData data, ulong sender)
        {
            lock (thisLock)
            {
                heldEvents.Add(new HeldEvent { Field = field, Data = data, Sender = sender });
            }
        }

        /// <summary>
        /// The server finished the given round (counted from 1).
        /// </summary>
        public void RemoteRoundFinished(int finishedRound)
        {
            bool now;
            lock (thisLock)
            {
                if (finishedRound > remoteRound)
                    remoteRound = finishedRound;
                now = timerRunning && !drivenByFrames;
            }
            if (now)
                processFinishedRounds();
        }

        private void processFinishedRounds()
        {
            while (true)
            {
                List<HeldEvent> events;
                lock (thisLock)
                {
                    if (round >= remoteRound)
                        return;
                    events = heldEvents;
                    heldEvents = new List<HeldEvent>();
                    DateTime now = DateTime.UtcNow;
                    // How much later than its planned end this round was finished here.
                    msBehindSum += Math.Max(0.0, (now - roundStart).TotalMilliseconds - roundTimeInMs);
                    msBehindCount++;
                    roundStart = now;
                    round++;
                }
                foreach (HeldEvent e in events)
                {
                    receiver.onTriggerRoundBasedEvent(e.Field, e.Data, e.Sender);
                }
                receiver.onRoundFinished();
                receiver.onCallExternRoundMovedHandler();
            }
        }

        /// <summary>
        /// How far the current round has run, from 0 at its start to 1 at its planned end.
        /// </summary>
        public float getFactorBetweenRounds()
        {
            lock (thisLock)
            {
                if (!timerRunning || roundTimeInMs <= 0)
                    return 0f;
                double factor = (DateTime.UtcNow - roundStart).TotalMilliseconds / roundTimeInMs;
                return (float)Math.Min(1.0, Math.Max(0.0, factor));
            }
        }

        public int getAverageMsTimeBehind()
        {
            lock (thisLock)
            {
                if (msBehindCount == 0)
                    return 0;
                return (int)(msBehindSum / msBehindCount);
            }
        }

        public float getAverageRoundsBehind()
        {
            if (roundTimeInMs <= 0)
                return 0f;
            return (float)getAverageMsTimeBehind() / roundTimeInMs;
        }
    }
}
