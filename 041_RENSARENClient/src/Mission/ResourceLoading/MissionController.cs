using System.Linq;
using Dalvevio.Events;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Matchmaking;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events;
using RENSAREN.Client.Matchmaking;
using RENSAREN.Client.RuntimePlatforms;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    /// <summary>
    /// Runs the campaign's missions: on a start request it puts the running mission away, loads
    /// the level behind the loading screen and has the factory build the mission on it. The
    /// mission becomes current when its ClientMissionReadyEvent arrives, and then plays its first
    /// round. The online client's controller is RENSAREN.Client.Mission.MissionController.
    /// </summary>
    public class MissionController : IMissionController, IEventListener<ClientMissionReadyEvent>
    {
        private const string LogTag = "MissionController";

        private readonly MetaSystemsContext mMetaSystemsContext;
        private readonly IMissionInstanceFactory mMissionInstanceFactory;
        private readonly ISystemUIViewModel mSystemViewModel;
        private readonly ILevelLoader mLevelLoader;
        private readonly IPlatform mPlatform;
        private readonly IRuntimePlatform mCoroutineRunner;
        private readonly IInputManager mInputManager;
        private readonly IMainMenuManager mMainMenuManager;

        public MissionController(MetaSystemsContext metaSystemsContext, IMissionInstanceFactory missionInstanceFactory, ISystemUIViewModel systemViewModel,
            ILevelLoader levelLoader, IPlatform platform, IRuntimePlatform coroutineRunner, IInputManager inputManager, IMainMenuManager mainMenuManager)
        {
            mMetaSystemsContext = metaSystemsContext;
            mMissionInstanceFactory = missionInstanceFactory;
            mSystemViewModel = systemViewModel;
            mLevelLoader = levelLoader;
            mPlatform = platform;
            mCoroutineRunner = coroutineRunner;
            mInputManager = inputManager;
            mMainMenuManager = mainMenuManager;
        }

        public IMissionInstance Mission { get; private set; }

        public void StartMission(StartLevelEvent @event)
        {
            Logger.Default.Info(string.Format("{0}.{1}({2}): ", LogTag, nameof(StartMission), @event.LevelName));
            ShutdownCurrentMission();

            // Input stays off behind the loading screen until the new mission is ready.
            mSystemViewModel.GenericLoadingScreenViewModel.Show();
            mInputManager.DeactivateInputMaps();
            // The level bundles lie in the streaming assets under levels/<platform>/.
            var levelDataDefinition = new LevelDataDefinition(string.Format("levels/{0}", mCoroutineRunner.Platform), @event.LevelName);
            mLevelLoader.LoadLevel(levelDataDefinition, result => OnLevelLoaded(@event, result));
        }

        public void On(ClientMissionReadyEvent eventData)
        {
            Mission = eventData.MissionInstance;
            mInputManager.ReactivateInputMaps();
            mSystemViewModel.GenericLoadingScreenViewModel.Hide();
            // The queue plays from here on, the items the build recorded first; the first round
            // starts only then, so its turn items follow them.
            Mission.VisualizationManager.Start(Mission);
            Mission.ClientWantsToStart();
        }

        private void OnLevelLoaded(StartLevelEvent @event, LoadResult<IRuntimeLevel> result)
        {
            if (!result.Succeeded)
            {
                Logger.Default.Error(string.Format("{0}.{1}({2}): {3}", LogTag, nameof(OnLevelLoaded), @event.LevelName, result.Error));
                // The campaign can't go on without its level; the player is taken back to the main
                // menu once the message is confirmed.
                mPlatform.ShowNotification(PlatformError.LevelCouldNotBeloaded, () => mMainMenuManager.LoadMainMenuFromCampaign());
                return;
            }

            var level = result.Value;
            level.Load(() => mMissionInstanceFactory.CreateMissionInstance(
                new MissionInstanceData(CreateMatchConfiguration(level), level, @event.FromSavegame, @event.SnapshotStorage)));
        }

        /// <summary>
        /// The human players are the owners of the units no AI controls; the level's other teams
        /// are played by the AI.
        /// </summary>
        private MatchConfiguration CreateMatchConfiguration(IRuntimeLevel level)
        {
            int[] humanPlayerIds = mMetaSystemsContext.EntitySystem.GetAllComponents<ControlComponent>()
                .Where(controlComponent => !controlComponent.IsAIControlled)
                .Select(controlComponent => controlComponent.PlayerId)
                .Distinct()
                .ToArray();

            return new MatchConfigurationBuilder(level)
                .WithMapName(level.Name)
                .WithHumanPlayers(humanPlayerIds)
                .FillEmptySlotsWithAIPlayers()
                .Build();
        }

        /// <summary>
        /// The mission may already have disposed itself when it was left; its level is unloaded
        /// here, since the mission doesn't own it.
        /// </summary>
        private void ShutdownCurrentMission()
        {
            if (Mission == null)
                return;

            Mission.Dispose();
            Mission.Level.Unload();
            Mission = null;
        }
    }
}
