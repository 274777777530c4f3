/*
 * Assembles one gameworld as a composite of subsystem components, each exposed as a typed
 * property. Reads look up the single component of the property's interface type. Writes go through
 * SetComponent, which drops any existing components of that type before adding the new one. The
 * presentation system is kept in its own field rather than as a component. SetGameworldFeedback
 * pushes it into the locomotion system and turn observer, so those two must be set before it is
 * called.
 */
using System.Linq;
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Spawning;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Parameters;

namespace RENSAREN.ServerClientCommons.Gameworld
{
	public class GameworldInstance : Composite, IGameworldInstance
	{
		/// <summary>
		/// Held outside the component collection, so it is never found by SingleComponent lookups
		/// and is not replaced through SetComponent.
		/// </summary>
		private IGameworldPresentationSystem mGameworldPresentationSystem;

		/// <summary>
		/// Each component-backed property reads with SingleComponent of its interface type.
		/// Assigning removes every existing component of that type before adding the new value, so
		/// repeated sets replace rather than accumulate.
		/// </summary>
		public IActivitySystem ActivitySystem { get { return this.SingleComponent<IActivitySystem>(); } set { this.SetComponent(value); } }

		public ILocomotionSystem LocomotionSystem { get { return this.SingleComponent<ILocomotionSystem>(); } set { this.SetComponent(value); } }
		/// <summary>
		/// Setting this property alone does not pass the value on to the locomotion system or turn
		/// observer; SetGameworldFeedback does that.
		/// </summary>
		public IGameworldPresentationSystem GameworldPresentationSystem { get { return mGameworldPresentationSystem; } set { mGameworldPresentationSystem = value; } }

		public IMapRepresentation MapRepresentation { get { return this.SingleComponent<IMapRepresentation>(); } set { this.SetComponent(value); } }

		public IEntitySystem EntitySystem { get { return this.SingleComponent<IEntitySystem>(); } set { this.SetComponent(value); } }

		public ITriggerSystem TriggerSystem { get { return this.SingleComponent<ITriggerSystem>(); } set { this.SetComponent(value); } }

		public ISpawnSystem SpawnSystem { get { return this.SingleComponent<ISpawnSystem>(); } set { this.SetComponent(value); } }

		public ITriggerFactory TriggerFactory { get { return this.SingleComponent<ITriggerFactory>(); } set { this.SetComponent(value); } }

		public ITurnObserver TurnObserver { get { return this.SingleComponent<ITurnObserver>(); } set { this.SetComponent(value); } }

		public IAgentHealthObserver AgentHealthObserver { get { return this.SingleComponent<IAgentHealthObserver>(); } set { this.SetComponent(value); } }

		public IForcedMovementSimulator ForcedMovementSimulator { get { return this.SingleComponent<IForcedMovementSimulator>(); } set { this.SetComponent(value); } }

		public IForcedMovementSimulationStrategyFactory ForcedMovementSimulationStrategyFactory { get { return this.SingleComponent<IForcedMovementSimulationStrategyFactory>(); } set { this.SetComponent(value); } }

		public IForcedMovementResultEvaluator ForcedMovementResultEvaluator { get { return this.SingleComponent<IForcedMovementResultEvaluator>(); } set { this.SetComponent(value); } }

		public IAreaOfEffectSimulator AreaOfEffectSimulator { get { return this.SingleComponent<IAreaOfEffectSimulator>(); } set { this.SetComponent(value); } }
	
		public IAreaOfEffectEvaluator AreaOfEffectEvaluator { get { return this.SingleComponent<IAreaOfEffectEvaluator>(); } set { this.SetComponent(value); } }

		public IRandomity Randomity { get { return this.SingleComponent<IRandomity>(); } set { this.SetComponent(value); } }

		public IContainerOfIdentifiables<IFunction<Parameter>> ContainerOfIdentifiables { get { return this.SingleComponent<IContainerOfIdentifiables<IFunction<Parameter>>>(); } set { this.SetComponent(value); } }

		public ICoreAgentPowersController CoreAgentPowersController { get { return this.SingleComponent<ICoreAgentPowersController>(); } set { this.SetComponent(value); } }

		public IMissionEndSystem MissionEndSystem { get { return this.SingleComponent<IMissionEndSystem>(); } set { this.SetComponent(value); } }
		/// <summary>
		/// These four views have no setter and return the MissionEndSystem component itself, so
		/// replacing MissionEndSystem changes all of them at once.
		/// </summary>
		public IMissionEndEvaluator MissionEndEvaluator { get { return MissionEndSystem; } }
		public IPlayerLeaveMissionEndController PlayerLeaveMissionEndController { get { return MissionEndSystem; } }
		public ISkipTutorialMissionController SkipTutorialMissionController { get { return MissionEndSystem; } }
		public IForcedEndTurnMissionEndController ForcedEndTurnMissionEndController { get { return MissionEndSystem; } }

		public IActivityDryrunner ActivityDryRunner { get { return this.SingleComponent<IActivityDryrunner>(); } set { this.SetComponent(value); } }

		/// <summary>
		/// Gives the presentation system to this instance and to the current LocomotionSystem and
		/// TurnObserver. Components assigned to those properties later do not receive it unless
		/// this is called again.
		/// </summary>
		public void SetGameworldFeedback(IGameworldPresentationSystem gameworldPresentationSystem)
		{
			GameworldPresentationSystem = gameworldPresentationSystem;
			LocomotionSystem.GameworldPresentationSystem = gameworldPresentationSystem;
			TurnObserver.GameworldPresentationSystem = gameworldPresentationSystem;
		}

		///<summary>
		/// Sets the specified component and removes all other components of its type.
		///</summary>
		private void SetComponent<T>(T newComponent)
		{
			if(this.HasComponent<T>())
			{
				// The matches are copied into an array first, so RemoveComponent does not change
				// the sequence while it is being iterated.
				var components = GetComponents<T>().ToArray();
				foreach(var c in components) RemoveComponent(c);
			}

			// Reached whether or not anything was removed, so the first assignment of a type
			// simply adds it.
			AddComponent(newComponent);
		}
	}

}
