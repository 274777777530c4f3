/*
 * On a stealth kill, moves the target onto the source's grid position and turns it along the
 * vector from the source to the original target position. The target is left unchanged if the
 * workspace is not a stealth kill or if either entity lacks a position component; every path
 * continues the control flow.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class StealthKillMoveTargetToSourceCalculationResult : ACalculationResult
	{
		private readonly ICalculationParameters mParameters;

		public StealthKillMoveTargetToSourceCalculationResult( Entity target, ICalculationParameters parameters )
			: base( target )
		{
			mParameters = parameters;
		}

		public override LogicStateResult ApplyLogicStateChanges( EntitySystem entitySystem, IGameworldInstance gameworldInstance )
		{
			if ( !mParameters.SourceWorkspace.IsStealthKill )
			{
				return LogicStateResult.Continue;
			}

			if ( !mParameters.Source.TryGetComponent( out IPositionComponent sourcePosition ) || !Target.TryGetComponent( out IPositionComponent targetPosition ) )
			{
				return LogicStateResult.Continue;
			}

			// The direction is set before the position update, and the visual position and runtime
			// grid are refreshed afterwards so they use the moved target.
			targetPosition.SetViewDirection( mParameters.OriginalTargetPosition - sourcePosition.GridPosition );
			targetPosition.Update( sourcePosition.GridPosition, false );

			gameworldInstance.VisualizationItemFactory.PushVisualPosition( Target, sourcePosition.GridPosition );

			gameworldInstance.RuntimeGrid.Update( Target );

			return LogicStateResult.Continue;
		}
	}
}
