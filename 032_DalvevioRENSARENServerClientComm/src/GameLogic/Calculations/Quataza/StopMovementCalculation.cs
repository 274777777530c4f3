/*
 * Stops an entity's movement in two steps. The calculation wraps the given entity in a
 * StopMovementCalculationResult, and applying that result sets the StopMovement flag on the
 * entity's MovementComponent.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class StopMovementCalculation : ASharedEntityCalculation
	{
		public StopMovementCalculation() {}

		protected override ICalculationResult GenerateCalculationResult( ICalculationParameters calculationParameters, Entity entity )
		{
			return new StopMovementCalculationResult( entity );
		}
	}
	
	public class StopMovementCalculationResult : ACalculationResult
	{
		public StopMovementCalculationResult( Entity target ) : base( target ) {}
		
		public override ControlFlowResult ApplySingleStateChange( EntitySystem entitySystem, IGameworldInstance gameworldInstance )
		{
			// An entity without a MovementComponent is left untouched, and the result still
			// returns Continue, so the flow is not halted here.
			if ( Target.TryGetComponent( out MovementComponent movementComponent ) )
			{
				movementComponent.StopMovement = true;
			}
			return ControlFlowResult.Continue;
		}
	}
}
