using Dalvevio.Core.Compatibility.Annotations.ReSharper;

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
	/// <summary>
	/// Expresses costs that depend on the required movement.
	/// </summary>
	public class MovementDependingCostsPreview : AnActivityCostPreview, IBaseCost
	{
        /// <summary>
        /// Additional costs that are always present regardless of the target position. For example if a skill places the source entity to a certain position, there will be always a cost. Although the target position can be the same as the source position, there will be additional costs.
        /// </summary>
	    public int AdditionalStandardActions { get; set; }

        /// <summary>
        /// Whether or not the costs are not depending on the target selection if target position and source position are the same
        /// </summary>
        /// <value>True, if the costs are 0 in this case, otherwise false.</value>
	    public bool CanBeSelfTargeted { get; set; }

        [UsedImplicitly]
	    public MovementDependingCostsPreview()
        {
        }

        /// <inheritdoc />
		public override bool CanBeAffordedBy(ActivityParameters context)
		{
			// Null means the target cell cannot be reached, and then the activity is not
			// affordable.
			ActionCost actionCosts = this.GetActionCosts(context);
			if (actionCosts == null)
			{
				return false;
			}

			bool result = actionCosts.IsFulfilledBy(context);
			if (result)
			{
				// Keeps the fixed extra cost so it can be charged after the move, once the path
				// cost is met.
				context.SourceWorkspace.CostsAfterMovement = new ActionCost
				{
					StandardActions = this.AdditionalStandardActions
				};
			}

			return result;
		}

		public ActionCost GetActionCosts(ICalculationParameters context)
		{
            // When only base costs are checked there is no target yet, so only the fixed extra
            // cost applies.
            if (context.Usage == ActivityUsage.BaseCostsAndConditions)
            {
                return new ActionCost
                {
                    StandardActions = AdditionalStandardActions
                };
            }

		    // With self targeting allowed, staying on the source cell costs only the fixed extra
		    // cost and no path is looked up.
		    if (CanBeSelfTargeted && context.TargetPosition == context.Source.GetAgentGridPosition())
		    {
                return new ActionCost
                {
                    StandardActions = AdditionalStandardActions
                };
		    }

            NeededActionsForMovement neededActions = context.GameworldInstance.LocomotionSystem.GetCostsForPathTo(context.Source,
                context.TargetPosition, context.SourceWorkspace.MovementPath);
            if (!neededActions.Reachable)
            {
                return null;
            }

	        return CreateActionCosts(neededActions);
        }

		private ActionCost CreateActionCosts(NeededActionsForMovement neededActions)
		{
			// Example: a path needing 1 standard and 4 movement actions plus 2 extra gives 3
			// standard and 4 movement.
			int standardActions = neededActions.StandardActions + AdditionalStandardActions;
			int movementActions = neededActions.MovementActions;

			return new ActionCost
			{
				MovementActions = movementActions,
				StandardActions = standardActions
			};
		}
	}
}
