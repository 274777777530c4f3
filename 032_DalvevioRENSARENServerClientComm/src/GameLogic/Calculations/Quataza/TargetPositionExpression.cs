/*
 * Returns the parameters' TargetPosition unchanged. SphereAreaSelection uses this as its default
 * centre.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Math;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class TargetPositionExpression : ACalculationExpression<IntVector2D, ICalculationParameters> {
    public override IntVector2D Evaluate(ICalculationParameters parameter) {
      return parameter.TargetPosition;
    }
  }
}
