using Dalvevio.Core.Compatibility.Annotations.ReSharper;

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
    /// <summary>
    /// Costs because of a cooldown.
    /// </summary>
    /// <seealso cref="AnActivityCost" />
    public class CooldownCosts : AnActivityCost, IBaseCost
    {
        /// <summary>
        /// Number of turns that are added to the cooldown.
        /// </summary>
        public int Rounds { get; set; }

        [UsedImplicitly]
        public CooldownCosts()
        {

        }

        /// <inheritdoc />
        public override bool CanBeAffordedBy(ActivityParameters context)
        {
            // Affordable only while this activity is not on cooldown for the source; Rounds plays
            // no part in the check.
            return !context.GameworldInstance.CooldownSystem.IsSkillOnCooldown(context.Source, context.Activity.Id);
        }

        /// <inheritdoc />
        public override void DeductFrom(ActivityParameters context)
        {
            context.ResultBuilder.AddSourceCostResult(new CooldownCostCalculationResult(context.Source, context.Activity.Id, Rounds));
        }

        public override ActionCost GetActionCost(ActivityParameters context)
        {
            // A cooldown takes no actions; Rounds is reported through the cooldown instead.
            return new ActionCost();
        }

        public override void UpdateTooltipInformations(TooltipCollectorParameters parameters)
        {
            parameters.Cooldown = Rounds;
        }
    }
}
