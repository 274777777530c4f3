/*
 * Gives the gameplay debugger the client's event system, entity system, current mission, gameworld
 * and visual entity registry, reading each afresh from the mission controller or meta systems
 * context on every property access, so values follow mission changes.
 */
using Dalvevio.Events;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.Debugger
{
	public class GameplayDebuggerContext : IGameplayDebuggerContext
	{
		private readonly MetaSystemsContext mMetaSystemsContext;
		private readonly IMissionController mMissionController;

		public GameplayDebuggerContext(IMissionController missionController, MetaSystemsContext metaSystemsContext)
		{
			mMissionController = missionController;
			mMetaSystemsContext = metaSystemsContext;
		}

		public IEventSystem EventSystem => mMetaSystemsContext.EventSystem;
		public EntitySystem EntitySystem => mMetaSystemsContext.EntitySystem;
		public IMissionInstance MissionInstance => mMissionController.Mission;
		/// <summary>
		/// With no current mission, Gameworld and VisualEntityRegistry return null through the
		/// null-conditional chain.
		/// </summary>
		public IGameworldInstance Gameworld => mMissionController.Mission?.GameworldInstance;
		public IVisualEntityRegistry VisualEntityRegistry => mMissionController.Mission?.InteractionServices.VisualEntityRegistry;
	}
}
