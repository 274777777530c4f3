using System;
using RENSAREN.Core.Compability.Interfaces.Communication;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Time;

namespace RENSAREN.Core.Compability.Communication
{
    /// <summary>
    /// Sends and receives heart beats through the given IHeartBeatCommunicator.
    /// Disconnects the IDisconnectableClient if no heart beat has been received within the time to live.
    /// If the client was disconnected before and a heart beat is received, the client will
    /// get informed about the reconnect. Offers Pause() and ResetAndResume() functions.
    /// </summary>
    public sealed class HeartBeatMonitor : IHeartBeatMonitor, IDisposable
    {
        /// <summary>
        /// Used to send/receive heart beats.
        /// </summary>
        private readonly IHeartBeatCommunicator mHeartBeatCommunicator;

        /// <summary>
        /// Will get informed by the monitor about disconnect/reconnect.
        /// </summary>
        private readonly IDisconnectableClient mDisconnectableClient;

        /// <summary>
        /// Disconnect client if no heart beat is received for mTimeToLive seconds. 
        /// </summary>
        private readonly float mTimeToLive;

        /// <summary>
        /// Used to calculate delta time between update calls.
        /// </summary>
        private readonly ATimeProvider mTimeProvider;

        /// <summary>
        /// Time since last heart beat has been received.
        /// Gets reset to 0 if one has been recived.
        /// </summary>
        private float mTimeSinceLastReceivedHeartBeat;
        
        /// <summary>
        /// Time since last heart beat has been sent.
        /// Gets reset to 0 if one has been sent.
        /// </summary>
        private float mTimeSinceLastSentHeartBeat;
        
        /// <summary>
        /// Value that specifies when to accept a forced hard disconnect
        /// </summary>
        private readonly float mMaxTimeTillHardDisconnect;
        
        /// <summary>
        /// Whether or not this client is disconnected.
        /// </summary>
        private bool mIsDisconnected;
        
        /// <summary>
        /// Time of the last call to Update().
        /// </summary>
        private DateTime mLastTime;
        
        /// <summary>
        /// Then the internal timeout counter tells us whether or not the hard disconnect timeout is reached.
        /// Used for forcing a hard disconnect if for some reason a soft disconnect failed.
        /// </summary>
        private float mTimeoutTillHardDisconnect;
        
        /// <summary>
        /// Whether the heart beat processing has been paused
        /// </summary>
        private bool mIsPaused;

        /// <summary>
        /// Constructor that sets the needed values.
        /// </summary>
        /// <param name="heartBeatCommunicator">Receiver and sender of the heart beats.</param>
        /// <param name="disconnectableClient">Client to disconnect if no heart beat is received within ttl.</param>
        /// <param name="timeToLive">Seconds till the disconnectable client gets disconnected because no heart beat has been received.</param>
        /// <param name="timeProvider">Needed for time measuring.</param>
        /// <param name="reconnectTimeout">Seconds till the disconnectable client gets force disconnected into hard mode because no heart beat has been received for the time of the reconnect timeout.</param>
        public HeartBeatMonitor(IHeartBeatCommunicator heartBeatCommunicator,
            IDisconnectableClient disconnectableClient, float timeToLive, ATimeProvider timeProvider, float reconnectTimeout)
        {
            // No argument is checked for null; a null communicator fails at the event subscription
            // below, a null client only on the first disconnect.
            mHeartBeatCommunicator = heartBeatCommunicator;
            mTimeToLive = timeToLive;
            mTimeProvider = timeProvider;
            mDisconnectableClient = disconnectableClient;
            mMaxTimeTillHardDisconnect = reconnectTimeout;

            // The communicator now holds a reference to this monitor until Dispose removes the
            // handler.
            mHeartBeatCommunicator.OnReceivedHeartBeat += OnHeartBeatReceived;
            // Starting the clock here means the first Update measures from construction, not from
            // some earlier time.
            mLastTime = timeProvider.UtcNow;
        }

        /// <summary>
        /// Updates the time from the last sent and last received heart beat
        /// Sends a heart beat if it is time and
        /// disconnects the disconnectable client if a time to live timeout has been reached
        /// </summary>
        public void Update()
        {
            DateTime currentTime = mTimeProvider.UtcNow;
            // Converting through milliseconds gives seconds as a float; e.g. 250 ms elapsed yields
            // 0.25.
            float deltaTime = (float)(currentTime - mLastTime).TotalMilliseconds / 1000.0f;
            // Storing the time before any early return keeps paused frames from piling up into one
            // large delta later.
            mLastTime = currentTime;

            // Both counters keep growing while paused; ResetAndResume clears them so no timeout
            // fires right after resuming.
            mTimeSinceLastReceivedHeartBeat += deltaTime;
            mTimeSinceLastSentHeartBeat += deltaTime;
            
            // send heart beat if we are half through the time to live
            if (mTimeSinceLastSentHeartBeat >= mTimeToLive / 2.0f)
            {
                // Sending happens before the pause check, so heart beats keep going out while
                // paused. With a time to live of 10, one is sent about every 5 seconds.
                SendHeartBeat();
            }
            
            // While paused, neither soft nor hard disconnects are triggered.
            if (mIsPaused) return;

            // kill the client if a disconnect is required
            if (mIsDisconnected && mTimeoutTillHardDisconnect < mMaxTimeTillHardDisconnect) 
            {
                // Counting starts only in the Update after the soft disconnect, because the soft
                // disconnect below is checked after this block.
                mTimeoutTillHardDisconnect += deltaTime;
                // Soft Disconnect did not cause proper cleanup
                if (mTimeoutTillHardDisconnect >= mMaxTimeTillHardDisconnect)
                {
                    Logger.Info("HeartBeatMonitor.Update(): Forced HardDisconnect: mTimeSinceLastReceivedHeartBeat: {0}", mTimeSinceLastReceivedHeartBeat);
                    // mIsDisconnected stays true after this, so a later heart beat still reports
                    // Reconnected to the client.
                    mDisconnectableClient.HardDisconnect();
                }
            }
            
            // The !mIsDisconnected check keeps SoftDisconnect from repeating every frame while the
            // timeout is still exceeded.
            if (mTimeSinceLastReceivedHeartBeat >= mTimeToLive && !mIsDisconnected)
            {
                Logger.Info("HeartBeatMonitor.Update(): Forced SoftDisconnect: mTimeSinceLastReceivedHeartBeat: {0}", mTimeSinceLastReceivedHeartBeat);
                mDisconnectableClient.SoftDisconnect();
                mIsDisconnected = true;
                // Resetting here restarts the hard disconnect countdown for every new soft
                // disconnect.
                mTimeoutTillHardDisconnect = 0.0f;
            }
        }

        /// <summary>
        /// Pauses the heartbeat monitoring
        /// </summary>
        public void Pause()
        {
            mIsPaused = true;
        }
        
        /// <summary>
        /// Proceeds heartbeat monitoring and resets the time since last heart beat to prevent
        /// a disconnect because of a timeout.
        /// </summary>
        public void ResetAndResume()
        {
            // Calling this while not paused does nothing, so it cannot be used to reset the timers
            // while monitoring is running.
            if (mIsPaused)
            {
                mTimeSinceLastReceivedHeartBeat = 0.0f;
                mTimeSinceLastSentHeartBeat = 0.0f;
                // Without resetting mLastTime, the next Update would count the whole paused span
                // as one delta.
                mLastTime = mTimeProvider.UtcNow;
                mIsPaused = false;
            }
        }

        /// <summary>
        /// True if heartbeat processing is currently paused
        /// </summary>
        public bool IsPaused
        {
            get { return mIsPaused; }
        }

        /// <summary>
        /// Gets invoked when this monitor receives a heart beat.
        /// The time since last received heart beat will get reset.
        /// And if a disconnect request has been sent before,
        /// the disconnectable client will get informed of the reconnect.
        /// </summary>
        private void OnHeartBeatReceived()
        {
            // This runs even while paused, so a heart beat received during a pause still clears
            // the receive timer and can report a reconnect.
            mTimeSinceLastReceivedHeartBeat = 0.0f;

            if (mIsDisconnected)
            {
                // The client hears about the reconnect only when a disconnect was flagged first,
                // so Reconnected is reported once per disconnect.
                mDisconnectableClient.Reconnected();
                mIsDisconnected = false;
            }
        }

        /// <summary>
        /// Sends a heartbeat and sets the mTimeSinceLastSentHeartBeat to 0.
        /// </summary>
        private void SendHeartBeat()
        {
            mHeartBeatCommunicator.SendHeartBeat();
            mTimeSinceLastSentHeartBeat = 0.0f;
        }

        /// <summary>
        /// Should be called before this monitor gets deleted. Removes the listener from the heart beat communicator.
        /// </summary>
        public void Dispose()
        {
            // Dispose does not stop Update from being called; it only detaches the receive
            // handler.
            mHeartBeatCommunicator.OnReceivedHeartBeat -= OnHeartBeatReceived;
        }

        /// <summary>
        /// Changes the back log that the incoming comms are not diconnected anymore.
        /// </summary>
        public void Reconnected()
        {
            // The client is not notified here, and the hard disconnect counter is not reset.
            mIsDisconnected = false;
        }
    }
}
