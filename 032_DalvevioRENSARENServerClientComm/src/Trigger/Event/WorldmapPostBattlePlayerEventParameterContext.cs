/*
 * Post-battle trigger filter seen from the player: the player entity carried by the event is
 * source, and the entity of the battle's graph node is target. Flags can exclude story or generic
 * battles, and the outcome filter can be disabled.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Events;

// ReSharper disable RedundantCheckBeforeAssignment

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
    public class WorldmapPostBattlePlayerEventParameterContext : IEventParameterContext<WorldMapPostBattleEvent>
    {
        public MissionOutcome MissionOutcome { get; set; }

        /// <summary>
        /// All three flags default to true, so by default only the outcome is checked.
        /// </summary>
        public bool FilterOutcome { get; set; } = true;

        public bool AllowStoryBattle { get; set; } = true;

        public bool AllowGenericBattle { get; set; } = true;

        [UsedImplicitly]
        public WorldmapPostBattlePlayerEventParameterContext()
        {
        }

        public void FillParameters(EventTriggerParametersBuilder builder, WorldMapPostBattleEvent eventData, Entity owningEntity, IGameworldInstance gameworldInstance)
        {
            builder.WithSource(eventData.PlayerEntity);
            builder.WithTarget(eventData.WorldMapBattle.GraphNode.Entity);
        }

        public bool IsValid(WorldMapPostBattleEvent eventData, EventTriggerComponent<WorldMapPostBattleEvent> triggerComponent)
        {
            // Checks run in the order story, generic, outcome. Example: with AllowStoryBattle
            // false, a StoryBattleComponent returns false whatever the outcome. A component of
            // neither type passes both type checks.
            if (!AllowStoryBattle && eventData.WorldMapBattle.BattleComponent is StoryBattleComponent)
            {
                return false;
            }

            if (!AllowGenericBattle && eventData.WorldMapBattle.BattleComponent is GenericBattleComponent)
            {
                return false;
            }

            if (FilterOutcome && eventData.WorldMapBattle.Result != MissionOutcome)
            {
                return false;
            }

            return true;
        }
    }
}
