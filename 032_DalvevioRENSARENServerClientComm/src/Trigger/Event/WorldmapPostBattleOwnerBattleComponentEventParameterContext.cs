/*
 * Post-battle trigger filter that fires only for the battle component owning the trigger and only
 * for one mission outcome. The owning entity becomes source and the entity of the battle's graph
 * node becomes target.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Events;

// ReSharper disable RedundantCheckBeforeAssignment

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
    public class WorldmapPostBattleOwnerBattleComponentEventParameterContext : IEventParameterContext<WorldMapPostBattleEvent>
    {
        public MissionOutcome MissionOutcome { get; set; }

        [UsedImplicitly]
        public WorldmapPostBattleOwnerBattleComponentEventParameterContext()
        {
        }

        public void FillParameters(EventTriggerParametersBuilder builder, WorldMapPostBattleEvent eventData, Entity owningEntity, IGameworldInstance gameworldInstance)
        {
            builder.WithSource(owningEntity);
            builder.WithTarget(eventData.WorldMapBattle.GraphNode.Entity);
        }

        public bool IsValid(WorldMapPostBattleEvent eventData, EventTriggerComponent<WorldMapPostBattleEvent> triggerComponent)
        {
            // Compares the event's battle component with the trigger component being checked, so
            // each trigger reacts only to its own battle.
            if (eventData.WorldMapBattle.BattleComponent != triggerComponent)
            {
                return false;
            }

            // Outcome filtering here cannot be switched off, unlike in the player and target-owner
            // variants.
            if (eventData.WorldMapBattle.Result != MissionOutcome)
            {
                return false;
            }

            return true;
        }
    }
}
