/*
 * Builds the runtime form of a patrol route: one runtime point per point definition, each linked
 * back to this route and to its successor. Linking runs as a second pass over the definitions
 * after all points exist, so a successor can be any point of the route, including an earlier one.
 * Tags are resolved once. The assigned AI entities list starts empty and, like the area of
 * interest, is filled in from outside.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    /// <summary>
    ///     Runtime representation of a <see cref="PatrolRouteDefinition" />. Contains all validated and associated information
    ///     (e.g. <see cref="Entity" />s, <see cref="PatrolPointDefinition" />s).
    /// </summary>
    public class RuntimePatrolRoute
    {
        private readonly PatrolRouteDefinition mPatrolRouteDefinition;
        private readonly List<Tag> mPatrolRouteTags;
        private readonly List<RuntimePatrolPoint> mRuntimePatrolPoints;

        public string ID => mPatrolRouteDefinition.ID;

        public List<RuntimePatrolPoint> RuntimePatrolPoints => mRuntimePatrolPoints;

        public List<Entity> AssignedAIEntities { get; } = new List<Entity>();

        public RuntimeAreaOfInterestTrigger RuntimeAreaOfInterest { get; set; }

        public List<Tag> PatrolRouteTags => mPatrolRouteTags;

        public RuntimePatrolRoute(PatrolRouteDefinition patrolRouteDefinition)
        {
            mPatrolRouteDefinition = patrolRouteDefinition;
            // Route tag strings that resolve to null are dropped by NotNull.
            mPatrolRouteTags = mPatrolRouteDefinition.TagStrings.Select(new Func<string, Tag>(Gameworld.Tags.Tags.PatrolRoute.GetTagFromString)).NotNull().ToList();
            mRuntimePatrolPoints = patrolRouteDefinition.PatrolPointDefinitions.ConvertAll(a => new RuntimePatrolPoint(a));

            foreach (PatrolPointDefinition patrolPointDefinition in patrolRouteDefinition.PatrolPointDefinitions)
            {
                // Point IDs must be unique within the route, because Single throws if an ID
                // matches more than one point.
                RuntimePatrolPoint runtimePatrolPoint = mRuntimePatrolPoints.Single(a => a.ID == patrolPointDefinition.ID);
                runtimePatrolPoint.RuntimePatrolRoute = this;

                if (patrolPointDefinition.NextPatrolPointDefintion != null)
                {
                    // Successors are looked up by ID among this route's points only, and a next ID
                    // outside the route leaves NextPatrolPoint null. Example: if B names A as
                    // next, B links back to A and the route loops.
                    RuntimePatrolPoint nextPatrolPoint = mRuntimePatrolPoints.FirstOrDefault(a => a.ID == patrolPointDefinition.NextPatrolPointDefintion.ID);
                    if (nextPatrolPoint != null)
                    {
                        runtimePatrolPoint.NextPatrolPoint = nextPatrolPoint;
                    }
                }
            }
        }

        public override string ToString()
        {
            // Expects RuntimeAreaOfInterest to be set before this is called.
            return $"RuntimePatrolRoute[{ID}] PoI[{RuntimeAreaOfInterest.Id}] Points[{RuntimePatrolPoints.Count}]";
        }
    }
}
