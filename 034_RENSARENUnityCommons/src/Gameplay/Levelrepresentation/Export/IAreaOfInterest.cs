/*
 * An area of interest for export: it combines the team-area and trigger-identity members and adds
 * a priority.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IAreaOfInterest : ITeamSpecificArea, IIdentifieableTrigger {
        AreaOfInterestPriority Priority { get; }
    }
}
