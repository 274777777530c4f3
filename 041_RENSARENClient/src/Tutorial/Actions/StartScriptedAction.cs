/*
 * Tutorial action that starts a scripted mission by id through the scripted mission controller;
 * ToString shows the id as its name among the ScriptedMissions ids.
 */
namespace RENSAREN.Client.Tutorial.Actions {
	using RENSAREN.Client.Interfaces.Metagameplay;
	using RENSAREN.Client.Interfaces.Tutorial;
	using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

	public class StartScriptedAction : IExecutableTutorialAction {
		private readonly ulong mScriptedMissionId;

		private readonly IScriptedMissionController mScriptedMissionController;

		public StartScriptedAction(ulong scriptedMissionId, IScriptedMissionController scriptedMissionController) {
			this.mScriptedMissionId = scriptedMissionId;
			this.mScriptedMissionController = scriptedMissionController;
		}

		public void Execute() {
			// The controller takes an int, so the ulong id is cast down; an id above int.MaxValue
			// would not reach the controller unchanged.
			this.mScriptedMissionController.StartScriptedMission((int)this.mScriptedMissionId);
		}


		public void Dispose() {
		}

		public override string ToString() {
			return $"StartScriptedAction({mScriptedMissionId.IdToString(typeof(GameLogicIDs.ScriptedMissions))})";
		}
	}
}
