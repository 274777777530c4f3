/*
 * Builds runtime area-of-interest triggers from the level data once, at construction, and then
 * answers queries against that fixed list. At construction it links each area to its connected
 * areas and registers the identified areas as suspendable triggers. It also hands each area's
 * definition to the trigger position component. Later calls pick the best active area for a team
 * and the nearest free guard point or nearest patrol point. They also release guard points when an
 * AI entity goes away. Every query reads the same list, so guard point assignments changed through
 * one call are seen by the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class AreaOfInterestController : IAreaOfInterestController
    {
        private readonly List<RuntimeAreaOfInterestTrigger> mRuntimeAreaOfInterestTriggers = new List<RuntimeAreaOfInterestTrigger>();

        public List<RuntimeAreaOfInterestTrigger> RuntimeAreaOfInterestTriggers
        {
            get { return mRuntimeAreaOfInterestTriggers; }
        }

        public AreaOfInterestController(
            ITriggerSystem triggerSystem,
            ILevelData levelData,
            IStatusValueSystem statusValueSystem,
            ITriggerPositionComponent triggerPositionComponent)
        {
            var runtimeLevelData = levelData;
            // When the definitions are null or empty, the field keeps its initial empty list, so
            // every query later returns null or does nothing instead of throwing.
            if (runtimeLevelData.AreaOfInterestDefinitions != null && runtimeLevelData.AreaOfInterestDefinitions.Any())
            {
                mRuntimeAreaOfInterestTriggers =
                    runtimeLevelData.AreaOfInterestDefinitions.Select(p => new RuntimeAreaOfInterestTrigger(p, statusValueSystem)).ToList();

                foreach (var runtimeAreaOfInterest in mRuntimeAreaOfInterestTriggers)
                {
                    // Connections are resolved only after the whole list exists, so an area may
                    // name one that comes later in the level data. An ID that matches no area
                    // yields null from FirstOrDefault and is dropped by NotNull. If several areas
                    // share an ID, the first one in list order is linked.
                    var connectedRuntimeAreaOfInterestTrigger =
                        runtimeAreaOfInterest.AreaOfInterestDefinition.ConnectedAreasOfInterestIDs.Select(
                        connectedID => mRuntimeAreaOfInterestTriggers.FirstOrDefault(runtimeAreas => runtimeAreas.Id == connectedID)).
                        NotNull().
                        ToList();

                    runtimeAreaOfInterest.ConnectedRuntimeAreasOfInterest.AddRange(connectedRuntimeAreaOfInterestTrigger);
                }

                // Only areas with a non-empty Id are registered as suspendable. Areas without an
                // Id stay in the list and are still used by the queries.
                triggerSystem.RegisterSuspendableTrigger(
                    mRuntimeAreaOfInterestTriggers.Where(p => !String.IsNullOrEmpty(p.Id))
                        .Select(poi => (ISuspendableTrigger) poi));

                foreach (var runtimeAreaOfInterest in mRuntimeAreaOfInterestTriggers)
                {
                    triggerPositionComponent.AddPositionIfTriggerHasId(runtimeAreaOfInterest.Definition);
                }
            }
        }

        /// <summary>
        /// Frees every guard point held by the removed entity so GetClosestFreeGuardPoint can offer
        /// it again. Matching is by reference, not by equality. A null entity returns at once
        /// without changing any guard point.
        /// </summary>
        public void OnAIEntityRemoved(Entity entity)
        {
            if (entity == null)
            {
                return;
            }

            // ToList materialises the matches before Apply changes AssociatedAIEntity, so the
            // filter is not re-run over points that are being changed.
            mRuntimeAreaOfInterestTriggers.
                SelectMany(a => a.RuntimeGuardPoints).
                Where(b => ReferenceEquals(b.AssociatedAIEntity, entity)).
                ToList().
                Apply(a => a.AssociatedAIEntity = null);
        }

        /// <summary>
        /// Keeps only areas that are active and apply to the team, then sorts them by higher
        /// priority first and shorter custom distance second. It returns the first one, or the
        /// default value when no area qualifies.
        /// </summary>
        public IAreaOfInterestDefinition GetActiveAreaOfInterest(int teamId, IntVector2D actorPosition)
        {
            var sortedAreasOfInterest =
                mRuntimeAreaOfInterestTriggers
                .Where(pt => pt.IsActive && pt.AppliesToTeam(teamId))
                .Select(poi => poi.AreaOfInterestDefinition)
                .ToList();

            sortedAreasOfInterest.Sort((a, b) => CompareAreasOfInterest(a, b, actorPosition));
            return sortedAreasOfInterest.FirstOrDefaultAotCompatible();
        }

        /// <summary>
        /// Looks at free guard points in every area, whether or not that area is active, and takes
        /// the one with the smallest squared distance. A maxDistance of zero or less turns off the
        /// range check. For example, with maxDistance 5 and a nearest squared distance of 30, the
        /// check 30 &gt; 25 makes the result null.
        /// </summary>
        public RuntimeGuardPoint GetClosestFreeGuardPoint(IntVector2D agentGridPosition, float maxDistance = -1)
        {
            var guardPoints =
                  mRuntimeAreaOfInterestTriggers.SelectMany(a => a.RuntimeGuardPoints.Where(b =>
                      b.AssociatedAIEntity == null))
                      .OrderBy(c => c.Position.DistanceToSquared(agentGridPosition))
                      .ToList();

            var retVal = guardPoints.FirstOrDefault();

            if (retVal != null && maxDistance > 0 && retVal.Position.DistanceToSquared(agentGridPosition) > maxDistance * maxDistance)
            {
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Works like GetClosestFreeGuardPoint but searches every point of every patrol route. It
        /// does not check whether a point is taken, so the nearest point is returned even if
        /// another agent uses it.
        /// </summary>
        public RuntimePatrolPoint GetClosestPatrolPoint(IntVector2D agentGridPosition, float maxDistance = -1)
        {
            var patrolPoints =
                  mRuntimeAreaOfInterestTriggers.SelectMany(a => a.RuntimePatrolRoutes.SelectMany(b => b.RuntimePatrolPoints))
                      .OrderBy(c => c.Position.DistanceToSquared(agentGridPosition))
                      .ToList();

            var retVal = patrolPoints.FirstOrDefault();

            if (retVal != null && maxDistance > 0 && retVal.Position.DistanceToSquared(agentGridPosition) > maxDistance * maxDistance)
            {
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Sort comparison. A negative result puts a before b. Higher priority wins first, and
        /// among equal priorities the one nearer the actor by CalculateCustomDistance wins.
        /// </summary>
        private int CompareAreasOfInterest(IAreaOfInterestDefinition a, IAreaOfInterestDefinition b, IntVector2D actorPosition)
        {
            if (a.Priority != b.Priority)
            {
                // Subtracting in reverse order sorts in descending priority. With a at priority 3
                // and b at priority 1, the result is 1 - 3 = -2, so a comes first.
                return (int)b.Priority - (int)a.Priority;
            }

            var distanceA = actorPosition.CalculateCustomDistance(a.Position);
            var distanceB = actorPosition.CalculateCustomDistance(b.Position);

            return distanceA.CompareTo(distanceB);
        }
    }
}
