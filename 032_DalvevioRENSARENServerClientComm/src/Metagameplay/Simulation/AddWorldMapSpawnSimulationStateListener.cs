/*
 * When the world map simulation starts, runs the SpawnWorldMapEntities trigger activity on the
 * environment entity inside a VisualizationUnitPublisher scope, which is disposed once the
 * activity returns. Stopping does nothing.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation
{
	public class AddWorldMapSpawnSimulationStateListener : ISimulationStateListener
	{
		public void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation)
		{
			using (new VisualizationUnitPublisher(gameworldInstance))
			{
				// The shared null context is used, so no trigger data is passed to the activity.
				var context = NullTriggerActivityContext.Instance;
				gameworldInstance.ActivitySystem.RunTriggerActivity(GameLogicIDs.Activities.SpawnWorldMapEntities, context, gameworldInstance.EnvironmentEntity);
			}
		}

		/// <summary>
		/// Nothing is done on stop, whoever won.
		/// </summary>
		public void OnStop(System.Collections.Generic.IEnumerable<int> victoriousPlayers)
		{
		}
	}
}
