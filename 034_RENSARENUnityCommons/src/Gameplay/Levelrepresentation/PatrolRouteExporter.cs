/*
 * Exports the patrol routes referenced by an AreaOfInterest. Each route gets its patrol points
 * from the shared static PatrolPointExporter and stores the owning area's ID as a back-reference,
 * so the area and its routes link to each other by ID.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Serialization;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    [IgnoreForCoverage]
    public class PatrolRouteExporter : IPatrolRouteExporter
    {
        private static readonly IPatrolPointExporter sPatrolPointExporter = new PatrolPointExporter();

        public List<PatrolRouteDefinition> ExportAll(AreaOfInterest areaOfInterest)
        {
            // The routes come from the area's PatrolRoutes list, not from its child objects, and
            // the list passes through NotNull before each route is exported.
            return
                areaOfInterest
                    .PatrolRoutes
                    .NotNull()
                    .Select(a => Export(a, areaOfInterest))
                    .ToList();
        }

        private static PatrolRouteDefinition Export(PatrolRoute patrolRoute, AreaOfInterest areaOfInterest)
        {
            // The points are exported before the route definition is built, so a point with a
            // missing ID aborts the export before any definition exists for this route.
            var patrolPointDefinitions = sPatrolPointExporter.ExportAll(patrolRoute);

            return
                new PatrolRouteDefinition
                {
                    ID = patrolRoute.ID,
                    PatrolPointDefinitions = patrolPointDefinitions,
                    AreaOfInterestID = areaOfInterest.ID,
                    TagStrings = patrolRoute.TagsAsStrings
                };
        }
    }
}
