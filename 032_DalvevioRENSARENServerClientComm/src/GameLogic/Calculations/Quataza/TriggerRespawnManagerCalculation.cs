/*
 * Resumes one randomly chosen spawn manager tagged for reinforcements. The calculation passes the
 * target entity and its random number generator into a result. Applying that result picks a
 * matching spawn manager from the level information and queues a resume trigger operation for that
 * manager's id.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class TriggerRespawnManagerCalculation : ASharedEntityCalculation
	{
		protected override ICalculationResult GenerateCalculationResult( ICalculationParameters parameters, Entity entity )
		{
			// The generator is captured here, so the pick at apply time draws from the random
			// source of this calculation's parameters.
			return new TriggerRespawnManagerCalculationResult( entity, parameters.RandomNumberGenerator );
		}
	}

	public class TriggerRespawnManagerCalculationResult : ACalculationResult
	{
		private readonly IRandomNumberGenerator mParametersRandomNumberGenerator;

		public TriggerRespawnManagerCalculationResult( Entity target, IRandomNumberGenerator parametersRandomNumberGenerator ) : base( target )
		{
			mParametersRandomNumberGenerator = parametersRandomNumberGenerator;
		}

		public override LogicStateResult ApplyLogicStateChanges( EntitySystem entitySystem, IGameworldInstance gameworldInstance )
		{
			var result = new LogicStateResult
			{
				Result = ControlFlowResult.Continue
			};

			var spawnmanagerId = FindRandomSpawnmanagerWithTag( gameworldInstance, GameLogicIDs.SpawnManagerTags.Reinforcements );
			// With no tagged spawn manager, nothing is queued and the result still continues.
			if ( spawnmanagerId != null )
			{
				var resumeAction = gameworldInstance.TriggerSystem.ResumeTriggerOperation;
				result.AddQueued( new AddSuspendResumeTriggerOperationCalculationResult( @"Resuming", resumeAction, spawnmanagerId ) );
			}

			return result;
		}

		private string FindRandomSpawnmanagerWithTag( IGameworldInstance gameworldInstance, int tag )
		{
			// ToList fixes the filtered set, so Any and SelectRandomItem work on the same list.
			// For example, with two tagged managers the pick is made between exactly those two.
			var spawnmanagersWithTag = gameworldInstance.LevelInformations.IdentifiableSpawnManagers.Where( a => a.HasTag( tag ) ).ToList();
			if ( spawnmanagersWithTag.Any() )
			{
				return mParametersRandomNumberGenerator.SelectRandomItem( spawnmanagersWithTag ).Id;
			}
			return null;
		}
	}
}
