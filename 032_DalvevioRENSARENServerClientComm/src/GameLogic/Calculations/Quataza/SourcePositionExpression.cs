/*
 * Yields the source's current grid cell, read each time the expression is evaluated.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class SourcePositionExpression : ACalculationExpression<IntVector2D, ICalculationParameters> {
    public override IntVector2D Evaluate(ICalculationParameters parameter) {
      return parameter.Source.GetAgentGridPosition();
    }
  }
}
