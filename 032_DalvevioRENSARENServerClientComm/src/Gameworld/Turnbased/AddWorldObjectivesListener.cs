using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
	/// <summary>
	/// Gameworld state listener for adding world objects to the Gameworld.
	/// </summary>
	public class AddWorldObjectivesListener : ISimulationStateListener
	{
		private readonly WorldObjectDefinition[] mDefinitions;

		public AddWorldObjectivesListener(WorldObjectDefinition[] definitions)
		{
			mDefinitions = definitions;
		}

		/// <summary>
		/// Called when the simulation starts.
		/// </summary>
		/// <param name="gameworldInstance">The gameworld instance.</param>
		/// <param name="simulation"></param>
		public void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation)
		{
			// Without definitions there is nothing to spawn.
			if (mDefinitions == null)
				return;

			var existingWorldObjectIds = new HashSet<string>(gameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<UniqueIdComponent>().Select(kvp => kvp.Value.Id));
			// Assumes the environment entity always carries this component.
			var spawnedWorldObjectsComponent = gameworldInstance.EnvironmentEntity.GetComponent<SpawnedWorldObjectsComponent>();
			foreach (var interactiveObjectDefinition in mDefinitions)
			{
				// Skips objects already present as entities or recorded as spawned before, so
				// starting again never makes duplicates.
				if (!existingWorldObjectIds.Contains(interactiveObjectDefinition.UniqueId) && !spawnedWorldObjectsComponent.SpawnedUniqueIds.Contains(interactiveObjectDefinition.UniqueId))
				{
					gameworldInstance.EntityService.CreateFromTemplateAndSpawnWorldObject(interactiveObjectDefinition);
				}
			}
		}

		/// <summary>
		/// Called when the simulation stops.
		/// </summary>
		/// <param name="victoriousPlayers"></param>
		public void OnStop(IEnumerable<int> victoriousPlayers)
		{
		}
	}
}
