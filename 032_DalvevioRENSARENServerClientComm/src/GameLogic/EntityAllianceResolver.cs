/*
 * Decides whether entities count as allies. Team data from the shared TeamInfoComponent is used
 * first, and faction membership or faction relationships are the fallback. Both methods only read
 * from the entities and the team info.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class EntityAllianceResolver
    {
        private readonly Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TeamInfoComponent mTeamInfoComponent;

        public EntityAllianceResolver(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TeamInfoComponent teamInfoComponent)
        {
            mTeamInfoComponent = teamInfoComponent;
        }

        /// <summary>
        /// A TeamComponent takes precedence: an entity that has one is judged by teams alone, even
        /// if it also has a faction. Only the first entry of teamIds is used, and First throws if
        /// teamIds is empty. With neither component the entity is not allied.
        /// </summary>
        public bool IsEntityAlliedWithTeam(Entity entity, IEnumerable<int> teamIds, IEnumerable<int> factionIds)
        {
            TeamComponent teamComponent;
            if (entity.TryGetComponent(out teamComponent))
            {
                var ownTeamId = teamComponent.Team.ID;
                var possibleAllies = mTeamInfoComponent.GetAllFriendlyTeamsFor(teamIds.First());

                return possibleAllies.Any(t => t == ownTeamId);
            }

            FactionMemberComponent factionComponent;
            if (entity.TryGetComponent(out factionComponent))
            {
                int ownFactionId = factionComponent.FactionId;
                return factionIds.Any(f => f == ownFactionId);
            }

            return false;
        }

        /// <summary>
        /// When the team info reports no relationship (null) and entity1 has a faction, the faction
        /// relationship decides. Example: two entities without teams whose factions are allies give
        /// true.
        /// </summary>
        public bool AreEntitiesAllied(Entity entity1, Entity entity2)
        {
            var relationship = mTeamInfoComponent.RelationshipTo(entity1, entity2);
            if (relationship == null)
            {
                var faction = entity1.GetFaction();
                if (faction != null)
                {
                    return faction.GetRelationshipTo(entity2.GetFaction()) == FactionRelationship.Ally;
                }
            }

            // Also reached when entity1 has no faction; the null relationship is then compared
            // with AllyRelationship.
            return relationship == Relationship.AllyRelationship;
        }
    }
}
