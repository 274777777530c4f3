/*
 * Gives the target a WorldOffsetComponent whose throw direction comes from a stored trajectory.
 * The direction is the vector from the trajectory's end position to its end cell position. When
 * that vector is nearly zero, the start position is used as the origin instead. A null target is
 * skipped, and the method returns Continue in both cases.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class AddWorldOffsetComponentCalculationResult : ACalculationResult
    {
        private readonly TrajectoryResult mResult;

        public AddWorldOffsetComponentCalculationResult(Entity target, TrajectoryResult result) : base(target)
        {
            this.mResult = result;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            if (Target == null)
            {
                return ControlFlowResult.Continue;
            }

            var throwDirection = mResult.EndCellPosition - mResult.EndPosition;
            // If the end position lies within 0.01 of the end cell position, as measured by Abs(),
            // that difference gives no usable direction. The vector is then taken from the start
            // position.
            if (throwDirection.Abs() <= 0.01f)
            {
                throwDirection = mResult.EndCellPosition - mResult.StartPosition;
            }
            
            // Any existing WorldOffsetComponents are removed first, so only the newly added one
            // remains on the target.
            Target.RemoveComponents<WorldOffsetComponent>();
            Target.AddComponent(new WorldOffsetComponent {ThrowDirection = throwDirection});
            return ControlFlowResult.Continue;
        }
    }
}
