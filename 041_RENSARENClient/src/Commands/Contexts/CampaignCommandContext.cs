/*
 * Command context handed to campaign commands. It extends the profile context with the current
 * mission, the meta systems, savegames, multiplayer and the debug mission starter. All services
 * arrive through the constructor, as CampaignCommandContextFactory supplies them, and stay fixed
 * for the life of the context.
 */
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Savegames;
using RENSAREN.Core.Compatibility.CommandProcessing;

namespace RENSAREN.Client.Commands.Contexts
{
    public class CampaignCommandContext : ProfileCommandContext, ICommandContextSystemLayerProvider
    {
        private readonly IMissionController mMissionHost;

        public IMissionInstance Mission
        {
            // The mission is read through the controller on every access rather than stored, so a
            // command sees whichever mission the controller holds when it runs.
            get { return mMissionHost.Mission; }
        }

        public MetaSystemsContext MetaSystemsContext { get; }

        public ISavegameManager SavegameManager { get; }

        public IMultiplayerManager MultiplayerManager { get; }
        public IDebugMissionStarter DebugMissionStarter { get; }

        /// <summary>
        /// The mission controller is the first parameter here, while the factory's constructor
        /// takes it fourth; callers must match arguments by position.
        /// </summary>
        public CampaignCommandContext(
            IMissionController missionHost,
            IPresentationLayer presentationLayer,
            ICommandProcessor commandProcessor,
            ICommandFinder commandFinder,
            IDebugMissionStarter debugMissionStarter,
            MetaSystemsContext metaSystemsContext,
            ISavegameManager savegameManager,
            ISystemLayer systemLayer,
            IProfileLayer profileLayer,
            IMultiplayerManager multiplayerManager
        ) : base(presentationLayer, commandProcessor, commandFinder, systemLayer, profileLayer)
        {
            MetaSystemsContext = metaSystemsContext;
            SavegameManager = savegameManager;
            mMissionHost = missionHost;
            DebugMissionStarter = debugMissionStarter;
            MultiplayerManager = multiplayerManager;
        }
    }
}
