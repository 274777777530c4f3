using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Matchmaking;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.Mission.ResourceLoading;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compatibility.Timing;

namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Shared state for one campaign mission build. The services and the mission data are set by
    /// the constructor; GameworldController, GameworldCommunicationTarget, Result and
    /// MissionUiManager start null and are filled by the build steps, so don't read them before
    /// those steps have run. The online client's builder context is
    /// RENSAREN.Client.Mission.ResourceLoading.MissionBuilderContext.
    /// </summary>
    public class MissionBuilderContext
    {
        public MissionBuilderContext(IUserInterfaceElementFactory uiFactory, BaseConfiguration baseConfiguration, IUpdateDispatcher updateDispatcher,
            IEntityFactory entityFactory, MetaSystemsContext metaSystemsContext, IMultiplayerManager multiplayerManager, ISavegameManager savegameManager,
            VisualizationBuilderContext visualizationBuilderContext, IRandomNumberGenerator randomNumberGenerator, IStaticData staticData, MissionInstanceData missionInstanceData)
        {
            UiFactory = uiFactory;
            BaseConfiguration = baseConfiguration;
            UpdateDispatcher = updateDispatcher;
            EntityFactory = entityFactory;
            MetaSystemsContext = metaSystemsContext;
            MultiplayerManager = multiplayerManager;
            SavegameManager = savegameManager;
            VisualizationBuilderContext = visualizationBuilderContext;
            RandomNumberGenerator = randomNumberGenerator;
            StaticData = staticData;
            MatchConfiguration = missionInstanceData.MatchConfiguration;
            Level = missionInstanceData.Level;
            SnapshotStorage = missionInstanceData.SnapshotStorage;
        }

        public IUserInterfaceElementFactory UiFactory { get; }
        public BaseConfiguration BaseConfiguration { get; }
        /// <summary>
        /// The update loop and the UI and input services the mission's visualization is built on.
        /// </summary>
        public IUpdateDispatcher UpdateDispatcher { get; }
        public VisualizationBuilderContext VisualizationBuilderContext { get; }
        public IEntityFactory EntityFactory { get; }
        public MetaSystemsContext MetaSystemsContext { get; }
        public IMultiplayerManager MultiplayerManager { get; }
        public ISavegameManager SavegameManager { get; }
        /// <summary>
        /// The campaign's one generator, so every client of a multiplayer game draws the same
        /// numbers.
        /// </summary>
        public IRandomNumberGenerator RandomNumberGenerator { get; }
        public IStaticData StaticData { get; }
        public MatchConfiguration MatchConfiguration { get; }
        public IRuntimeLevel Level { get; }
        /// <summary>
        /// Holds the saved state for a mission loaded from a savegame; steps that apply it remove
        /// what they applied.
        /// </summary>
        public ISavegameSnapshotStorage SnapshotStorage { get; }

        public IGameworldController GameworldController { get; set; }
        public IGameworldCommunicationTarget GameworldCommunicationTarget { get; set; }
        public IMissionInstance Result { get; set; }
        public IMissionUserInterfaceManager MissionUiManager { get; set; }
    }
}
