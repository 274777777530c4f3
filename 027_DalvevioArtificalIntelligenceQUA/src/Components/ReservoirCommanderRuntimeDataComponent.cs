/*
 * Holds two integers of reservoir commander runtime state, both tagged for savegames.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class ReservoirCommanderRuntimeDataComponent : IComponent
    {
        /// <summary>
        /// Starts at 0, and nothing here limits its range, so negative values are accepted.
        /// </summary>
        [IncludeInSavegame]
        public int ContaminationLevel { get; set; }

        [IncludeInSavegame]
        public int ValvesClosed { get; set; }
    }
}
