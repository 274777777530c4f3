using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
	/// <summary>
	/// Gameworld state listener for adding interactive objects to the Gameworld.
	/// </summary>
	public class AddInteractiveObjectCreationSimulationStateListener : ISimulationStateListener
	{
        private readonly ILevelData mLevelData;

        public AddInteractiveObjectCreationSimulationStateListener(ILevelData levelData)
		{
            mLevelData = levelData;
        }

		/// <summary>
		/// Called when the simulation starts.
		/// </summary>
		/// <param name="gameworldInstance">The gameworld instance.</param>
		/// <param name="simulation"></param>
		public void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation)
		{
			// No interactive objects in the level means nothing to spawn.
			if (mLevelData.InteractiveObjects == null)
			{
				return;
			}

            // Objects whose unique ID already exists, for example from a loaded state, are not
            // spawned again.
            var existingInteractiveObjectIds = new HashSet<string>(gameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<UniqueIdComponent>().Select(kvp =>kvp.Value.Id));

            foreach (var interactiveObjectDefinition in mLevelData.InteractiveObjects)
			{
				if (!existingInteractiveObjectIds.Contains(interactiveObjectDefinition.UnqiueId))
				{
					gameworldInstance.EntityService.SpawnInteractiveObject(interactiveObjectDefinition, NullTriggerActivityContext.Instance);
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
