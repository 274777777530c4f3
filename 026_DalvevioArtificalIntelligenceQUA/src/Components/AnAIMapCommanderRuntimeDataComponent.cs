/*
 * Saved state for a map commander. It holds a tracker with sets of tracked game logic ids and AI
 * agent ids, a list of turn events that each name a function and a target round, the current
 * round, and the commander agent id. CurrentRound and CommanderAgent start at -1 until assigned.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    [SavegameRuntimeAddedComponent]
    public class AnAIMapCommanderRuntimeDataComponent : IComponent
    {
        [IncludeInSavegame]
        public EntityTrackerData EntityTracker { get; set; } = new EntityTrackerData();

        [IncludeInSavegame]
        public List<TurnEventData> TurnEvents { get; set; } = new List<TurnEventData>();

        [IncludeInSavegame]
        public int CurrentRound { get; set; } = -1;

        [IncludeInSavegame]
        public int CommanderAgent { get; set; } = -1;

        public class EntityTrackerData
        {
            /// <summary>
            /// These are HashSets, so adding an id that is already tracked does nothing.
            /// </summary>
            public HashSet<int> TrackedGameLogicIds { get; set; } = new HashSet<int>();
            public HashSet<int> TrackedAIAgents { get; set; } = new HashSet<int>();
        }

        public class TurnEventData
        {
            public string Function;
            public int TargetRound;
        }
    }
}
