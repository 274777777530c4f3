/*
 * Collects the visual results of one action as a map from time keys to time slices, each slice
 * grouping feedback entries by agent id. Callers walk it by time key or ask which agents appear in
 * it. The visitor-based feedback types are the entries stored inside. At construction it also
 * snapshots the ids of all cores and character agents from the entity system, while
 * GetSourceTeamAgentIds still queries the entity system live. Without an entity system the
 * snapshots are empty and the team query cannot be used.
 */
using System.Text;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class EffectFeedback : IEffectFeedback, IVisualActivityParameterSource
    {

        private readonly IEntitySystem mEntitySystem;

        #region Constructors and Destructors

        /// <summary>
        /// Builds a feedback with no time slices, no main target and no entity system, so AllCores
        /// and AllAgents are empty arrays.
        /// </summary>
        public static IEffectFeedback CreateEmptyEffectFeedback(int sourceId)
        {
            return new EffectFeedback(new TimeKeysToTimeSlices(), sourceId, null, null);
        }

        public EffectFeedback(
            TimeKeysToTimeSlices timeKeysToTimeSlices, 
            int sourceId, 
            int? targetId, 
            IEntitySystem entitySystem)
        {
            mEntitySystem = entitySystem;
            this.TimeKeysToTimeSlices = timeKeysToTimeSlices;
            this.Source = sourceId;
            this.MainTarget = targetId;
            CreateEntitySystemSnapshot(entitySystem);
        }

        #endregion

        public TimeKeysToTimeSlices TimeKeysToTimeSlices { get; private set; }

        #region Public Methods and Operators

        public IEnumerable<int> GetAllTimeKeys()
        {
            return this.TimeKeysToTimeSlices.Keys;
        }

        public Timeslice GetTimedStepsForTimeKey(int key)
        {
            return this.TimeKeysToTimeSlices[key];
        }

        public IEnumerable<int> GetSourceTeamAgentIds()
        {
            // Needs an entity system that holds the source agent. The Where filter runs only when
            // the result is enumerated, not when this method returns.
            var sourcePlayerId = mEntitySystem[Source].PlayerID;
            return mEntitySystem.GetAgentsWithComponent<TeamComponent>().Where(t => t.PlayerID == sourcePlayerId)
                                .Select(t => t.Id);
        }

        public IEnumerable<int> GetAllInvolvedAgentIDs()
        {
            HashSet<int> agentIds = new HashSet<int>();

            // Flattens every slice into its agent entries. The set keeps an agent that appears in
            // several slices only once, so agent 7 in slices 0 and 2 yields 7 a single time.
            foreach (var timestep in this.TimeKeysToTimeSlices.SelectMany(timestep => timestep.Value))
            {
                agentIds.Add(timestep.Key);
            }


            return agentIds;
        }

        public IEnumerable<int> GetAllAgentIDs(Func<AnEffectFeedback, bool> query)
        {
            HashSet<int> agentIds = new HashSet<int>();

            foreach (var timestep in this.TimeKeysToTimeSlices.SelectMany(timestep => timestep.Value))
            {
                // An agent that is already included is not tested again, so the query is not
                // called on its entries in later slices.
                if (agentIds.Contains(timestep.Key))
                    continue;
                if (timestep.Value.Any(query))
                    agentIds.Add(timestep.Key);
            }

            return agentIds;
        }

        private void CreateEntitySystemSnapshot(IEntitySystem entitySystem)
        {
            if (entitySystem == null)
            {
                this.AllCores = new int[0];
                this.AllAgents = new int[0];
            } else
            {
                // ToArray fixes these id lists at construction, so agents created or removed later
                // are not reflected.
                this.AllCores = entitySystem.GetAgentsWithComponent<CoreComponent>().Select(a => a.Id).ToArray();
                this.AllAgents = entitySystem.GetAgentsWithComponent<CharacterAgentComponent>().Select(a => a.Id).ToArray();
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets the source.
        /// </summary>
        public int Source { get; private set; }

        public int? MainTarget { get; private set; }

        public int[] AllCores { get; private set; }

        public int[] AllAgents { get; private set; }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            foreach (var pair in this.TimeKeysToTimeSlices)
            {
                stringBuilder.AppendLine(string.Format("Timeslice: {0}", pair.Key));
                foreach (var step in pair.Value)
                {
                    stringBuilder.AppendLine(string.Format("- Agent: {0}", step.Key));
                    // Writes one line for each feedback handed to the callback, giving its type
                    // name, its visualization hint and its own ToString.
                    step.Value.Apply(feedback => stringBuilder.AppendLine(string.Format("-- {0}[{1}][{2}]", feedback.GetType().Name, feedback.VisualizationHint, feedback.ToString())));
                }
            }
            return stringBuilder.ToString();
        }

        #endregion
    }
}
