using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.CombatUI;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Shop.Shared;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;

namespace RENSAREN.Client.UserInterface
{
    /// <summary>
    /// Data used by the combat UI.
    /// </summary>
    public class CombatUserInterfaceData : ICombatUserInterfaceData
    {
        /// <summary>
        /// Backing field for <see cref="TurnTimeInSeconds"/>.
        /// </summary>
        private float mTurnTimeInSeconds;

        /// <summary>
        /// Backing field for <see cref="MainCamera"/>.
        /// </summary>
        private ICameraController mMainCamera;

        /// <summary>
        /// Backing field for <see cref="UpdateDispatcher"/>.
        /// </summary>
        private IUpdateDispatcher mUpdateDispatcher;

        /// <summary>
        /// Backing field for <see cref="UiConfig"/>.
        /// </summary>
        private IUiConfiguration mUiConfig;

        /// <summary>
        /// Backing field for <see cref="PlayerInfos"/>.
        /// </summary>
        private IClientPlayerInfoCollection mPlayerInfos;

        /// <summary>
        /// Backing field for <see cref="ChatViewModel"/>.
        /// </summary>
        private IChatViewModel mChatViewModel;

        /// <summary>
        /// Backing field for <see cref="ChannelPromise"/>.
        /// </summary>
        private IPromise<IChatChannelViewModel> mChannelPromise;

        /// <summary>
        /// Backing field for <see cref="MatchType"/>.
        /// </summary>
        private MatchType mMatchType;

        /// <summary>
        /// Backing field for <see cref="ReactiveTutorialSystem"/>.
        /// </summary>
        private IReactiveTutorialSystem mReactiveTutorialSystem;

        /// <summary>
        /// Backing field for <see cref="ClientConnectionStateDispatcher"/>.
        /// </summary>
        private IClientConnectionStateDispatcher mClientConnectionStateDispatcher;

        /// <summary>
        /// Backing field for <see cref="ReconnectDispatcher"/>.
        /// </summary>
        private IMissionReconnectDispatcher mReconnectDispatcher;

        /// <summary>
        /// Backing field for <see cref="StaticData"/>.
        /// </summary>
        private IStaticData mStaticData;

        /// <summary>
        /// Backing field for <see cref="LevelName"/>.
        /// </summary>
        private string mLevelName;

        /// <summary>
        /// Gets or sets the amount of time in seconds a player takes to make a turn.
        /// </summary>
        /// <value>
        /// The turn time in seconds.
        /// </value>
        public float TurnTimeInSeconds
        {
            // The setter stores the value as given; no range check happens here, so zero or
            // negative turn times pass through unchanged.
            get => mTurnTimeInSeconds;
            set => mTurnTimeInSeconds = value;
        }

        /// <summary>
        /// Gets or sets the main camera.
        /// </summary>
        /// <value>
        /// The main camera.
        /// </value>
        public ICameraController MainCamera
        {
            // Plain field access with no null guard; a consumer reading before the owner assigns
            // it gets null.
            get => mMainCamera;
            set => mMainCamera = value;
        }

        /// <summary>
        /// Gets or sets the update dispatcher.
        /// </summary>
        /// <value>
        /// The update dispatcher.
        /// </value>
        public IUpdateDispatcher UpdateDispatcher
        {
            // The same update dispatcher instance is handed to whoever reads this, so replacing it
            // later does not rewire consumers that already captured the old one.
            get => mUpdateDispatcher;
            set => mUpdateDispatcher = value;
        }

        /// <summary>
        /// Gets or sets the ui configuration.
        /// </summary>
        /// <value>
        /// The ui configuration.
        /// </value>
        public IUiConfiguration UiConfig
        {
            // No validation or copying; the configuration object is shared by reference with every
            // reader.
            get => mUiConfig;
            set => mUiConfig = value;
        }

        /// <summary>
        /// Gets or sets the player infos.
        /// </summary>
        /// <value>
        /// The player infos.
        /// </value>
        public IClientPlayerInfoCollection PlayerInfos
        {
            // Holds the collection reference only; changes made to the collection are visible to
            // every holder.
            get => mPlayerInfos;
            set => mPlayerInfos = value;
        }

        /// <summary>
        /// Gets or sets the chat view model.
        /// </summary>
        /// <value>
        /// The chat view model.
        /// </value>
        public IChatViewModel ChatViewModel
        {
            // Stored as given; may be null if chat was never set up for this mission.
            get => mChatViewModel;
            set => mChatViewModel = value;
        }

        /// <summary>
        /// Gets or sets the channel promise.
        /// </summary>
        /// <value>
        /// The channel promise.
        /// </value>
        public IPromise<IChatChannelViewModel> ChannelPromise
        {
            // The promise is kept unresolved here; readers decide when to wait on it, and the same
            // promise can be observed by several readers.
            get => mChannelPromise;
            set => mChannelPromise = value;
        }

        /// <summary>
        /// Gets or sets the type match that was played.
        /// </summary>
        /// <value>
        /// The type of the match.
        /// </value>
        public MatchType MatchType
        {
            // An enum defaults to its first member until set, so an unset match type is not
            // distinguishable from that member.
            get => mMatchType;
            set => mMatchType = value;
        }

        /// <summary>
        /// Gets or sets the tutorial system.
        /// </summary>
        /// <value>
        /// The tutorial system.
        /// </value>
        public IReactiveTutorialSystem ReactiveTutorialSystem
        {
            // Kept alongside the separate tutorial system argument the factory takes; both may
            // refer to different objects.
            get => mReactiveTutorialSystem;
            set => mReactiveTutorialSystem = value;
        }
        
        /// <summary>
        /// Gets or sets the client connection state dispatcher.
        /// </summary>
        /// <value>
        /// The client connection state dispatcher.
        /// </value>
        public IClientConnectionStateDispatcher ClientConnectionStateDispatcher
        {
            // Stored by reference with no subscription made here.
            get => mClientConnectionStateDispatcher;
            set => mClientConnectionStateDispatcher = value;
        }

        /// <summary>
        /// Gets or sets the mission reconnect dispatcher.
        /// </summary>
        /// <value>
        /// The mission reconnect dispatcher.
        /// </value>
        public IMissionReconnectDispatcher ReconnectDispatcher
        {
            // Stored by reference; this class never calls it.
            get => mReconnectDispatcher;
            set => mReconnectDispatcher = value;
        }

        /// <summary>
        /// Gets or sets the static game data.
        /// </summary>
        /// <value>
        /// The static game data.
        /// </value>
        public IStaticData StaticData
        {
            // Static data is read-only game data shared by reference; nothing here copies it.
            get => mStaticData;
            set => mStaticData = value;
        }

        /// <summary>
        /// Gets or sets the name of the level.
        /// </summary>
        /// <value>
        /// The name of the level.
        /// </value>
        public string LevelName {
            // Null or empty names are accepted as is.
            get => mLevelName;
            set => mLevelName = value;
        }
    }
}
