/*
 * Carries the dependencies and intermediate results of building one mission as a single object
 * implementing IMissionBuilderContext. The constructor stores the eleven services it receives, and
 * those behind private setters cannot be swapped by consumers afterwards. The properties with
 * public setters are slots for results produced later. Any code reading a slot has to run after
 * whatever assigns it.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Mission.ResourceLoading;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Gameworld.Statistics;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    using IMissionInstance = RENSAREN.Client.Interfaces.Mission.IMissionInstance;
    public class MissionBuilderContext : IMissionBuilderContext
    {
        public IMissionUserInterfaceContext UserInterfaceContext { get; private set; }
        /// <summary>
        /// The chat channel arrives as a promise rather than a view model, so readers must chain on
        /// it and cannot assume the channel already exists.
        /// </summary>
        public IPromise<IChatChannelViewModel> ChannelPromise { get; private set; }
        public IUserInterfaceElementFactory UiFactory { get; private set; }
        public IComponentManager ComponentManager { get; private set; }
        public BaseConfiguration BaseConfiguration { get; private set; }
        public IMissionCommunicationAdapter Adapter { get; private set; }
        public IGameworldBootstrapper GameworldBootstrapper { get; private set; }
        /// <summary>
        /// Grid, Result, UiManager, Level, TileEffects and MatchStatisticsProvider are not set by
        /// the constructor and stay null until a caller assigns them.
        /// </summary>
        public IGameGrid Grid { get; set; }
        /// <summary>
        /// IMissionInstance here resolves through the alias above to the type under
        /// Client.Interfaces.Mission.
        /// </summary>
        public IMissionInstance Result { get; set; }
        public IMissionUserInterfaceManager UiManager { get; set; }
        /// <summary>
        /// The prefix makes the type resolve under RENSAREN.Client.Interfaces even if a same-named type
        /// is in scope.
        /// </summary>
        public Client.Interfaces.Mission.ResourceLoading.MissionMetaDataContainer MetaData { get; private set; }
        public IReactiveTutorialSystem TutorialSystem { get; private set; }
        public IClientConnectionStateDispatcher ClientConnectionStateDispatcher { get; private set; }
        public Client.Interfaces.Mission.ILevel Level { get; set; }
        public IEnumerable<TileEffectDefinition> TileEffects { get; set; }
        public MatchStatisticsManager MatchStatisticsProvider { get; set; }
        /// <summary>
        /// ChatViewModel is filled by the constructor yet keeps a public setter, so a later
        /// assignment replaces the instance passed in.
        /// </summary>
        public IChatViewModel ChatViewModel { get; set; }


        /// <summary>
        /// Each argument is stored as given, with no null checks, so a null argument only surfaces
        /// when a consumer reads that property.
        /// </summary>
        public MissionBuilderContext(IMissionCommunicationAdapter adapter, IUserInterfaceElementFactory uiFactory, BaseConfiguration baseConfiguration,
        IComponentManager componentManager, IGameworldBootstrapper gameworldBootstrapper, IChatViewModel chatViewModel, IPromise<IChatChannelViewModel> channelPromise,
        Client.Interfaces.Mission.ResourceLoading.MissionMetaDataContainer metaData, IClientConnectionStateDispatcher clientConnectionStateDispatcher, IMissionUserInterfaceContext userInterfaceContext, IReactiveTutorialSystem tutorialSystem)
        {
            TutorialSystem = tutorialSystem;
            UserInterfaceContext = userInterfaceContext;
            ChannelPromise = channelPromise;
            ChatViewModel = chatViewModel;
            MetaData = metaData;
            ClientConnectionStateDispatcher = clientConnectionStateDispatcher;
            UiFactory = uiFactory;
            Adapter = adapter;
            ComponentManager = componentManager;
            GameworldBootstrapper = gameworldBootstrapper;
            BaseConfiguration = baseConfiguration;
        }
    }
}
