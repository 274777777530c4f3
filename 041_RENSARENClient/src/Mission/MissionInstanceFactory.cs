/*
 * Builds a mission instance from mission data in asynchronous steps and reports the result through
 * a callback. CreateMissionInstance turns the player infos into a gamelogic collection and creates
 * the gameworld bootstrapper. It then packs these and the injected services into a builder
 * context. RunMissionBuilder queues three steps in order: level loading, instance creation and
 * visualization setup. When the builder finishes, OnBuilderFinished starts the gameworld,
 * announces that the match has started, and hands the context's result to the stored callback. The
 * callback and the builder are kept in fields, so one factory handles one build at a time.
 */
namespace RENSAREN.Client.Mission
{
    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Core.Compatibility.Promises;

    using Interfaces;
    using Interfaces.Configuration;
    using Interfaces.Mission;
    using Interfaces.Mission.ResourceLoading;
    using Interfaces.Tutorial;
    using Interfaces.UserInterface;
    using Interfaces.ViewModels.MetaUI;

    using Player;

    using ResourceLoading;

    using ServerClientCommons.Gameworld;
    using ServerClientCommons.Interfaces.Gameworld;
    using ServerClientCommons.Interfaces.Gameworld.StaticGameData;
    using ServerClientCommons.Interfaces.Metagameplay;
    using ServerClientCommons.Metagameplay;

    using State;

    using System;

    using Core.Compability.Interfaces.Timing;

    using UnityCommons.Interfaces.Utilities.ComponentSystem;

    public class MissionInstanceFactory : Interfaces.Mission.IMissionInstanceFactory
    {
        private readonly IUserInterfaceElementFactory mUiFactory;
        private readonly Interfaces.Mission.ILevelLoader mLevelLoader;
        private readonly BaseConfiguration mBaseConfiguration;
        private readonly IStaticData mStaticData;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly ITutorialSystem mTutorialSystem;

        private readonly IComponentManager mComponentManager;
        /// <summary>
        /// Set on each CreateMissionInstance call and invoked from OnBuilderFinished. A second call
        /// before the first build finishes replaces both this and mMissionBuilder.
        /// </summary>
        private Action<Interfaces.Mission.IMissionInstance> mOnMissionReady;
        private ResourceLoading.MissionBuilder mMissionBuilder;
        private readonly MissionMetaDataContainer mMetaData;
        private readonly IServiceFactory mServiceFactory;

        public MissionInstanceFactory(
            IUserInterfaceElementFactory uiFactory,
            Interfaces.Mission.ILevelLoader levelLoader,
            IComponentManager componentManager,
            BaseConfiguration baseConfiguration,
            IStaticData staticData,
            IUpdateDispatcher updateDispatcher,
            ITutorialSystem tutorialSystem,
            MissionMetaDataContainer metaData,
            IServiceFactory serviceFactory)
        {
            mUiFactory = uiFactory;
            mLevelLoader = levelLoader;
            mComponentManager = componentManager;
            mBaseConfiguration = baseConfiguration;
            mStaticData = staticData;
            mUpdateDispatcher = updateDispatcher;
            mTutorialSystem = tutorialSystem;
            mMetaData = metaData;
            mServiceFactory = serviceFactory;
        }

        public void CreateMissionInstance(
            Interfaces.Mission.MissionInstanceData missionInstanceData,
            IChatViewModel chatViewModel,
            IPromise<IChatChannelViewModel> channelPromise,
            Action<Interfaces.Mission.IMissionInstance> onMissionReady,
            IMissionUserInterfaceContext userInterfaceContext)
        {
            // Combines the configured base path with the level name to locate the level data.
            var levelDataDefinition = new Interfaces.Mission.LevelDataDefinition(mBaseConfiguration.BasePath, missionInstanceData.LevelName);

            var metaGameplayController = new MetaMissionGameplayController(missionInstanceData.MetaGameplayInstance.AccountMetaDataController, missionInstanceData.MetaGameplayInstance.InventoryController, missionInstanceData.MetaGameplayInstance.LoadoutController);
            // The local player's ID and the meta gameplay controller are passed in so that the
            // collection can attach meta gameplay data to the players.
            var playerInfoCollection = missionInstanceData.PlayerInfos.AsGamelogicCollection(metaGameplayController, missionInstanceData.PlayerInfo.ID);

            var gameworldBootstrapper = new DefaultGameworldBootstrapper(playerInfoCollection, mStaticData, missionInstanceData.MatchSpecificData);
            // Meta gameplay is set up on the match data with the same player collection that the
            // bootstrapper received.
            missionInstanceData.MatchSpecificData.SetupMetaGameplay(playerInfoCollection);

            var context = new ResourceLoading.MissionBuilderContext(
                missionInstanceData.MissionCommunicationAdapter,
                mUiFactory,
                mBaseConfiguration,
                mComponentManager,
                gameworldBootstrapper,
                chatViewModel,
                channelPromise,
                mMetaData,
                missionInstanceData.ClientConnectionStateDispatcher,
                userInterfaceContext,
                missionInstanceData.TutorialSystem);

            // The match type is taken from the entry whose ID matches the communication adapter's
            // player ID, which is the local player.
            var matchType = playerInfoCollection.FirstOrDefaultAotCompatible(playerInfo => playerInfo.ID == context.Adapter.PlayerID).MatchType;

            // Stored before the builder starts, because the builder reports completion through
            // OnBuilderFinished rather than returning a value.
            mOnMissionReady = onMissionReady;

            RunMissionBuilder(levelDataDefinition, context, missionInstanceData, matchType);
        }

        private void RunMissionBuilder(Interfaces.Mission.LevelDataDefinition levelDataDefinition, IMissionBuilderContext context, Interfaces.Mission.MissionInstanceData mission, MatchType matchType)
        {
            // OnBuilderFinished is passed as the completion handler. Steps run in the order added,
            // so the level is loaded before the mission instance and visualizations are created.
            mMissionBuilder = new ResourceLoading.MissionBuilder(OnBuilderFinished, context);
            mMissionBuilder.AddStep(new LevelLoadingMissionBuildStep(context, mLevelLoader, levelDataDefinition));
            // The instance gets its own child update dispatcher. This step converts the player
            // infos again, this time without the meta controller and player ID.
            mMissionBuilder.AddStep(new ResourceLoading.CreateMissionInstanceBuildStep(context, mUpdateDispatcher.CreateChildDispatcher(), mTutorialSystem, mission.PlayerInfos.AsGamelogicCollection(), mStaticData.AgentData));
            mMissionBuilder.AddStep(new InitVisualizationsBuildStep(
                context,
                mStaticData.PresentationData,
                mStaticData,
                mission.PlayerInfos,
                mission.LevelName,
                mission.MetaGameplayCommunication,
                mTutorialSystem,
                matchType,
                mission.MatchSpecificData,
                mission.MetaGameplayInstance,
                mUpdateDispatcher,
                mission.MissionEndTransitionController,
                mServiceFactory));

            // Starts the step sequence. The builder's context is read again in OnBuilderFinished.
            mMissionBuilder.Start();
        }

        private void OnBuilderFinished()
        {
            // The gameworld is started only after all steps have finished, and it runs before the
            // match-start event and the callback, so listeners see a running gameworld.
            mMissionBuilder.Context.GameworldBootstrapper.GameworldController.Start();
            BattleStateEventMessagingSystem.Instance.SendMessage(new global::RENSAREN.Client.Mission.State.BattleStateInterpreter.MatchHasStartedEvent());
            
            // The mission instance built by the steps is read from the context's Result and handed
            // to the caller.
            mOnMissionReady(mMissionBuilder.Context.Result);
        }
    }
}
