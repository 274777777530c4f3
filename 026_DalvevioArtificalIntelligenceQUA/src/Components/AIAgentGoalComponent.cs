using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    /// <summary>
    /// Goals an agent pursues, by goal id and priority. An agent can carry several of these; the
    /// goal manager reads all active ones each turn. Squad commands and commanders tell their own
    /// components apart by Tag.
    /// </summary>
    [SavegameRuntimeAddedComponent]
    public class AIAgentGoalComponent : IComponent
    {
        [IncludeInSavegame]
        public string Tag { get; set; }

        [IncludeInSavegame]
        public List<AIAgentSerializableGoal> Goals { get; set; } = new List<AIAgentSerializableGoal>();

        [UsedImplicitly]
        public AIAgentGoalComponent()
        {
        }

        /// <summary>
        /// One goal of AIAgentGoals, by its id, with the priority it gets on this agent.
        /// </summary>
        public class AIAgentSerializableGoal
        {
            [IncludeInSavegame]
            public int GoalID { get; set; }

            [IncludeInSavegame]
            public int Priority { get; set; }
        }
    }
}
