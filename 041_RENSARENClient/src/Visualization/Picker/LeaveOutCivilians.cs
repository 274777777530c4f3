/*
 * Rejects living characters whose relationship to the first spawned player agent found is neutral
 * or ignored, and allows everything else.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System.Linq;

namespace RENSAREN.Client.Visualization.Picker
{
    public class LeaveOutCivilians : ITargetFilter
    {
        private readonly EntitySystem mEntitySystem;
        private readonly TeamInfoComponent mTeamInfoComponent;

        public LeaveOutCivilians(EntitySystem entitySystem, TeamInfoComponent teamInfoComponent)
        {
            mEntitySystem = entitySystem;
            mTeamInfoComponent = teamInfoComponent;
        }

        public bool IsAllowed(Entity entity)
        {
            // The player agent is queried on every call, and only the first match is compared.
            var playerAgents = mEntitySystem.Query(p => p.IsPlayerAgent() && p.IsSpawned());

            Entity playerAgent = playerAgents.FirstOrDefault();

            var relationship = mTeamInfoComponent.RelationshipTo(entity, playerAgent);

            var isCivilian =
                relationship == Relationship.NeutralRelationship || relationship == Relationship.IgnoreRelationship;

            // Entities without health and consciousness states pass whatever their relationship.
            return !(entity.HasHealthAndConsciousnessStates() && isCivilian);
        }
    }
}
