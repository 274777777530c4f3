/*
 * Post-battle trigger filter whose target is the battle's enemy agent, with the owning entity as
 * source. It shares the story, generic and outcome filters of the other post-battle contexts and
 * also rejects battles without an enemy agent.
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
    public class WorldmapPostBattleTargetAgentOwnerEventParameterContext : IEventParameterContext<WorldMapPostBattleEvent>
    {
        public MissionOutcome MissionOutcome { get; set; }

        /// <summary>
        /// When false, MissionOutcome is ignored and any battle result passes the last check.
        /// </summary>
        public bool FilterOutcome { get; set; } = true;

        /// <summary>
        /// Setting AllowStoryBattle or AllowGenericBattle to false excludes battles whose component
        /// is of that type; components of other types are unaffected.
        /// </summary>
        public bool AllowStoryBattle { get; set; } = true;

        public bool AllowGenericBattle { get; set; } = true;

        [UsedImplicitly]
        public WorldmapPostBattleTargetAgentOwnerEventParameterContext()
        {
        }

        public void FillParameters(EventTriggerParametersBuilder builder, WorldMapPostBattleEvent eventData, Entity owningEntity, IGameworldInstance gameworldInstance)
        {
            builder.WithSource(owningEntity);
            builder.WithTarget(eventData.WorldMapBattle.EnemyAgent);
        }

        public bool IsValid(WorldMapPostBattleEvent eventData, EventTriggerComponent<WorldMapPostBattleEvent> triggerComponent)
        {
            // Checked first, so a battle without an enemy agent fails whatever the flags and
            // outcome are.
            if(eventData.WorldMapBattle.EnemyAgent == null)
            {
                return false;
            }

            if(!AllowStoryBattle && eventData.WorldMapBattle.BattleComponent is StoryBattleComponent)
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
