/*
 * Ties the Steam data provider's lifetime to a game client connection. While alive, it listens for
 * Steam server disconnects and soft-disconnects the current game client when the disconnect
 * reports a login elsewhere. On dispose it stops listening and releases the provider, taking one
 * path in the Unity editor and another in a built player.
 */
namespace RENSAREN.Client.RuntimePlatforms
{
    using RENSAREN.Client.Interfaces.APlayIntegration;
    using RENSAREN.Client.Interfaces.GamingPlatform;
    using RENSAREN.Client.Interfaces.RuntimePlatforms;
    using RENSAREN.Core.Compability.Interfaces.Communication;
    using Dalvevio.Unity.NGUI.DataBinding;

    public class SteamController : ISteamController, System.IDisposable
    {
        private readonly ISteamDataProvider mGamingPlatformDataProvider;
        private readonly IObservableValue<IAPlayGameClient> mGameClientConnection;

        public SteamController(ISteamDataProvider gamingPlatformDataProvider, IObservableValue<IAPlayGameClient> gameClientConnection)
        {
            mGamingPlatformDataProvider = gamingPlatformDataProvider;
            mGameClientConnection = gameClientConnection;

            // The handler stays attached until Dispose removes it, so Dispose must be called for
            // this object to stop reacting.
            mGamingPlatformDataProvider.SteamServersDisconnected += OnDisconnect;
        }

        public void Dispose()
        {
            mGamingPlatformDataProvider.SteamServersDisconnected -= OnDisconnect;

            // In the editor the provider only releases its managed resources; outside the editor
            // it gets a full Shutdown.
            if (UnityEngine.Application.isEditor)
            {
                mGamingPlatformDataProvider.ReleaseManagedResources();
            }
            else
            {
                mGamingPlatformDataProvider.Shutdown();
            }
        }

        /// <summary>
        /// Any other disconnect reason is ignored here. The client is read from the observable at
        /// the moment of the event, so whichever connection is current then is the one
        /// soft-disconnected.
        /// </summary>
        private void OnDisconnect(bool loggedInElsewhere)
        {
            if (loggedInElsewhere)
            {
                mGameClientConnection.Value.SoftDisconnect();
            }
        }

        public IGamingPlatformDataProvider GamingPlatformDataProvider { get { return mGamingPlatformDataProvider; } }
    }
}
