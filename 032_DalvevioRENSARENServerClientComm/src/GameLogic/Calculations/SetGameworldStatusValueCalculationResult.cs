/*
 * Sets a status value on an entity to an absolute target by turning it into a delta for the status
 * value system, and later replays the recorded modification as a visualization.
 * ApplySingleStateChange has to run before CreateVisualizationItem, because only it fills
 * mModification. An entity without a StatusValueContainer is left unchanged.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetGameworldStatusValueCalculationResult : ACalculationResult
    {
        public int StatusValueId { get; private set; }
        public float TargetValue { get; private set; }
        
        StatusValueModification mModification;
        
        public SetGameworldStatusValueCalculationResult(int statusValueId, float targetValue, Entity environmentEntity) : base(environmentEntity)
        {
            StatusValueId = statusValueId;
            TargetValue = targetValue;
        }

        /// <inheritdoc />
        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            if (Target.TryGetComponent(out StatusValueContainer container))
            {
                float currentValue = container.GetByIdOrReturnDefault(StatusValueId);
                // Applies the difference instead of setting the value directly. For example, a
                // current value of 3 and a target of 10 give a delta of 7. A missing id reads as
                // the container's default.
                mModification =
                    gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(Target,
                        StatusValueId, TargetValue - currentValue);
            }

            // Continue...
            return ControlFlowResult.Continue;
        }
        
        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            var queue = new VisualizationQueue(string.Empty);
            queue.ThenIf(mModification != null,
                visualizationItemFactory.CreateGameworldStatusValueUpdate(mModification, Target));
            return queue;
        }
    }
}
