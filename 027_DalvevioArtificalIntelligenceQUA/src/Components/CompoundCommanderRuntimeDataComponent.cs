/*
 * Groups alarm state for one commander: a flag, two tick counters, an idle-turn count, a death
 * counter and the name of the area under attack.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class CompoundCommanderRuntimeDataComponent : IComponent
    {
        [IncludeInSavegame]
        public bool Alarm {get;set;}

        [IncludeInSavegame]
        public int AlarmTick {get;set;}

        [IncludeInSavegame]
        public int ReinforcementsTick {get;set;}

        /// <summary>
        /// IdleTurns alone starts non-zero, at 2; the other counters start at 0 and AreaUnderAttack
        /// at null.
        /// </summary>
        [IncludeInSavegame]
        public int IdleTurns {get;set;} = 2;

        [IncludeInSavegame]
        public int MinionsDied {get;set;}

        [IncludeInSavegame]
        public string AreaUnderAttack {get;set;}
    }
}
