/*
 * Sets the tick interval of an entity's TurnPhaseActivityTriggerComponent to the bomb time the
 * result was built with. It implements ICalculationResult directly instead of deriving from
 * ACalculationResult, so it stores its own entity and supplies both members itself: the
 * logic-state change and a visualization that is always null.
 */
using ProtoBuf;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class SetUpTimeBombCalculationResult : ICalculationResult {
        private readonly int mBombTime;

        private readonly Entity mEntity;

        public SetUpTimeBombCalculationResult(Entity entity, int bombTime) {
            mEntity = entity;
            mBombTime = bombTime;
        }

        // --- ICalculationResult implementation

        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            TurnPhaseActivityTriggerComponent turnPhaseActivityTriggerComponent;

            // An entity without the trigger component is left unchanged, and the result still
            // returns Continue.
            if (mEntity.TryGetComponent(out turnPhaseActivityTriggerComponent)) {
                turnPhaseActivityTriggerComponent.TickInterval = mBombTime;
            }


            return LogicStateResult.Continue;
        }

        public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
            // Setting the interval produces no visualization.
            return null;
        }
    }
}
