/*
 * Calculation node that reads the fire interval from the weapon definition component of the
 * executing entity.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Parts;

    public class GetSourceWeaponFireIntervalExpression<TParameters> : ACalculationExpression<float, TParameters> where TParameters : ICalculationParameters {

        public override float Evaluate(TParameters parameter) {
            var definition = parameter.ExecutingEntity.GetComponent<WeaponDefinitionComponent>();
            // An executing entity without a weapon definition yields 0 rather than failing.
            if (definition == null) {
                return 0;
            }

            return definition.FireIntervall;
        }
    }
}
