/*
 * Deducts an action cost from the target's three action status values, then visualizes whatever
 * changed. The constructor builds the ActionCost from the entity system. ApplySingleStateChange
 * checks the cost against the stored activity parameters and, if it can be afforded, applies
 * negative deltas and keeps the returned modifications. CreateVisualizationItem must run after
 * that, because it adds one status update per non-null modification. If the cost could not be
 * afforded, the queue it returns is empty.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ActionCostSourceCalculationResult : ACalculationResult
	{
		private const int StatusStandardAction = 458754;
		private const int StatusMovementAction = 458755;
		private const int StatusRestingActions = 458756;

		private readonly ActionCost mCost;

		/// <summary>
		/// Stays null until ApplySingleStateChange deducts. Visualization uses it as the flag for
		/// whether to show this update.
		/// </summary>
		private StatusValueModification mMovementActionsOperation;
		private ActivityParameters mParameters;
		private StatusValueModification mRestingActionsOperation;

	    private StatusValueModification mStandardActionsOperation;

        public ActionCostSourceCalculationResult(Entity target, ActivityParameters parameters, int standardActions, int movementActions, int restingActions) : base(target)
		{
			mParameters = parameters;
			mCost = ActionCost.CreateForCosts(parameters.EntitySystem, target, standardActions, movementActions, restingActions);
		}

		public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
            // Either all three deltas are applied or none is; there is no partial deduction.
            if (mCost.CanBeAffordedSingleBy(mParameters))
            {
                // Negated, so a movement cost of 2 lowers StatusMovementAction by 2.
                mMovementActionsOperation = gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(
                    Target, StatusMovementAction, -mCost.MovementActions);
		        mStandardActionsOperation = gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(
		            Target, StatusStandardAction, -mCost.StandardActions);
                mRestingActionsOperation = gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(
                    Target, StatusRestingActions, -mCost.RestingActions);
            }

		    return ControlFlowResult.Continue;
		}

	    public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
	    {
		    // Updates follow the order of application: movement, then standard, then resting.
		    return new VisualizationQueue("")
			    .ThenIf(mMovementActionsOperation != null,
				    visualizationItemFactory.CreateGameworldStatusValueUpdate(mMovementActionsOperation, Target))
			    .ThenIf(mStandardActionsOperation != null,
				    visualizationItemFactory.CreateGameworldStatusValueUpdate(mStandardActionsOperation, Target))
			    .ThenIf(mRestingActionsOperation != null,
					visualizationItemFactory.CreateGameworldStatusValueUpdate(mRestingActionsOperation, Target));
		}
	}
}
