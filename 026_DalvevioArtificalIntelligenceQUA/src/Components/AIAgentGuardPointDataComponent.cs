using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    /// <summary>
    /// The agent's progress at its guard point, saved with the game so a reloaded agent resumes
    /// where it was. An empty ID means no guard point.
    /// </summary>
    [SavegameRuntimeAddedComponent]
    public class AIAgentGuardPointDataComponent : IComponent
    {
        [IncludeInSavegame]
        public string CurrentGuardPointID { get; set; } = string.Empty;

        [IncludeInSavegame]
        public int CurrentGuardPointExectionCount { get; set; }

        [IncludeInSavegame]
        public int CurrentGuardPointActivityIndexListIndex { get; set; }

        [IncludeInSavegame]
        public List<int> CurrentGuardPointActivityGroupIndices { get; set; } = new List<int>();

        [UsedImplicitly]
        public AIAgentGuardPointDataComponent()
        {
        }

        /// <summary>
        /// Forgets the guard point and all progress at it.
        /// </summary>
        public void ClearGuardPointValues()
        {
            CurrentGuardPointID = string.Empty;
            CurrentGuardPointExectionCount = 0;
            CurrentGuardPointActivityIndexListIndex = 0;
            CurrentGuardPointActivityGroupIndices.Clear();
        }
    }
}
