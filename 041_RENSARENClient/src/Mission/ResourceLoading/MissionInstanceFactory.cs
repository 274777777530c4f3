using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compatibility.Timing;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    /// <summary>
    /// Builds a campaign mission on the gameworld of the loaded level: controller, command link,
    /// mission, its screens and visualization, AI, the level's objects, the savegame and the auto
    /// saver, then starts it. The last step announces the ready mission with a
    /// ClientMissionReadyEvent. The online client's factory is
    /// RENSAREN.Client.Mission.MissionInstanceFactory.
    /// </summary>
    public class MissionInstanceFactory : IMissionInstanceFactory
    {
        private readonly IUserInterfaceElementFactory mUiFactory;
        private readonly BaseConfiguration mBaseConfiguration;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly IEntityFactory mEntityFactory;
        private readonly MetaSystemsContext mMetaSystemsContext;
        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly ISavegameManager mSavegameManager;
        private readonly VisualizationBuilderContext mVisualizationBuilderContext;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;
        private readonly IStaticData mStaticData;
        private Mission.MissionBuilder mMissionBuilder;

        public MissionInstanceFactory(IUserInterfaceElementFactory uiFactory, BaseConfiguration baseConfiguration, IUpdateDispatcher updateDispatcher,
            IEntityFactory entityFactory, MetaSystemsContext metaSystemsContext, IMultiplayerManager multiplayerManager, ISavegameManager savegameManager,
            VisualizationBuilderContext visualizationBuilderContext, IRandomNumberGenerator randomNumberGenerator, IStaticData staticData)
        {
            mUiFactory = uiFactory;
            mBaseConfiguration = baseConfiguration;
            mUpdateDispatcher = updateDispatcher;
            mEntityFactory = entityFactory;
            mMetaSystemsContext = metaSystemsContext;
            mMultiplayerManager = multiplayerManager;
            mSavegameManager = savegameManager;
            mVisualizationBuilderContext = visualizationBuilderContext;
            mRandomNumberGenerator = randomNumberGenerator;
            mStaticData = staticData;
        }

        /// <summary>
        /// The steps run in dependency order; each reads what the steps before it put on the
        /// context.
        /// </summary>
        public void CreateMissionInstance(MissionInstanceData missionInstanceData)
        {
            var context = new Mission.MissionBuilderContext(mUiFactory, mBaseConfiguration, mUpdateDispatcher, mEntityFactory, mMetaSystemsContext,
                mMultiplayerManager, mSavegameManager, mVisualizationBuilderContext, mRandomNumberGenerator, mStaticData, missionInstanceData);

            mMissionBuilder?.Dispose();
            mMissionBuilder = new Mission.MissionBuilder();
            mMissionBuilder.Add(new CreateGameworldControllerBuildStep(context));
            mMissionBuilder.Add(new CreateCommunicationTargetBuildStep(context));
            mMissionBuilder.Add(new Mission.CreateMissionInstanceBuildStep(context));
            mMissionBuilder.Add(new CreateMissionUserInterfaceManagerBuildStep(context));
            mMissionBuilder.Add(new InitCampaignVisualizationBuildStep(context));
            mMissionBuilder.Add(new InitAIBuildStep(context));
            mMissionBuilder.Add(new SetupExistingInteractiveObjectsBuildStep(context));
            mMissionBuilder.Add(new SetupExistingWorldObjectsBuildStep(context));
            // A fresh start has no snapshots to apply; a restart or a loaded game has.
            if (missionInstanceData.FromSavegame)
            {
                mMissionBuilder.Add(new ApplySavegameBuildStep(context));
                mMissionBuilder.Add(new ApplySavegameToVisualizationBuildStep(context));
            }
            mMissionBuilder.Add(new RestoreCarriedBodiesBuildStep(context));
            mMissionBuilder.Add(new EnableAutoSaverMissionBuildStep(context));
            mMissionBuilder.Add(new StartMissionBuildStep(context));
            mMissionBuilder.Start();
        }
    }
}
