using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	/// <summary>
	/// The mission end rules as one component: the gameworld instance hands it out as evaluator
	/// and as the controller for players leaving, forced turn ends and skipped tutorials.
	/// </summary>
	public interface IMissionEndSystem : IMissionEndEvaluator, IPlayerLeaveMissionEndController, IForcedEndTurnMissionEndController, ISkipTutorialMissionController
	{
	}
}
