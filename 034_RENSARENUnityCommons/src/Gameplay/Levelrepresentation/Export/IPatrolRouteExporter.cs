/*
 * Exports patrol routes for a given AreaOfInterest as a list of PatrolRouteDefinition; the points
 * of each route go through IPatrolPointExporter, which takes a PatrolRoute.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IPatrolRouteExporter {
        List<PatrolRouteDefinition> ExportAll(AreaOfInterest areaOfInterest);
    }
}
