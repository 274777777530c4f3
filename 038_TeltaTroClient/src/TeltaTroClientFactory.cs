using System;
using Dalvevio.Core.Compatibility.NewPromises;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Timers;
using ExitGames.Client.Photon;
using ProtoBuf.Meta;
using TimerAdapter = Dalvevio.Core.Compatibility.Timers.TimerAdapter;

namespace TeltaTro.Client
{
    /// <summary>
    /// Builds one client per Connect and resolves the promise once the peer reports it is
    /// connected, or fails it once the peer reports the connect attempt failed.
    /// </summary>
    public sealed class TeltaTroClientFactory : IDisposable
    {
        private readonly PromiseCompletionSource<ITeltaTroClient> mPromiseCompletionSource;

        private TeltaTroClient mTeltaTroClient;
        private AutoDisposable mAutoUpdateDisposable;

        public TeltaTroClientFactory()
        {
            mPromiseCompletionSource = PromiseFactory.Current.CreateSource<ITeltaTroClient>();
        }

        /// <summary>
        /// Ticks call Update, which pumps the peer; disposing the handle stops and releases the
        /// timer.
        /// </summary>
        public IDisposable StartAutoUpdate(TimeSpan interval)
        {
            var timer = new TimerAdapter { Interval = interval };
            var timerDispose = timer.SubscribeTick(Update);
            timer.Start();

            // A second call replaces the stored handle, so Dispose only stops the last timer
            // started.
            mAutoUpdateDisposable = new AutoDisposable(() => {
                timerDispose.Dispose();
                timer.Dispose();
            });

            return mAutoUpdateDisposable;
        }

        public void Update()
        {
            if (mTeltaTroClient == null)
            {
                return;
            }
            mTeltaTroClient.ProcessEvents();

            // The promise is completed only once: failed on the first pump that sees the connect
            // attempt failed, or resolved on the first that sees Connected as true.
            if (!mPromiseCompletionSource.Promise.IsCompleted && mTeltaTroClient.ConnectFailed)
            {
                mPromiseCompletionSource.SetException(new Exception("Connecting to the TeltaTro server failed."));
            }
            if (mPromiseCompletionSource.Promise.IsCompleted || !mTeltaTroClient.Connected)
            {
                return;
            }
            mPromiseCompletionSource.SetResult(mTeltaTroClient);
        }

        public Promise<ITeltaTroClient> Connect(string endPoint, TypeModel serializer)
        {
            // An empty application name is passed when none is given.
            return Connect(endPoint, serializer, string.Empty);
        }

        public Promise<ITeltaTroClient> Connect(string endPoint, TypeModel serializer, string applicationName)
        {
            var listener = new PhotonPeerListener();
            var photonPeer = new PhotonPeer(listener, ConnectionProtocol.Tcp);
            // Connect only starts the attempt; the Connect status arrives later through Update
            // pumping the peer.
            photonPeer.Connect(endPoint, applicationName);

            mTeltaTroClient = new TeltaTroClient(new ThreadSafeIdProvider(), photonPeer, serializer);

            // The listener needs its handler before any callback fires, which can only happen
            // during Service.
            listener.PhotonEventHandler = mTeltaTroClient;

            // Each call creates a new client, but the promise is shared, so once completed it
            // keeps its first outcome.
            return mPromiseCompletionSource.Promise;
        }

        public void Dispose()
        {
            // Disconnects the client before stopping the timer.
            DestroyTeltaTroClient();
            DestroyEventUpdateTimer();
        }

        private void DestroyEventUpdateTimer()
        {
            if (mAutoUpdateDisposable == null)
            {
                return;
            }
            mAutoUpdateDisposable.Dispose();
            mAutoUpdateDisposable = null;
        }

        private void DestroyTeltaTroClient()
        {
            if (mTeltaTroClient == null)
            {
                return;
            }
            mTeltaTroClient.Disconnect();
            mTeltaTroClient = null;
        }
    }
}
