/*
 * Wraps one runtime area-of-interest trigger for AI reasoning and builds wrappers for its guard
 * points and patrol routes once, in the constructor. The extension methods and squad logic query
 * and change these wrappers through the lists exposed here. Cells, tags and priority are read
 * through from the trigger on every access, while the center of gravity is fixed at construction.
 * It also holds tuning values for patrol and guard occupancy and answers nearest-route,
 * nearest-agent and in-area questions.
 */
#region using

using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Functional;

#endregion

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning
{
    public class AreaOfInterestWrapper
    {
        private readonly List<AreaOfInterestWrapper> mConnectedAreaOfInterestWrappers = new List<AreaOfInterestWrapper>();
        private readonly List<GuardPointWrapper> mGuardPointWrappers = new List<GuardPointWrapper>();
        private readonly List<PatrolRouteWrapper> mPatrolRouteWrappers = new List<PatrolRouteWrapper>();
        private readonly RuntimeAreaOfInterestTrigger mRuntimeAreaOfInterestTrigger;

        public IntVector2D CenterOfGravity { get; }
        public List<GuardPointWrapper> GuardPoints => mGuardPointWrappers;
        public List<PatrolRouteWrapper> PatrolRoutes => mPatrolRouteWrappers;
        /// <summary>
        /// ToList copies the trigger's cells on every access, so callers that read Area repeatedly,
        /// such as IsInArea, build a fresh list each time.
        /// </summary>
        public List<IntVector2D> Area => mRuntimeAreaOfInterestTrigger.AreaOfInterestDefinition.TriggerArea.ToList();
        /// <summary>
        /// Starts empty, and this class only hands the list out, so linking areas is done by
        /// whoever holds it.
        /// </summary>
        public List<AreaOfInterestWrapper> ConnectedAreas => mConnectedAreaOfInterestWrappers;
        public List<Tag> AreaTags => mRuntimeAreaOfInterestTrigger.AreaTags;
        public AreaOfInterestPriority Priority => mRuntimeAreaOfInterestTrigger.AreaOfInterestDefinition.Priority;
        public RuntimeAreaOfInterestTrigger RuntimeAreaOfInterestTrigger => mRuntimeAreaOfInterestTrigger;

        public int MinAgentsPerPatrolRoute { get; set; } = 0;
        public Dictionary<Tag, int> MinOccupiedGuardPoints { get; } = new Dictionary<Tag, int>();

        public AreaOfInterestWrapper(RuntimeAreaOfInterestTrigger runtimeAreaOfInterestTrigger) {
            mRuntimeAreaOfInterestTrigger = runtimeAreaOfInterestTrigger;
			
			foreach(var runtimeGuardPoint in mRuntimeAreaOfInterestTrigger.RuntimeGuardPoints)
				mGuardPointWrappers.Add(new GuardPointWrapper(runtimeGuardPoint));
			
			// Seeds a zero minimum for each guard point tag, so a lookup by any of those tags
			// finds a key.
			Tags.GuardPoint.GetAllTags().Apply(tag => MinOccupiedGuardPoints[tag] = 0);
			
			foreach(var runtimePatrolRoute in mRuntimeAreaOfInterestTrigger.RuntimePatrolRoutes)
				mPatrolRouteWrappers.Add(new PatrolRouteWrapper(runtimePatrolRoute));
				
			// This must come after the trigger is stored, because Area reads through it. Rounding
			// snaps the mean position to a grid cell, which need not lie inside the area itself.
			CenterOfGravity = Area.CenterOfGravity().RoundToIntVector2D();
        }

        public GuardPointWrapper GetClosestGuardPoint(IntVector2D agentGridPosition, float maxDistance, bool mustBeFree = true) {
            return mGuardPointWrappers.GetClosestGuardPoint(agentGridPosition, maxDistance, mustBeFree);
        }

        /// <summary>
        /// Returns null for an empty list, and ties keep list order.
        /// </summary>
        public IAIAgent GetClosestAgentFromList(IntVector2D guardPointPosition, List<IAIAgent> agentList) {
            return agentList.OrderBy(c => c.Entity.GetAgentGridPosition().DistanceToSquared(guardPointPosition)).ToList().FirstOrDefault();
        }

        public PatrolRouteWrapper GetClosestPatrolRoute(IntVector2D agentGridPosition, float maxDistance) {
            // With no routes, FirstOrDefault gives a default pair whose key is null, so null is
            // returned either way. The distance is compared to maxDistance as it is, without
            // squaring.
            var nearestPair = PatrolRoutes.ToDictionary(a => a, a => a.GetDistanceToClosestPatrolPoint(agentGridPosition)).OrderBy(b => b.Value).FirstOrDefault();
            var dist = nearestPair.Value;
            var nearestPatrolRoute = nearestPair.Key;
            if (dist > maxDistance)
                nearestPatrolRoute = null;
            return nearestPatrolRoute;
        }

        public PatrolRouteWrapper GetClosestPatrolRouteFromList(IntVector2D agentGridPosition, List<PatrolRouteWrapper> PatroleRouteList, float maxDistance) {
            // ToDictionary throws if the list holds the same wrapper twice. A route with no patrol
            // points scores float.MaxValue, so it loses to any route that has points.
            var nearestPair = PatroleRouteList.ToDictionary(a => a, a => a.GetDistanceToClosestPatrolPoint(agentGridPosition)).OrderBy(b => b.Value).FirstOrDefault();
            var dist = nearestPair.Value;
            var nearestPatrolRoute = nearestPair.Key;
            if (dist > maxDistance)
                nearestPatrolRoute = null;
            return nearestPatrolRoute;
        }

        /// <summary>
        /// True when every member stands in the area; an empty squad counts as inside.
        /// </summary>
        public bool AreInArea(IEnumerable<IAIAgent> aiAgents) {
            return aiAgents.All(a => this.IsInArea(a));
        }

        /// <summary>
        /// Entity version of the check above, with the same vacuous true for an empty list.
        /// </summary>
        public bool AreInArea(List<Entity> entities) {
            return entities.All(a => this.IsInArea(a));
        }

        /// <summary>
        /// Counts instead of requiring every member, so a squad half inside gives half its size.
        /// </summary>
        public int MembersInArea(IEnumerable<IAIAgent> aiAgents) {
            return aiAgents.Count(a => this.IsInArea(a));
        }

        public int MembersInArea(List<Entity> entities) {
            return entities.Count(a => this.IsInArea(a));
        }

        public override string ToString() {
            return string.Format("AreaOfInterestWrapper [{0}] GP[{1}] PR[{2}] CA[{3}] A[{4}]", RuntimeAreaOfInterestTrigger.Id, GuardPoints.Count, PatrolRoutes.Count, ConnectedAreas.Count, Area.Count);
        }
    }
}
