/*
 * Previews the standard actions an agent needs to change stance before following its planned
 * movement path. The cost is read from the locomotion parameters of the path in the source
 * workspace. Without a path, without parameters, or without a desired stance change, there is no
 * cost.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
    /// <summary>
    /// The action costs for a change of stance. <see cref="AnActivityCostPreview" />.
    /// </summary>
    public class StanceChangeCostsPreview : AnActivityCostPreview, IBaseCost
    {
        /// <summary>
        /// Initializes an instance of <see cref="StanceChangeCostsPreview" />.
        /// </summary>
        [UsedImplicitly]
        public StanceChangeCostsPreview()
        {

        }

        /// <inheritdoc />
        public override bool CanBeAffordedBy(ActivityParameters context)
        {
            ActionCost actionCosts = this.GetActionCosts(context);
            if (actionCosts == null)
            {
                // No stance change means nothing to pay, so the check passes.
                return true;
            }

            return actionCosts.IsFulfilledBy(context);
        }

        public ActionCost GetActionCosts(ActivityParameters context)
        {
            Entity entity = context.Source;
            int stanceChangeCost;
            ILocomotionParameters locomotionParameters = context.SourceWorkspace.MovementPath?.Parameters;
            // The null-conditional access turns a missing movement path into null parameters,
            // which skips the locomotion system. When a stance change is wanted, the cost is the
            // desired stance's ChangeCost.
            if (locomotionParameters != null && context.GameworldInstance.LocomotionSystem.GetDesiredStanceChange(entity, locomotionParameters, out stanceChangeCost))
            {
                return new ActionCost
                {
                    StandardActions = locomotionParameters.DesiredStance.ChangeCost
                };
            }

            // Null means "no stance change", not "unaffordable".
            return null;
        }
    }
}
