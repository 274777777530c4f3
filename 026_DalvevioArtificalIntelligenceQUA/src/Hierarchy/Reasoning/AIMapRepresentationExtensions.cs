/*
 * Extension methods that answer spatial and tag queries on areas of interest. They cover distances
 * from agents or groups to an area's cells or its center of gravity, membership tests, picking a
 * squad by distance, filtering guard points and patrol routes by tags, and finding the nearest
 * guard point or patrol route across several areas. The cross-area searches ask each
 * AreaOfInterestWrapper for its own winner and then rank those winners against each other.
 */
#region using

using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compatibility.Math;

#endregion

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning
{
    public static class AIMapRepresentationExtensions {
        /// <summary>
        /// Returns the squared distance, cast to int, from the position to the nearest cell of the
        /// area. For example, a cell offset by (3,4) gives 25, not 5.
        /// </summary>
        public static int DistanceToClosestPointInArea(this AreaOfInterestWrapper areaOfInterest, IntVector2D agentGridPosition) {
        	return (int)areaOfInterest.GetClosestPointOfArea(agentGridPosition).DistanceToSquared(agentGridPosition);
        }

        
        /// <summary>
        /// Scans every cell of Area, which is rebuilt as a new list on each access. First throws
        /// when the area has no cells, and on a tie the earliest cell in area order wins because
        /// OrderBy is stable.
        /// </summary>
        public static IntVector2D GetClosestPointOfArea(this AreaOfInterestWrapper areaOfInterest, IntVector2D agentGridPosition) {
            return areaOfInterest.Area
                                 .OrderBy(a => a.DistanceToSquared(agentGridPosition))
                                 .First();
        }

        /// <summary>
        /// Mean squared distance of the members from the center of gravity. The group must not be
        /// empty, since the sum is divided by its count.
        /// </summary>
        public static float GetGroupDistanceToAreaOfInterestCoG(this AreaOfInterestWrapper areaOfInterest, List<Entity> entityGroup) {
            return entityGroup.Sum(a => areaOfInterest.CenterOfGravity.DistanceToSquared(a.GetAgentGridPosition())) / entityGroup.Count;
        }

        /// <summary>
        /// Integer mean of each member's squared distance to its nearest area cell, truncated:
        /// squared distances 4 and 9 give 13 / 2 = 6. An empty list divides an int by zero and
        /// throws.
        /// </summary>
        public static int GetSquadDistanceToAreaOfInterest(this AreaOfInterestWrapper areaOfInterest, List<Entity> entityGroup) {
            return entityGroup.Sum(a => areaOfInterest.DistanceToClosestPointInArea(a.GetAgentGridPosition())) / entityGroup.Count;
        }

        public static bool IsInArea(this AreaOfInterestWrapper self, IntVector2D position) {
            return self.Area.Contains(position);
        }
        
        public static bool IsInArea(this AreaOfInterestWrapper self, Entity entity) {
            return self.IsInArea(entity.GetAgentGridPosition());
        }

        public static bool IsInArea(this AreaOfInterestWrapper self, IAIAgent aiAgent) {
            return self.IsInArea(aiAgent.Entity);
        }

        /// <summary>
        /// These squad pickers return null for an empty list, and on ties the squad earlier in the
        /// list wins.
        /// </summary>
        public static AISquad GetAISquadClosestToCoG(this AreaOfInterestWrapper self, List<AISquad> squads) {
            return squads.OrderBy(a => a.DistanceFromSquadCoG(self.CenterOfGravity)).FirstOrDefault();
        }
        
        public static AISquad GetAISquadWithMemberClosestToCoG(this AreaOfInterestWrapper self, List<AISquad> squads) {
            return squads.OrderBy(a => a.DistanceFromClosestSquadMember(self.CenterOfGravity)).FirstOrDefault();
        }

        /// <summary>
        /// Orders ascending, so this picks the squad whose farthest member is the least far from
        /// the center of gravity.
        /// </summary>
        public static AISquad GetAISquadWithMemberFurthestToCoG(this AreaOfInterestWrapper self, List<AISquad> squads) {
            return squads.OrderBy(a => a.DistanceFromFurthestSquadMember(self.CenterOfGravity)).FirstOrDefault();
        }

        public static List<GuardPointWrapper> GetGuardPointsWithTags(this AreaOfInterestWrapper self, params Tag[] tags) {
            return self.GuardPoints.GetAllWithTags(tags);
        }
        
        public static List<GuardPointWrapper> GetGuardPointsWithAnyTag(this AreaOfInterestWrapper self, params Tag[] tags) {
            return self.GuardPoints.GetAllWithAnyTag(tags);
        }

        /// <summary>
        /// Each area first returns its own nearest guard point within maxDistance, or null. The
        /// nulls are dropped and the nearest survivor wins, so the result is null when no area has
        /// one.
        /// </summary>
        public static GuardPointWrapper GetClosestGuardPoint(this IEnumerable<AreaOfInterestWrapper> self, IntVector2D gridPosition, float maxDistance, bool mustBeFree = true) {
            return self.ToList()
                       .Select(a => a.GetClosestGuardPoint(gridPosition, maxDistance, mustBeFree))
                       .NotNull()
                       .OrderBy(c => c.GridPosition.DistanceToSquared(gridPosition))
                       .ToList()
                       .FirstOrDefault();
        }
        
        /// <summary>
        /// Same two-stage search as the guard point version, ranking the per-area winners by the
        /// distance to their nearest patrol point.
        /// </summary>
        public static PatrolRouteWrapper GetClosestPatrolRoute(this IEnumerable<AreaOfInterestWrapper> self, IntVector2D gridPosition, float maxDistance, bool mustBeFree = true) {
            return self.ToList()
                       .Select(a => a.GetClosestPatrolRoute(gridPosition, maxDistance))
                       .NotNull()
                       .OrderBy(c => c.GetDistanceToClosestPatrolPoint(gridPosition))
                       .FirstOrDefault();
        }

        public static List<PatrolRouteWrapper> GetPatrolRoutesWithTags(this AreaOfInterestWrapper self, params Tag[] tags) {
            return self.PatrolRoutes.GetAllWithTags(tags);
        }
        
        public static List<PatrolRouteWrapper> GetPatrolRoutesWithAnyTag(this AreaOfInterestWrapper self, params Tag[] tags) {
            return self.PatrolRoutes.GetAllWithAnyTag(tags);
        }
    
        /// <summary>
        /// Keeps items that carry every given tag. With no tags, All is vacuously true, so the
        /// whole list comes back.
        /// </summary>
        public static List<GuardPointWrapper> GetAllWithTags(this List<GuardPointWrapper> self, params Tag[] tags) {
            return self.Where(a => tags.All(tag => a.GuardPointTags.Contains(tag))).ToList();
        }

        /// <summary>
        /// Keeps items that carry at least one given tag. With no tags nothing matches, so the
        /// result is empty.
        /// </summary>
        public static List<GuardPointWrapper> GetAllWithAnyTag(this List<GuardPointWrapper> self, params Tag[] tags) {
            return self.Where(a => tags.Any(tag => a.GuardPointTags.Contains(tag))).ToList();
        }

        public static List<PatrolRouteWrapper> GetAllWithTags(this List<PatrolRouteWrapper> self, params Tag[] tags) {
            return self.Where(a => tags.All(tag => a.PatrolRouteTags.Contains(tag))).ToList();
        }

        public static List<PatrolRouteWrapper> GetAllWithAnyTag(this List<PatrolRouteWrapper> self, params Tag[] tags) {
            return self.Where(a => tags.Any(tag => a.PatrolRouteTags.Contains(tag))).ToList();
        }

        /// <summary>
        /// The nearest guard point (free ones only when mustBeFree), or null when there is none or
        /// it lies farther than maxDistance.
        /// </summary>
        public static GuardPointWrapper GetClosestGuardPoint(this List<GuardPointWrapper> self, IntVector2D gridPosition, float maxDistance, bool mustBeFree = true) {
            var nearest = self.Where(a => !mustBeFree || a.Free)
                              .OrderBy(a => a.GridPosition.DistanceToSquared(gridPosition))
                              .FirstOrDefault();
            // The limit is squared to match DistanceToSquared. A maxDistance of 3 allows squared
            // distances up to 9, so a point at offset (1,3), with a squared distance of 10, yields
            // null.
            if (nearest == null || nearest.GridPosition.DistanceToSquared(gridPosition) > maxDistance * maxDistance)
                return null;
            return nearest;
        }
    }
}
