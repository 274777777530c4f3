/*
 * Calculation node that reads one status value from the item the source entity currently has
 * selected. It walks from the source to its selected-item component, then to the item entity, its
 * status value container, and finally the value stored under StatusValueId.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Parts;

    public class GetSourceWeaponStatusValueExpression<TParameters> : ACalculationExpression<int, TParameters>
        where TParameters : ICalculationParameters {

        public int StatusValueId { get; set; }

        public override int Evaluate(TParameters parameter) {
            var selectedItemSlot = parameter.Source.GetComponent<CurrentSelectedItemComponent>();
            // Each missing link in this chain returns 0 rather than throwing.
            if (selectedItemSlot == null) {
                return 0;
            }

            Entity selectedItem = selectedItemSlot.Entity;

            if (selectedItem == null) {
                return 0;
            }

            var statusValue = selectedItem.GetComponent<StatusValueContainer>();

            if (statusValue == null) {
                return 0;
            }

            // An id absent from the container also gives 0, because 0 is passed as the default.
            return (int)statusValue.GetByIdOrReturnDefault(this.StatusValueId, 0);
        }
    }
}
