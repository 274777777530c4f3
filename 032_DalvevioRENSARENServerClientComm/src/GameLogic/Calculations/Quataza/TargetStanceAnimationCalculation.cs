/*
 * Drives the source's animator from a melee result. For each entity target, the calculation adds a
 * result that keeps the whole parameter object. When the logic state is applied, that result reads
 * the workspace's MeleeResult. It then adds a change of two integer animator parameters on the
 * source: the target stance and the melee interaction type.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class TargetStanceAnimationCalculation : AnEntityCalculation {
    [UsedImplicitly]
    public TargetStanceAnimationCalculation() {
    }

    public override void ApplyTo(EntityCalculationParameters entityCalculationParameters) {
      // The result is filed under the target, but the animator that changes is the source's.
      entityCalculationParameters.ResultBuilder.AddEntityResult(entityCalculationParameters.Target, new TargetStanceAnimationCalculationResult(entityCalculationParameters.Target,entityCalculationParameters));
    }
  }

  public class TargetStanceAnimationCalculationResult : ACalculationResult {
    private readonly ICalculationParameters mParameters;

    /// <summary>
    /// The parameters are kept, not copied out, so MeleeResult is read when the logic state is
    /// applied, not when the result is built.
    /// </summary>
    public TargetStanceAnimationCalculationResult(Entity target,ICalculationParameters parameters) : base(target) {
      mParameters = parameters;
    }

    public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,IGameworldInstance gameworldInstance) {
      var result = new LogicStateResult();
      var meleeResult = mParameters.SourceWorkspace.MeleeResult;
      // TargetStance gets the value AnimatorStanceIds derives from the melee result, and
      // MeleeInteractionType gets AttackHeight cast to int. Both go into one
      // ChangeAnimatorParametersCalculationResult added to this result.
      result.Add(new ChangeAnimatorParametersCalculationResult(mParameters.Source,
                                                               new AnimatorParameterChangeInt(AnimatorParameters.TargetStance,
                                                                                              AnimatorStanceIds.GetAnimatorStanceValue(meleeResult)),
                                                               new AnimatorParameterChangeInt(AnimatorParameters.MeleeInteractionType,
                                                                                              (int) meleeResult.AttackHeight)));
      return result;
    }
  }
}
