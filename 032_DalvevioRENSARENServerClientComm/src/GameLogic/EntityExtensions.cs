/*
 * Extension queries on entities about components, teams, tile footprint, visibility and stealth
 * kills.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public static class EntityExtensions
    {
        public static IEnumerable<T> ComponentOfType<T>(this IEnumerable<Entity> entities)
            where T : IComponent
        {
            // Flattens every T component of every entity, so an entity with two T components
            // yields both. Evaluation is deferred until the result is enumerated.
            return entities.Select(e => e.GetComponents<T>())
                .SelectMany(c => c);
        }

        public static bool IsAlwaysVisible(this Entity entity)
        {
            return
                !entity.HasComponent<TileVisibilityComponent>()
                && !entity.HasComponent<TeamInfoComponent>();
        }

        public static bool IsSameTeamAs(
            this Entity entity,
            TeamComponent otherTeamComponent)
        {
            // Null on either side gives false, as does an entity without its own TeamComponent.
            // Otherwise the two Team references are compared with ==.
            if(otherTeamComponent == null || entity == null)
            {
                return false;
            }

            TeamComponent entityTeamComponent;

            return entity.TryGetComponent(out entityTeamComponent) 
                && entityTeamComponent.Team == otherTeamComponent.Team;
        }

        public static bool IsMultiTile(this Entity entity)
        {
            TileOccupationComponent tileOccupationComponent;
            // An entity with one occupied tile, or with no TileOccupationComponent at all, counts
            // as single-tile.
            return entity.TryGetComponent(out tileOccupationComponent)
                   && tileOccupationComponent.Occupations.Count > 1;
        }


        public static bool CanBeStealthKilledBy(this Entity entity, Entity killer)
        {
            // Requires a StealthKillableComponent. Without a DetectionComponent, any entity that
            // is not dead or despawned qualifies; otherwise the killer must also be absent from
            // VisibleAgentsNear.
            if (entity.HasComponent<StealthKillableComponent>())
            {
                DetectionComponent detectionComponent;
                if (!entity.TryGetComponent(out detectionComponent))
                {
                    return !entity.IsAgentDeadOrDespawned();
                }

                bool isVisibleToAgent =
                    detectionComponent.VisibleAgentsNear.Contains(killer);

                if (!entity.IsAgentDeadOrDespawned() && !isVisibleToAgent)
                {
                    return true;
                }
            }

            return false;
        }

        public static T GetActiveOrInactiveComponent<T>(this Entity entity) where T : class, IComponent
        {
            // The deactivated lookup is tried only when no active component is found, so an active
            // one always takes precedence.
            T component = entity.GetComponent<T>();

            if (component == null)
            {
                component = entity.GetDeactivatedComponent<T>();
            }

            return component;
        }
    }
}
