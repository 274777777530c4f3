/*
 * Configures a world map battle node as an event trigger on WorldMapPostBattleEvent whose
 * parameter context expects a victory outcome. Only LevelName is marked for the savegame, as the
 * component id; the display and behaviour settings are skipped by the savegame and carried over by
 * Instantiate.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    public class GenericBattleComponent : EventTriggerComponent<WorldMapPostBattleEvent>, IBattleComponent
    {
        [IgnoreInSavegame] public int AgentType { get; set; }
        [IgnoreInSavegame] public string Icon { get; set; } = "";
        [IgnoreInSavegame] public int Priority { get; set; }

        [SavegameComponentId]
        public string LevelName { get; set; }
        [IgnoreInSavegame]
        public string LocaId { get; set; }

        /// <summary>
        /// Defaults to false here, unlike in StoryBattleComponent.
        /// </summary>
        [IgnoreInSavegame]
        public bool DeactivateAfterBattle { get; set; }

        [UsedImplicitly]
        public GenericBattleComponent()
        {
            // Every new instance starts with a context for MissionOutcome.Victory; Instantiate
            // then replaces it with the source's context.
            ParameterContext = new WorldmapPostBattleOwnerBattleComponentEventParameterContext
            {
                MissionOutcome = MissionOutcome.Victory
            };
        }

        public override object Instantiate()
        {
            return new GenericBattleComponent
            {
                LevelName = LevelName,
                LocaId = LocaId,
                Icon = Icon,
                AgentType = AgentType,
                Priority = Priority,
                DeactivateAfterExecution = DeactivateAfterExecution,
                DeactivateAfterBattle = DeactivateAfterBattle,
                TickInterval = TickInterval,
                Activities = Activities != null ? Activities.ToArray() : new Activity[0],
                ParameterContext = ParameterContext
            };
        }
    }
}
