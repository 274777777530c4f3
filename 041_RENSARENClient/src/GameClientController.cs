/*
 * Manages the game-server connection. Start opens a balanced connection, and the connection state
 * machine reports back through the observer callbacks. TryConnectFallback retries on the next
 * configured port, using a newly created client each time. GameClientStatus and
 * mCurrentFallbackIndex hold the shared state. The status becomes Connected only in OnConnected,
 * which also hides the connecting message and starts the meta controller. Stop and
 * OnPermanentDisconnect shut down whichever client is current.
 */
namespace RENSAREN.Client
{
    using JalroRix;
    using Client.Interfaces.APlayIntegration;
    using Client.Interfaces.APlayLibraries;
    using Client.Interfaces.ClientConnectionState;
    using Client.Interfaces.Instrumentations;
    using Client.Interfaces.Metagameplay;
    using Client.Interfaces.UserInterface;

    using Dalvevio.Core.Compatibility;
    using Dalvevio.Unity.LocalizationManagment;
    using Dalvevio.Unity.NGUI.DataBinding;

    using Core.Compability.Logging;

    using System;

    public class GameClientController : IClientConnectionStateMachineObserver
    {
        private const float FALLBACK_DELAY = 10.0f;
        /// <summary>
        /// Each fallback attempt replaces this variable's Value, so Start, Stop and
        /// OnPermanentDisconnect act on the most recently created client.
        /// </summary>
        private readonly IObservableVariable<IAPlayGameClient> mGameClient;
        private readonly IErrorView mErrorView;
        private readonly IMessageView mMessageView;
        private readonly IMetaController mMetaController;

        /// <summary>
        /// Ports are tried in array order. With ports {a, b}, the first two successful attempts use
        /// a and b, and the third call returns false.
        /// </summary>
        private readonly int[] mFallbackPorts;
        private readonly IAPlayGameClientFactory mAplayGameClientFactory;
        private readonly IInstrumentation mInstrumentation;
        /// <summary>
        /// Counts the fallback attempts that were started. It begins at 0 and only goes up, so it
        /// is never reset within one controller.
        /// </summary>
        private int mCurrentFallbackIndex;

        public GameClientStatus GameClientStatus { get; private set; }

        public GameClientController(IObservableVariable<IAPlayGameClient> gameClient, IErrorView errorView, IMessageView messageView, IMetaController metaController, int[] fallbackPorts, IAPlayGameClientFactory aplayGameClientFactory, IInstrumentation instrumentation)
        {
            GameClientStatus = new GameClientStatus();
            mGameClient = gameClient;
            mErrorView = errorView;
            mMessageView = messageView;
            mMetaController = metaController;
            mFallbackPorts = fallbackPorts;
            mAplayGameClientFactory = aplayGameClientFactory;
            mInstrumentation = instrumentation;
        }

        /// <summary>
        /// Throws InvalidOperationException unless the status is Disconnected. The connecting
        /// message and masstest recording are set up before that check, so they happen even when
        /// the call throws.
        /// </summary>
        public void Start(string address, bool masstestingEnabled)
        {
            mMessageView.ShowMessage(LocalizationManager.Instance.TranslateText("Connecting_To_Gameserver_Message"));

            if (masstestingEnabled)
            {
                ActivateMasstestRecording();
            }

            if (GameClientStatus.Value != GameClientState.Disconnected)
            {
                throw new InvalidOperationException("Start called on a connected client");
            }

            mGameClient.Value.StartBalanced(address);
            mInstrumentation.StartTimeScope("GameClient.Connect");
        }

        /// <summary>
        /// Returns true only when a new client was started. It returns false when already
        /// connected, when all fallback ports are used up, or when the last address cannot be
        /// turned into a host and port.
        /// </summary>
        public bool TryConnectFallback()
        {
            if (GameClientStatus.Value == GameClientState.Connected)
            {
                return false;
            }
            
            if (mCurrentFallbackIndex >= mFallbackPorts.Length)
            {
                Logger.Fatal("Not able to connect via Fallback!");
                return false;
            }

            var connectAddress = string.Empty;
            // The fallback reuses the host of the previous connection, read from the static
            // APClient.LastConnectAddress, and replaces only its port.
            var lastConnectAddress = APClient.LastConnectAddress;
            try
            {
                Logger.Info("GameClientController.TryConnectFallback(): lastConnectAddress: {0}", lastConnectAddress);
                // The Uri constructor throws for strings that are not absolute URIs. That leaves
                // connectAddress empty, so the endpoint branch below handles the address.
                var uri = new Uri(lastConnectAddress);

                Logger.Info("GameClientController.TryConnectFallback(): Connection address is an URL, Aplay uses IP. Using fallback port and converting to ip:port format.");
                // Keeps only the host and applies the current fallback port. The trailing slash
                // that UriBuilder adds is trimmed off.
                var builder = new UriBuilder(string.Empty, uri.Host, mFallbackPorts[mCurrentFallbackIndex]);
                connectAddress = builder.ToString().TrimEnd('/');   
            }
            catch (Exception e)
            {
                Logger.Info("GameClientController.FallbackConnect(): {0} is not an uri. trying ipaddress fallback.\n{1}", lastConnectAddress, e);
            }

            try
            {
                // Runs only when URI parsing produced nothing.
                if (string.IsNullOrEmpty(connectAddress))
                {
                    // A parse failure here returns false before the index is advanced, so the next
                    // call tries the same port again.
                    var ipEndPoint = TormeTo.Utils.PrilaVikUtils.CreateIPEndPoint(lastConnectAddress);
                    ipEndPoint.Port = mFallbackPorts[mCurrentFallbackIndex];
                    connectAddress = ipEndPoint.ToString();   
                }
            }
            catch (Exception e)
            {
                Logger.Error("GameClientController.TryConnectFallback(): {0}", e);
                return false;
            }

            Logger.Warning("Trying fallback connect at {0}", connectAddress);

            // The client is replaced and the index advanced before Start runs. If Start fails, the
            // next call still moves on to the following port.
            mGameClient.Value = mAplayGameClientFactory.Create();
            ++mCurrentFallbackIndex;
            mGameClient.Value.Start(connectAddress);

            return true;
        }

        private static void ActivateMasstestRecording()
        {
            Logger.Warning("GameClientController.ActivateMasstestRecording(): MassTest Recording Active");
            APClient.RecordingEnabled = true;
        }

        /// <summary>
        /// Does nothing while Disconnected. Otherwise the meta controller is disposed before the
        /// client is stopped.
        /// </summary>
        public void Stop()
        {
            if (GameClientStatus.Value != GameClientState.Disconnected)
            {
                mMetaController.Dispose();
                mGameClient.Value.Stop();
            }
        }

        /// <summary>
        /// The only place where the status is set to Connected. Meta gameplay starts only after
        /// this point.
        /// </summary>
        public void OnConnected(IGameClientConnection gameClientConnection)
        {
            Logger.Info("GameClientController.OnConnected(): Connected to server");
            GameClientStatus.TransitionTo(GameClientState.Connected);
            mMessageView.Hide();
            mMetaController.Start();
        }

        /// <summary>
        /// Only logs; the status is left unchanged while the reconnect is in progress.
        /// </summary>
        public void OnReconnectableDisconnect()
        {
            Logger.Info("GameClientController.OnReconnectableDisconnect(): Disconnected, trying to reconnect...");
        }

        public void OnReconnect()
        {
            Logger.Info("GameClientController.OnReconnect(): Reconnected!");
        }

        /// <summary>
        /// Unlike Stop, this does not check the status and always stops the current client after
        /// showing the error.
        /// </summary>
        public void OnPermanentDisconnect(string disconnectMessage)
        {
            mErrorView.ShowErrorMessageAndCloseApplication(disconnectMessage);
            mGameClient.Value.Stop();
        }
    }
}
