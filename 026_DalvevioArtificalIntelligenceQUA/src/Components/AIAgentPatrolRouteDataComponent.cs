using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    /// <summary>
    /// The agent's progress along its patrol route, saved with the game so a reloaded agent
    /// resumes where it was. Empty IDs mean no route or no point.
    /// </summary>
    [SavegameRuntimeAddedComponent]
    public class AIAgentPatrolRouteDataComponent : IComponent
    {
        [IncludeInSavegame]
        public string CurrentPatrolRouteID { get; set; } = string.Empty;

        [IncludeInSavegame]
        public string CurrentPatrolPointID { get; set; } = string.Empty;

        [IncludeInSavegame]
        public string LastPatrolPointID { get; set; } = string.Empty;

        [IncludeInSavegame]
        public int CurrentPatrolPointActivityIndexListIndex { get; set; }

        [IncludeInSavegame]
        public List<int> CurrentPatrolPointActivityGroupIndices { get; set; } = new List<int>();

        [UsedImplicitly]
        public AIAgentPatrolRouteDataComponent()
        {
        }

        /// <summary>
        /// Forgets the current patrol point and the progress at it; the route and the last point
        /// stay.
        /// </summary>
        public void ClearPatrolPointValues()
        {
            CurrentPatrolPointID = string.Empty;
            CurrentPatrolPointActivityIndexListIndex = 0;
            CurrentPatrolPointActivityGroupIndices.Clear();
        }

        /// <summary>
        /// Forgets the route, the last point and the current point.
        /// </summary>
        public void ClearPatrolRouteValues()
        {
            CurrentPatrolRouteID = string.Empty;
            LastPatrolPointID = string.Empty;
            ClearPatrolPointValues();
        }
    }
}
