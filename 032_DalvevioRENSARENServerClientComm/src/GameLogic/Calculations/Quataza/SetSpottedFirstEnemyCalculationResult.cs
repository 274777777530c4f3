/*
 * When its state change applies, this result adds a new SpottedFirstEnemyComponent to the
 * gameworld's environment entity and returns Continue. The result's own target plays no part in
 * it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetSpottedFirstEnemyCalculationResult : ACalculationResult
	{
		public SetSpottedFirstEnemyCalculationResult(Entity target) : base( target ) {}

		public override ControlFlowResult ApplySingleStateChange( EntitySystem entitySystem, IGameworldInstance gameworldInstance )
		{
			gameworldInstance.EnvironmentEntity.AddComponent( new SpottedFirstEnemyComponent() );
			return ControlFlowResult.Continue;
		}
	}
}
