using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    /// <summary>
    /// Keeps an agent's state values in step with its entity.
    /// </summary>
    public class AIAgentStateController
    {
        /// <summary>
        /// Which state values mirror which status values of the agent's entity (by status value
        /// id); the state builder reads a linked value from the entity when it is associated.
        /// </summary>
        public class StatusValueReferences
        {
            private readonly Entity mEntity;

            public Dictionary<AIAgentStateValueDefinition, int> StatusValues { get; } = new Dictionary<AIAgentStateValueDefinition, int>();

            public StatusValueReferences(Entity entity)
            {
                mEntity = entity;
            }

            /// <summary>
            /// The entity's status value linked to the definition; null if the entity has no status
            /// values. Throws for a definition that was never linked.
            /// </summary>
            public StatusValue GetStatusValue(AIAgentStateValueDefinition definition)
            {
                return mEntity.GetStatusValue(StatusValues[definition]);
            }
        }
    }
}
