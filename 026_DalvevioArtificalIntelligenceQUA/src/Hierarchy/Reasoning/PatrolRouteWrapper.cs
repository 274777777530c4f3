/*
 * Wraps a runtime patrol route and keeps its list of assigned entities in step with each agent's
 * own route reference. AddAgent moves an agent off any other route before joining this one.
 * GetDistanceToClosestPatrolPoint supplies the ranking used by the nearest-route searches.
 */
#region using

using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;

#endregion

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning
{
    public class PatrolRouteWrapper
    {
        private readonly RuntimePatrolRoute mRuntimePatrolRoute;

        public string ID => mRuntimePatrolRoute.ID;
        public RuntimePatrolRoute RuntimePatrolRoute => mRuntimePatrolRoute;
        public List<Entity> AssignedAIEntities => mRuntimePatrolRoute.AssignedAIEntities;
        public List<Tag> PatrolRouteTags => mRuntimePatrolRoute.PatrolRouteTags;

        public PatrolRouteWrapper(RuntimePatrolRoute runtimePatrolRoute) {
            mRuntimePatrolRoute = runtimePatrolRoute;
        }

        public void AddAgent(IAIAgent aiAgent) {
            // Leaving the old route first means that moving an agent does not leave it listed on
            // its previous route.
            if (aiAgent.PatrolRoute != null && aiAgent.PatrolRoute != RuntimePatrolRoute) {
                aiAgent.PatrolRoute.AssignedAIEntities.Remove(aiAgent.Entity);
            }
			
			// The Contains check makes a repeated add harmless, so the entity appears only once.
			if (!mRuntimePatrolRoute.AssignedAIEntities.Contains(aiAgent.Entity))
                mRuntimePatrolRoute.AssignedAIEntities.Add(aiAgent.Entity);
            aiAgent.SetPatrolRoute(RuntimePatrolRoute);
        }

        public void RemoveAgent(IAIAgent aiAgent) {
            mRuntimePatrolRoute.AssignedAIEntities.Remove(aiAgent.Entity);
            aiAgent.SetPatrolRoute(null);
        }

        public float GetDistanceToClosestPatrolPoint(IntVector2D gridPosition) {
            // The nearest point is chosen by squared distance, but the returned value is Abs of
            // the offset. A route without points returns float.MaxValue, so it ranks behind every
            // route that has points.
            var nearestPoint = mRuntimePatrolRoute.RuntimePatrolPoints.OrderBy(a => a.Position.DistanceToSquared(gridPosition)).ToList().FirstOrDefault();
            if (nearestPoint == null)
                return float.MaxValue;
            return (nearestPoint.Position - gridPosition).Abs();
        }

        public override string ToString() {
            return string.Format("PatrolRouteWrapper [{0}] PP[{1}] AE[{2}] AoI[{3}]", ID, mRuntimePatrolRoute.RuntimePatrolPoints.Count, mRuntimePatrolRoute.AssignedAIEntities.Count, mRuntimePatrolRoute.RuntimeAreaOfInterest.Id);
        }
    }
}
