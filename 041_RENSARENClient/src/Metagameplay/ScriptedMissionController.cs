/*
 * Starts a scripted mission through the containment's meta gameplay adapter. It registers a
 * one-shot match callback, shows the ready scene, and requests the mission with the challenge id
 * and the current master image path. When the match is made, the callback starts the mission and
 * clears itself.
 */
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;


namespace RENSAREN.Client.Metagameplay
{
	public class ScriptedMissionController : IScriptedMissionController
	{
		private readonly IAPlayContainment mCommunicationContainment;
		private readonly IClientMasterImageViewModel mMasterImageViewModel;
		private readonly ILoadingScreenManager mLoadingScreenManager;
		public ScriptedMissionController(
			IAPlayContainment communicationContainment,
			IClientMasterImageViewModel masterImageViewModel,
			ILoadingScreenManager loadingScreenManager)
		{
			mCommunicationContainment = communicationContainment;
			mMasterImageViewModel = masterImageViewModel;
			mLoadingScreenManager = loadingScreenManager;
		}

		public void StartScriptedMission(int challengeId)
		{
			var metaGameplayCommunicationAdapter = mCommunicationContainment.MetaGameplayCommunicationAdapter;
			// Set before the request so the handler is in place when the match reply comes;
			// assigning replaces any earlier OnMadeMatch handler.
			metaGameplayCommunicationAdapter.OnMadeMatch = OnMadeMatch;
			mLoadingScreenManager.ShowReadyScene(true);
			metaGameplayCommunicationAdapter.MakeScriptedMission(challengeId, mMasterImageViewModel.MasterImagePath.Value);
		}

		private void OnMadeMatch(MatchConfiguration matchConfiguration)
		{
			IMetaGameplayCommunicationAdapter communicationEvents = mCommunicationContainment.MetaGameplayCommunicationAdapter;
			communicationEvents.StartScriptedMission();
			// Clearing the callback after starting means a later match does not start the scripted
			// mission again.
			communicationEvents.OnMadeMatch = null;
		}

	}
}
