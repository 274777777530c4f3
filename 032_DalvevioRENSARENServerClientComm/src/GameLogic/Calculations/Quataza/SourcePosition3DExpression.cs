/*
 * Converts the source's grid cell to a 3D point on the runtime grid. It uses the overload that
 * takes no entity height.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class SourcePosition3DExpression : ACalculationExpression<Vector3D, ICalculationParameters> {
    public override Vector3D Evaluate(ICalculationParameters parameter) {
      return LosWorldPosition.PositionToVector3D(parameter.Source.GetAgentGridPosition(), parameter.GameworldInstance.RuntimeGrid);
    }
  }
}
