/*
 * Collects a commander's turn-to-turn state in one component: an attacker threshold, an alarm
 * flag, a phase index, two area names and two entity lists. No logic lives here; other code reads
 * and sets every property.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class BaseCommanderRuntimeDataComponent : IComponent
    {
        [IncludeInSavegame]
        public int MinimumAttackerCount {get;set;} = -1;

        [IncludeInSavegame]
        public bool Alarm {get;set;}

        /// <summary>
        /// Both lists start empty, so callers can Add without a null check unless a setter stores
        /// null.
        /// </summary>
        [IncludeInSavegame]
        public List<Entity> ReinforcementsBehaviourExecuted {get;set;} = new List<Entity>();

        [IncludeInSavegame]
        public List<Entity> RespawnBehaviourExecuted {get;set;} = new List<Entity>();

        [IncludeInSavegame]
        public int CurrentPhase {get;set;} = -1;

        [IncludeInSavegame]
        public string DefaultDefendArea { get; set; }

        [IncludeInSavegame]
        public string DefaultAttackArea { get; set; }
    }
}
