/*
 * Exports the PatrolPoint components found under a PatrolRoute as PatrolPointDefinitions, in the
 * order GetComponentsInChildren returns them. Each point's position comes from the trigger tiles
 * of its child colliders. Points are chained by ID through NextPatrolPointID, so a point and any
 * next point it names must both carry an ID. A missing ID throws ArgumentException, which
 * propagates out through the route and area exporters.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    [IgnoreForCoverage]
    public class PatrolPointExporter : IPatrolPointExporter
    {
        /// <summary>
        /// Collects active points at any depth below the route, including the route's own
        /// GameObject. The route is passed along so that each definition records its PatrolRouteID.
        /// </summary>
        public List<PatrolPointDefinition> ExportAll(PatrolRoute patrolRoute)
        {
            return patrolRoute
                .GetComponentsInChildren<PatrolPoint>()
                .Select(a => Export(a, patrolRoute))
                .ToList();
        }

        private static PatrolPointDefinition Export(PatrolPoint patrolPoint, PatrolRoute patrolRoute)
        {
            var triggerArea = TeamSpecificArea.DetermineArea(
                patrolPoint.GetComponentsInChildren<Collider>(), patrolPoint.name).ToArray();

            if (string.IsNullOrEmpty(patrolPoint.ID))
            {
                throw new System.ArgumentException(string.Format("No ID set on PatrolPoint! {0}", patrolPoint.name));
            }

            // A null NextPatrolPoint is allowed and exports as an empty ID, ending the chain. Only
            // a successor that is set but has no ID is rejected.
            if (patrolPoint.NextPatrolPoint != null
                && string.IsNullOrEmpty(patrolPoint.NextPatrolPoint.ID))
            {
                throw new System.ArgumentException(string.Format(
                    "Next PatrolPoint set on {0}, but Next PatrolPoint has no ID! {1}",
                    patrolPoint.name, patrolPoint.NextPatrolPoint.name));
            }

            // Position is the CenterOfGravity of the trigger tiles rounded to tile coordinates.
            // The activity groups are converted through DefaultLevelFactory and copied into a new
            // list.
            return new PatrolPointDefinition
                   {
                       ID = patrolPoint.ID,
                       Position = triggerArea.CenterOfGravity().RoundToIntVector2D(),
                       ViewDirection = patrolPoint.ViewDirection,
                       NextPatrolPointID =
                           patrolPoint.NextPatrolPoint != null ? patrolPoint.NextPatrolPoint.ID : "",
                       PatrolRouteID = patrolRoute.ID,
                       ExecutionMode = patrolPoint.ExecutionMode,
                       ExecutionCount = patrolPoint.ExecutionCount,
                       ExecutionCountMode = patrolPoint.ExecutionCountMode,
                       MaximumDistance = patrolPoint.MaximumDistance,
                       MaximumViewDirectionDeviation = patrolPoint.MaximumViewDirectionDeviation,
                       Activities =
                           DefaultLevelFactory.ConvertTriggerActivityGroups(patrolPoint.ActivityGroups).ToList()
                   };
        }
    }
}
