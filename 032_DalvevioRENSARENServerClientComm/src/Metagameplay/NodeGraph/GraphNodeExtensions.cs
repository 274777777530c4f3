/*
 * Picks the battle that a world-map node should start for a player. A story battle on the node
 * always wins. Otherwise a generic battle is chosen by pairing the node's hostile or neutral
 * occupants, highest agent priority first, with the node's generic battle components of the same
 * agent type. Ties in battle priority are broken by the supplied random number generator.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
    public static class GraphNodeExtensions
    {
        /// <summary>
        ///     Returns true in case the node holds a generic battle component or has a story battle assigned.
        /// </summary>
        public static bool GetWorldMapBattle(this IGraphNode graphNode, Entity playerEntity,
                                             IRandomNumberGenerator randomNumberGenerator,
                                             MissionOutcome missionOutcome,
                                             out WorldMapBattle   worldMapBattle)
        {
            // Outputs are cleared first so the false path always leaves worldMapBattle null.
            worldMapBattle = null;
            Entity             entity   = null;
            // Only the first story battle is used; null when the node has none.
            IBattleComponent   component     = graphNode.StoryBattles.FirstOrDefault();
            // Short-circuit: the generic search runs only when there is no story battle and a
            // player is given. For story battles the enemy entity stays null.
            if (component != null || (playerEntity != null
                    && GetGenericMap(graphNode, randomNumberGenerator, playerEntity, out component, out entity)))
            {
                worldMapBattle = new WorldMapBattle(graphNode, component, entity)
                {
                    Result = missionOutcome
                };
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true with the first occupant, in priority order, that has a matching generic
        /// battle. Both outputs are null on false.
        /// </summary>
        public static bool GetGenericMap(this IGraphNode graphNode, IRandomNumberGenerator randomNumberGenerator,
                                         Entity playerEntity, out IBattleComponent battleComponent, out Entity enemy)
        {
            // The player itself is excluded, and allied occupants are ignored. Only enemies and
            // neutrals can trigger a battle.
            Entity[] enemyOrNeutralOccupants = (from p in graphNode.OccupyingEntities
                                                where p != playerEntity && (p.IsFactionEnemyTo(playerEntity) || p.IsFactionNeutralTo(playerEntity))
                                                select p).ToArray();
            GenericBattleComponent[] genericBattleComponents = graphNode.Entity.GetComponents<GenericBattleComponent>().ToArray();
            if (enemyOrNeutralOccupants.Any() && genericBattleComponents.Any())
            {
                var occupantsByPriority = (from a in enemyOrNeutralOccupants
                                           select new {
                                               entity    = a,
                                               component = a.GetComponent<WorldMapAgentComponent>()
                                           } into a
                                           orderby a.component.Priority descending
                                           select a).ToArray();
                // Occupants with no battle of their agent type, or whose random pick yields null,
                // are skipped in favour of the next one.
                for (int i = 0; i < occupantsByPriority.Length; i++)
                {
                    var occupant = occupantsByPriority[i];
                    GenericBattleComponent[] matchingBattles = (from a in genericBattleComponents
                                                                where a.AgentType == occupant.component.AgentType
                                                                select a).ToArray();
                    if (!matchingBattles.Any())
                    {
                        continue;
                    }
                    // Example: matching battles with priorities 2, 5 and 5 give a maximum of 5.
                    // One of the two priority-5 battles is then drawn at random.
                    int priority = (from a in matchingBattles
                                    select a.Priority).Max();
                    IBattleComponent selectedBattle = randomNumberGenerator.SelectRandomItem(
                        (from a in matchingBattles
                         where a.Priority == priority
                         select a).ToArray());
                    if (selectedBattle != null)
                    {
                        enemy           = occupant.entity;
                        battleComponent = selectedBattle;
                        return true;
                    }
                }
            }
            battleComponent = null;
            enemy           = null;
            return false;
        }
    }
}
