using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    /// <summary>
    /// The data behind a team's points of interest, saved with the game; PointOfInterestManagement
    /// wraps each entry in a PointOfInterest and keeps this list in step with its own.
    /// </summary>
    [SavegameRuntimeAddedComponent]
    public class AITeamPointsOfInterestDataComponent : IComponent
    {
        [IncludeInSavegame]
        public List<PointOfInterest.Data> PointsOfInterest { get; set; } = new List<PointOfInterest.Data>();

        [UsedImplicitly]
        public AITeamPointsOfInterestDataComponent()
        {
        }
    }
}
