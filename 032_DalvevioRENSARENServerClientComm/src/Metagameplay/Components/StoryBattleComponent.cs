/*
 * Configures a story battle node as an event trigger on WorldMapPostBattleEvent, with a parameter
 * context that expects a victory outcome. Its defaults differ from GenericBattleComponent: it
 * deactivates after the battle, it adds a StoryRelationship set to Enemy, and it has no Priority.
 * Only LevelName is marked for the savegame, as the component id.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    public class StoryBattleComponent : EventTriggerComponent<WorldMapPostBattleEvent>, IBattleComponent
    {
        /// <summary>
        /// Defaults to true, and Instantiate carries over whatever value the source holds.
        /// </summary>
        [IgnoreInSavegame] public bool DeactivateAfterBattle { get; set; } = true;
        [IgnoreInSavegame] public int AgentType { get; set; } = GameLogicIDs.MetagameplayAgentTypes.Default;
        [IgnoreInSavegame] public FactionRelationship StoryRelationship { get; set; } = FactionRelationship.Enemy;

        public StoryBattleComponent()
        {
            // Instantiate overwrites this context with the source's own.
            ParameterContext = new WorldmapPostBattleOwnerBattleComponentEventParameterContext
            {
                MissionOutcome = MissionOutcome.Victory
            };
        }

        [IgnoreInSavegame]
        public string Icon { get; set; }

        [SavegameComponentId]
        public string LevelName { get; set; }

        [IgnoreInSavegame]
        public string LocaId { get; set; }

        public override object Instantiate()
        {
            return new StoryBattleComponent
            {
                LevelName = LevelName,
                LocaId = LocaId,
                Icon = Icon,
                StoryRelationship = StoryRelationship,
                DeactivateAfterBattle = DeactivateAfterBattle,
                AgentType = AgentType,
                DeactivateAfterExecution = DeactivateAfterExecution,
                TickInterval = TickInterval,
                Activities = Activities != null ? Activities.ToArray() : new Activity[0],
                ParameterContext = ParameterContext
            };
        }
    }
}
