/*
 * Runs a tile effect's on-enter activity on whichever agent moves onto one fixed tile. The
 * activity Id comes from the tile effect, and the feedback gains an ActivateTileEffectFeedback for
 * that tile.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

namespace RENSAREN.ServerClientCommons.Trigger {
    public class EnterTileActivityTrigger : AnActivityTrigger {
        public Interfaces.Gameworld.TileEffect TileEffect { get; private set; }
        public IntVector2D Position { get; private set; }

        public EnterTileActivityTrigger(IntVector2D position, Interfaces.Gameworld.TileEffect tileEffect, IEntitySystem entitySystem, IActivitySystem activitySystem) : base(tileEffect.ActivityOnEnter, entitySystem, activitySystem) {
            TileEffect = tileEffect;
            Position = position;
        }

        public override void CheckTriggerEvent(ITriggerEvent triggerEvent) {
            var movementTriggerEvent = triggerEvent as MovementTriggerEvent;

            // Events of other types, or moves to any other position, leave the trigger unchanged.
            // For example, with Position (3,4), a move by agent 7 to (3,4) arms it for agent 7,
            // while a move to (3,5) is ignored.
            if(movementTriggerEvent == null || movementTriggerEvent.Position != Position) return;

            TargetAgentId = movementTriggerEvent.AgentId;
            TriggerState = RENSAREN.ServerClientCommons.Interfaces.Trigger.TriggerState.Active;
        }

        protected override void AddTriggerSpecificEffectFeedback(IEffectFeedbackBuilder effectFeedbackBuilder, int steppingAgentID, IEffectFeedback effectFeedback) {
            effectFeedbackBuilder.WithGameworldFeedback(new ActivateTileEffectFeedback((int)TileEffect.Id, Position, TileEffect.TutorialId, steppingAgentID, effectFeedback));
        }
    }
}
