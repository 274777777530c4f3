/*
 * Position expression that returns the end cell position of the trajectory stored in the source
 * workspace, so that trajectory result must be filled in before evaluation.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
    public class EndCellPositionExpression : ACalculationExpression<Vector3D, ICalculationParameters>
    {
        public override Vector3D Evaluate(ICalculationParameters parameter)
        {
            return parameter.SourceWorkspace.TrajectoryResult.EndCellPosition;
        }
    }
}
