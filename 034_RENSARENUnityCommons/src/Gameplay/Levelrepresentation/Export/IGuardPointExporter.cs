/*
 * Exports guard points for a given AreaOfInterest as a list of GuardPointDefinition.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IGuardPointExporter {
        List<GuardPointDefinition> ExportAll(AreaOfInterest poi);
    }
}
