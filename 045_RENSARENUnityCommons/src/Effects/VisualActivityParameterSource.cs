/*
 * Fixed parameter source built from a list of involved agent ids, a source id and an optional main
 * target, all passed to the constructor. The agent queries return the stored sequence itself,
 * without copying it, and the source-team query yields only the source id. AllCores and AllAgents
 * have private setters and start as empty arrays, so outside code cannot fill them.
 */
using System;
using System.Collections.Generic;

using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.UnityCommons.Effects
{
    public class VisualActivityParameterSource : IVisualActivityParameterSource
    {
        private readonly IEnumerable<int> mInvolvedAgents;

        public VisualActivityParameterSource(IEnumerable<int> involvedAgents, int sourceId, int? targetId)
        {
            mInvolvedAgents = involvedAgents;
            Source = sourceId;
            MainTarget = targetId;

            // Empty arrays rather than null, so callers can enumerate these without a null check.
            AllCores = new int[0];
            AllAgents = new int[0];
        }
        
        public IEnumerable<int> GetAllInvolvedAgentIDs()
        {
            return mInvolvedAgents;
        }

        public IEnumerable<int> GetAllAgentIDs(Func<AnEffectFeedback, bool> query)
        {
            return mInvolvedAgents;
        }

        /// <summary>
        /// No team data is held here, so the only agent known to be on the source's team is the
        /// source itself.
        /// </summary>
        public IEnumerable<int> GetSourceTeamAgentIds()
        {
            yield return Source;
        }

        public int Source { get; private set; }
        public Nullable<int> MainTarget { get; private set; }
        public int[] AllCores { get; private set; }
        public int[] AllAgents { get; private set; }
    }
}
