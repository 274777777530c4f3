/*
 * Exposes a running gameworld as a composite that hands out each of its subsystems. These include
 * activity, locomotion, map, entities, triggers, spawning, forced movement, area of effect,
 * randomness, core powers and the mission-end controllers.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Spawning;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;


namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public interface IGameworldInstance : IComposite
	{
		/// <summary>
		/// The presentation system is replaced through this method, because the
		/// GameworldPresentationSystem property is read-only.
		/// </summary>
		void SetGameworldFeedback(IGameworldPresentationSystem gameworldPresentationSystem);

		IActivitySystem ActivitySystem { get; }
		ILocomotionSystem LocomotionSystem { get; }
		IGameworldPresentationSystem GameworldPresentationSystem { get; }
		IMapRepresentation MapRepresentation { get; }
		IEntitySystem EntitySystem { get; }
		ITriggerSystem TriggerSystem { get; }
		ISpawnSystem SpawnSystem { get; }
		ITriggerFactory TriggerFactory { get; }
		/// <summary>
		/// Forced movement is split across three parts. The factory builds a strategy,
		/// IForcedMovementSimulator.Simulate turns that strategy into a ForcedMovementResult, and
		/// IForcedMovementResultEvaluator.ApplyEffects takes that result.
		/// </summary>
		IForcedMovementSimulator ForcedMovementSimulator { get; }
		IForcedMovementSimulationStrategyFactory ForcedMovementSimulationStrategyFactory { get; }
		IForcedMovementResultEvaluator ForcedMovementResultEvaluator { get; }
		/// <summary>
		/// Area of effect uses the same split: the simulator returns an
		/// AreaOfEffectSimulationResult, and the evaluator applies an effect to it.
		/// </summary>
		IAreaOfEffectSimulator AreaOfEffectSimulator { get; }
		IAreaOfEffectEvaluator AreaOfEffectEvaluator { get; }
		IRandomity Randomity { get; }
		ICoreAgentPowersController CoreAgentPowersController { get; }
		IMissionEndEvaluator MissionEndEvaluator { get; }
		IPlayerLeaveMissionEndController PlayerLeaveMissionEndController { get; }
		IForcedEndTurnMissionEndController ForcedEndTurnMissionEndController { get; }
		/// <summary>
		/// ActivityDryRunner is the only property here with a setter.
		/// </summary>
		IActivityDryrunner ActivityDryRunner { get; set; }
		ISkipTutorialMissionController SkipTutorialMissionController { get; }
	}
}
