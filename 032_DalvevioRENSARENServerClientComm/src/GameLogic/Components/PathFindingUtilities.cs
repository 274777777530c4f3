/*
 * Pathfinding helpers that gather extra per-cell flags for an entity and classify other entities
 * by team relationship. GetAdditionalCellInformation passes one shared dictionary to
 * EnemyPerception for every member of the entity's team and returns it. IsEnemy and IsNeutral look
 * up the relationship between the two entities' teams in a TeamInfoComponent.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public static class PathFindingUtilities
    {
        public static Dictionary<IntVector2D, CellFlags> GetAdditionalCellInformation (
            Entity entity,
            IGameworldInstance gameworldInstance)
        {
            var cellFlags = new Dictionary<IntVector2D, CellFlags> ();

            TeamComponent teamComponent;
            // An entity without a TeamComponent gets an empty dictionary back.
            if (entity.TryGetComponent (out teamComponent))
            {
                foreach (Entity memberEntity in teamComponent.Team.Members)
                {
                    EnemyPerception (memberEntity, gameworldInstance, cellFlags);
                }
            }

            return cellFlags;
        }

        private static void EnemyPerception (
            Entity entity,
            IGameworldInstance gameworldInstance,
            Dictionary<IntVector2D, CellFlags> cellInformation)
        {
        }

        private static void SetPerceptionCellInformation (
            Dictionary<IntVector2D, CellFlags> cellInformation,
            IConcealmentSystem concealmentSystem,
            Entity sourceEntity,
            Entity targetEntity)
        {
            concealmentSystem.IsConcealed (sourceEntity, targetEntity);
        }

        /// <summary>
        /// Returns false without querying teamInfoComponent when GetComponent yields null for
        /// either entity. Otherwise returns the Hostile flag of the relationship, looked up with
        /// this entity's team id first and the other's second.
        /// </summary>
        public static bool IsEnemy (Entity entity, Entity otherEntity, TeamInfoComponent teamInfoComponent)
        {
            TeamComponent otherTeam = otherEntity.GetComponent<TeamComponent> ();
            TeamComponent entityTeam = entity.GetComponent<TeamComponent> ();

            return entityTeam != null && otherTeam != null &&
                   teamInfoComponent.GetRelationship (entityTeam.Team.ID, otherTeam.Team.ID).Hostile;
        }

        /// <summary>
        /// Same checks and argument order as IsEnemy, but returns the relationship's Neutral flag.
        /// </summary>
        public static bool IsNeutral (Entity entity, Entity otherEntity, TeamInfoComponent teamInfoComponent)
        {
            TeamComponent otherTeam = otherEntity.GetComponent<TeamComponent> ();
            TeamComponent entityTeam = entity.GetComponent<TeamComponent> ();

            return entityTeam != null && otherTeam != null &&
                   teamInfoComponent.GetRelationship (entityTeam.Team.ID, otherTeam.Team.ID).Neutral;
        }
    }
}
