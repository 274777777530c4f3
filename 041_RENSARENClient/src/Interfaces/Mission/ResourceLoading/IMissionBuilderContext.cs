/*
 * Shared state for building a mission. Services such as the bootstrapper, communication adapter,
 * UI factory, configuration, component manager, metadata, chat and channel promise, tutorial
 * system, connection state dispatcher and UI context are read-only. The grid, level, tile effects,
 * UI manager, statistics manager and resulting mission instance have setters, so they can be
 * filled in while the build runs.
 */
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.ServerClientCommons.Gameworld.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;

namespace RENSAREN.Client.Interfaces.Mission.ResourceLoading
{
    public interface IMissionBuilderContext
    {
        IGameworldBootstrapper GameworldBootstrapper { get; }
        IMissionCommunicationAdapter Adapter { get; }
        IGameGrid Grid { get; set; }
        /// <summary>
        /// Holds the mission instance the build produces, read back once the build is done.
        /// </summary>
        IMissionInstance Result { get; set; }
        IUserInterfaceElementFactory UiFactory { get; }
        BaseConfiguration BaseConfiguration { get; }
        IComponentManager ComponentManager { get; }
        IMissionUserInterfaceManager UiManager { get; set; }
        MissionMetaDataContainer MetaData { get; }
        ILevel Level { get; set; }
        System.Collections.Generic.IEnumerable<TileEffectDefinition> TileEffects { get; set; }
        MatchStatisticsManager MatchStatisticsProvider { get; set; }
        IChatViewModel ChatViewModel { get; }
        Dalvevio.Core.Compatibility.Promises.IPromise<IChatChannelViewModel> ChannelPromise { get; }
        IReactiveTutorialSystem TutorialSystem { get; }
        IClientConnectionStateDispatcher ClientConnectionStateDispatcher { get; }
        IMissionUserInterfaceContext UserInterfaceContext { get; }
    }
}
