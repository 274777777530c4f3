/*
 * Builds an ExamineTriggerScriptCalculationResult that carries both the calculation's source and
 * the target entity the base class passes in. The class keeps no state of its own, and its empty
 * constructor is marked as used implicitly, so it must stay public and parameterless.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class ExamineTriggerScriptCalculation : ASharedEntityCalculation {
    [UsedImplicitly]
    public ExamineTriggerScriptCalculation() {
    }

    protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity target) {
      return new ExamineTriggerScriptCalculationResult(calculationParameters.Source,target);
    }
  }
}
