/*
 * Instantly relocates the target to a stored grid position and queues a follow-up cover move. The
 * steps run in a fixed order: an instant-move visualization is published, the locomotion system
 * moves the entity, a MovingEvent is published, and the detection system is told of the move. The
 * perception result from that last step is kept for CreateVisualizationItem, which therefore has
 * to run afterwards.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class TeleportToTargetPositionCalculationResult : ACalculationResult
    {
        private readonly IntVector2D mTargetPosition;
        private PerceptionResult mPerceptionResult;

        public TeleportToTargetPositionCalculationResult(Entity target, IntVector2D targetPosition)
            : base(target)
        {
            mTargetPosition = targetPosition;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var logicStateResult = new LogicStateResult
            {
                Result = ControlFlowResult.Continue
            };

            //always move instantaneously
            gameworldInstance.VisualizationPublisher.Publish(new VisualizationSkillEventArgs(Guid.Empty, gameworldInstance.VisualizationItemFactory.CreateInstantMoveToVisualization(Target, mTargetPosition)));
            gameworldInstance.LocomotionSystem.MoveEntity(Target, mTargetPosition, true);
            
            // The publisher is disposed at the end of the using block, right after its single
            // event.
            using (var eventPublisher = new EventPublisher(gameworldInstance.MetaSystemsContext.EventSystem))
            {
                // The event carries default LocomotionParameters and the same true flag as the
                // MoveEntity call.
                eventPublisher.PublishEvent(new MovingEvent(Target, mTargetPosition, new LocomotionParameters(), true));
            }

            mPerceptionResult = gameworldInstance.DetectionSystem.OnEntityMoved(Target).Result;

            // The cover step is added as a queued result rather than applied here, so
            // MoveIntoCoverCalculationResult handles it for the moved target.
            logicStateResult.AddQueued(new MoveIntoCoverCalculationResult(Target));
            return logicStateResult;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateDetectionSystemUpdateItem(mPerceptionResult);
        }
    }
}
