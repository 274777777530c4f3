/*
 * Post-battle trigger filter with the owning entity as source and the battle's graph node entity
 * as target. It filters by battle component type and, optionally, by mission outcome.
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
    public class WorldmapPostBattleTargetNodeOwnerEventParameterContext : IEventParameterContext<WorldMapPostBattleEvent>
    {
        public MissionOutcome MissionOutcome { get; set; }

        /// <summary>
        /// Defaults to true; when false, any battle result passes.
        /// </summary>
        public bool FilterOutcome { get; set; } = true;

        public bool AllowStoryBattle { get; set; } = true;

        /// <summary>
        /// Both battle type flags default to true, so every battle type gets through until one of
        /// them is set to false.
        /// </summary>
        public bool AllowGenericBattle { get; set; } = true;

        [UsedImplicitly]
        public WorldmapPostBattleTargetNodeOwnerEventParameterContext()
        {
        }

        public void FillParameters(EventTriggerParametersBuilder builder, WorldMapPostBattleEvent eventData, Entity owningEntity, IGameworldInstance gameworldInstance)
        {
            builder.WithSource(owningEntity);
            builder.WithTarget(eventData.WorldMapBattle.GraphNode.Entity);
        }

        public bool IsValid(WorldMapPostBattleEvent eventData, EventTriggerComponent<WorldMapPostBattleEvent> triggerComponent)
        {
            // The type checks run before the outcome check. The triggerComponent argument is never
            // consulted, so every battle of an allowed type is considered.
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
