/*
 * Activity cost that consumes ammunition from the executing entity, which can differ from the
 * source agent. The affordability check reads the executing entity's Ammo status value. Deduction
 * queues an AmmoCostCalculationResult with a negative delta, and Amount also feeds the tooltip.
 * The cost adds no actions.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
	public class AmmoCost : AnActivityCost, IBaseCost
	{
	    public int Amount { set; get; }

	    [UsedImplicitly]
	    public AmmoCost()
		{

		}

		/// <inheritdoc />
		public override bool CanBeAffordedBy(ActivityParameters context)
		{
		    StatusValueContainer statusValueContainer;
		    // An executing entity without a status value container can never afford this cost.
		    if(!context.ExecutingEntity.TryGetComponent(out statusValueContainer))
		    {
		        return false;
            }

            return statusValueContainer.GetByIdOrReturnDefault(GameLogicIDs.ItemStatusValues.Ammo) >= Amount;
        }

        public override ActionCost GetActionCost(ActivityParameters context)
        {
            // Ammunition is not an action, so no action cost is reported.
            return new ActionCost();
        }

        public override void DeductFrom(ActivityParameters context)
        {
            // The delta is negated, so applying it lowers the executing entity's Ammo by Amount.
            // The source becomes the result's target, which receives any ammunition barks.
            context.ResultBuilder.AddSourceCostResult(new AmmoCostCalculationResult(context.Source, -Amount, context.ExecutingEntity));
        }

        public virtual string GetTooltipString()
        {
            return string.Format("{0}", Amount);
        }

        public override void UpdateTooltipInformations(TooltipCollectorParameters parameters)
        {
            parameters.Ammo = Amount;
        }
    }
}
