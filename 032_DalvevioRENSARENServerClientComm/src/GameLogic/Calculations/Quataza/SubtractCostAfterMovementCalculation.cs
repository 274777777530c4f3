/*
 * Charges action costs that were held back until after movement. The calculation adds a result for
 * the source that keeps the activity parameters. When applied, that result reads the workspace's
 * CostsAfterMovement. It then queues an ActionCostSourceCalculationResult for the standard,
 * movement and resting actions, and replaces the stored cost with a fresh ActionCost.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SubtractCostAfterMovementCalculation : ASourceCalculation
	{
		public SubtractCostAfterMovementCalculation() {}

		public override void ApplyTo( ActivityParameters activityContext )
		{
			var result = new SubtractCostAfterMovementCalculationResult( activityContext.Source, activityContext );
			activityContext.ResultBuilder.AddSourceResult( result );
		}
	}
	
	public class SubtractCostAfterMovementCalculationResult : ACalculationResult
	{
		/// <summary>
		/// The cost is read through these parameters when the result is applied, not when it is
		/// created.
		/// </summary>
		private ActivityParameters mParameters;
		public SubtractCostAfterMovementCalculationResult( Entity target, ActivityParameters parameters) : base( target )
		{
			mParameters = parameters;
		}

		public override LogicStateResult ApplyLogicStateChanges( EntitySystem entitySystem, IGameworldInstance gameworldInstance ) 
		{
			var result = new LogicStateResult
			{
				Result = ControlFlowResult.Continue
			};

			// get the action costs
			var actionCost = mParameters.SourceWorkspace.CostsAfterMovement;
			// A null cost queues nothing. Because a charged cost is replaced with a new
			// ActionCost, a second application queues a result built from that fresh object rather
			// than returning early.
			if ( actionCost == null )
			{
				return result;
			}

			// create calculation result
			var subtractStandardAndMovementActionsCalculationResult = new ActionCostSourceCalculationResult( Target, mParameters, actionCost.StandardActions, actionCost.MovementActions, actionCost.RestingActions );

			// reset the costs
			mParameters.SourceWorkspace.CostsAfterMovement = new ActionCost();

			// queue the result
			result.AddQueued( subtractStandardAndMovementActionsCalculationResult );

			// exit
			return result;
		}
	}
}
