/*
 * Adds a result for the target that, when applied, places it on the source's grid cell. It updates
 * the target's position component, pushes a visual position, and refreshes the runtime grid for
 * the target. The calculation never passes changeViewDirection, so the flag is always true for the
 * results it creates.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class MoveTargetToSourcePositionCalculation : AnEntityCalculation
    {
        public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
        {
            entityCalculationParameters.ResultBuilder.AddEntityResult(entityCalculationParameters.Target,
                new MoveTargetToSourcePositionCalculationResult(entityCalculationParameters.Target,
                    entityCalculationParameters.Source));
        }
    }

    public class MoveTargetToSourcePositionCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;

        private readonly bool mChangeViewDirection;

        public MoveTargetToSourcePositionCalculationResult(Entity target, Entity source, bool changeViewDirection = true) : base(target)
        {
            mSource = source;
            mChangeViewDirection = changeViewDirection;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The source position is read when the result is applied, not when it is created, so a
            // source that moved in between is followed.
            IntVector2D sourcePosition = mSource.GetAgentGridPosition();
            IPositionComponent positionComponent;
            // A target without a position component is left where it is, and the chain still
            // continues.
            if (!Target.TryGetComponent(out positionComponent))
            {
                return ControlFlowResult.Continue;
            }

            positionComponent.Update(sourcePosition, mChangeViewDirection);
            gameworldInstance.VisualizationItemFactory.PushVisualPosition(Target, sourcePosition);
            gameworldInstance.RuntimeGrid.Update(Target);

            return ControlFlowResult.Continue;
        }
    }
}
