/*
 * Tracks which simulation participants still need collision handling for one impulse, starting
 * with its owner. Add queues a participant only if it is neither pending nor removed.
 * ForEachProcessCollision snapshots and clears the pending set, runs the action on each
 * participant, then marks it removed. Participants added during a pass are handled in the next
 * call, and processed ones cannot be queued again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class InvolvedAgents : IEnumerable<ISimulationParticipant>
    {
        readonly HashSet<ISimulationParticipant> mPendingAgentCollisions;
        /// <summary>
        /// Only checked for membership in Add, and never cleared, so repeated Remove calls add
        /// duplicate entries.
        /// </summary>
        readonly List<ISimulationParticipant> mRemovedAgents;

        public InvolvedAgents(ISimulationParticipant impulseOwner)
        {
            mPendingAgentCollisions = new HashSet<ISimulationParticipant> { impulseOwner };
            mRemovedAgents = new List<ISimulationParticipant>();
        }

        public bool Add(ISimulationParticipant involvedAgent)
        {
            //Even if we had the same agent twice this is the resulting state anyway
            if (mPendingAgentCollisions.Contains(involvedAgent)
                || mRemovedAgents.Contains(involvedAgent))
                return false;

            mPendingAgentCollisions.Add(involvedAgent);
            return true;
        }

        public void ForEachProcessCollision(Action<ISimulationParticipant> action)
        {
            var toIterate = mPendingAgentCollisions.ToList();
            // Clearing before the loop lets the action call Add without changing the list being
            // iterated.
            mPendingAgentCollisions.Clear();

            foreach (var involvedAgent in toIterate)
            {
                action(involvedAgent);
                Remove(involvedAgent);
            }
        }

        public IEnumerator<ISimulationParticipant> GetEnumerator()
        {
            return mPendingAgentCollisions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool Remove(ISimulationParticipant agent)
        {
            bool wasPending = mPendingAgentCollisions.Contains(agent);
            mPendingAgentCollisions.Remove(agent);
            mRemovedAgents.Add(agent);
            // Returns true only if the agent was pending, but records it as removed in either
            // case.
            return wasPending;
        }
    }
}
