/*
 * Exports the patrol points of a given PatrolRoute as a list of PatrolPointDefinition.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IPatrolPointExporter {
        List<PatrolPointDefinition> ExportAll(PatrolRoute patrolRoute);
    }
}
