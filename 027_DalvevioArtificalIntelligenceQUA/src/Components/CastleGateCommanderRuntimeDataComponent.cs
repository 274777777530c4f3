/*
 * Holds a round counter, three LastBlissEvent slots, an event count and three mode flags as one
 * component with no logic of its own.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components {
    [SavegameRuntimeAddedComponent]
    public class CastleGateCommanderRuntimeDataComponent : IComponent {
        [IncludeInSavegame]
        public int CurrentRoundInAlarm { get; set; }

        /// <summary>
        /// Starting values differ: slot 1 is 2, slots 2 and 3 are -1 and BlissEventCount is 1, so
        /// code reading them must treat these numbers as the fresh state.
        /// </summary>
        [IncludeInSavegame]
        public int LastBlissEvent1 { get; set; } = 2;

        [IncludeInSavegame]
        public int LastBlissEvent2 { get; set; } = -1;

        [IncludeInSavegame]
        public int LastBlissEvent3 { get; set; } = -1;

        [IncludeInSavegame]
        public int BlissEventCount { get; set; } = 1;
        
        [IncludeInSavegame]
        public bool IsBlissEvent { get; set; }
        
        [IncludeInSavegame]
        public bool IsSuperSoldierSpawn { get; set; }

        [IncludeInSavegame]
        public bool IsAllAttack { get; set;  }
    }
}
