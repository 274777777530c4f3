namespace RENSAREN.Client.APlayIntegration.Adapter 
{
    /// <summary>
    /// Implementation of a Adapter between the external APlayLibrary for game server communication and our internal 
    /// IGameClientConnection interface. We cannot use our IGameClientConnection implementation for the client because 
    /// we only get the authentication object after the connection has already been established, hence we need to be 
    /// able to replace the Object in place.
    /// </summary>
    public class GameClientCommunicationAdapter : Interfaces.APlayLibraries.Containment.IGameClientCommunicationAdapter, Interfaces.APlayLibraries.Containment.IContainedGameClientConnection
    {
        /// <summary>
        /// The object that is contained by this adapter.
        /// </summary>
        public Interfaces.APlayLibraries.IGameClientConnection ContainedObject
        {
            // The setter is private, so only Reset and SetGameClientConnection change the
            // contained object. The one-time replacement rule relies on that.
            get; private set;
        }

        /// <summary>
        /// Create a new GameClientCommunicationAdapter and sets up the needed
        /// connection object.
        /// </summary>
        #region Constructor
        public GameClientCommunicationAdapter()
        {
            // This installs the default object so that the first SetGameClientConnection call
            // passes its type check.
            Reset();
        }
        #endregion
        /// <summary>
        /// Resets the contained IGameClientConnection.
        /// </summary>
        private void Reset()
        {
            // Reset is called only from the constructor. Calling it after the swap would make the
            // object replaceable again, because replacement is allowed only while a
            // DefaultGameClientConnection is held.
            ContainedObject = new DefaultCommunicationObjects.DefaultGameClientConnection();
        }

        #region IGameClientConnection
        /// <summary>
        /// This backing field is for the explicit add/remove accessors of OnConnectionRejected. It
        /// stays null until the first handler subscribes, and becomes null again once all handlers
        /// are removed.
        /// </summary>
        private System.EventHandler<Interfaces.Events.ConnectionRejectedEventArgs> mOnConnectionRejectedDelegate;
        
        /// <summary>
        /// Invokes the ConnectionRejected delegate if there are any suscribers. 
        /// </summary>
        /// <param name="reason">The reason for the connection rejection. </param>
        /// <returns> Void </returns>
        public void ConnectRejected(string reason)
        {
            // Invoking a null delegate throws NullReferenceException, so a rejection with no
            // subscribers is silently dropped.
            if (mOnConnectionRejectedDelegate != null)
                mOnConnectionRejectedDelegate(this, new Interfaces.Events.ConnectionRejectedEventArgs(reason));
        }

        /// <summary>
        /// Replaces the default communication object with the given one. This can only be done once.
        /// </summary>
        /// <param name="clientObject">The object that should be contained from now on.</param>
        /// <returns> Void </returns>
        public void SetGameClientConnection(Interfaces.APlayLibraries.IGameClientConnection clientObject)
        {
            #region Checks
            //If the default connection has already been replaced, throw an error.
            if (!(ContainedObject is DefaultCommunicationObjects.DefaultGameClientConnection))
                throw new System.InvalidOperationException("GameClientConnection has already been set!");
            #endregion

            //Replace the default connection object.
            ContainedObject = clientObject;
        }

        /// <summary>
        /// Triggered when the server has rejected the connection.
        /// </summary>
        public event System.EventHandler<Interfaces.Events.ConnectionRejectedEventArgs> OnConnectionRejected { add { mOnConnectionRejectedDelegate += value; } remove { mOnConnectionRejectedDelegate -= value; } }

        /// <summary>
        /// Sends a login request to the contained game client connection.
        /// </summary>
        /// <param name="sessionHash">The session hash of the account.</param>
        /// <returns> Void </returns>
        public void Login(string sessionHash)
        {
            ContainedObject.RequestToLogin(sessionHash, UnityEngine.SystemInfo.deviceModel, Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.Language);
        }

        /// <summary>
        /// Requests a time resync from the contained game client connection.
        /// </summary>
        /// <returns> Void </returns>
        public void RequestTimeResync()
        {
            ContainedObject.RequestTimeResync();
        }
        #endregion
    }
}
