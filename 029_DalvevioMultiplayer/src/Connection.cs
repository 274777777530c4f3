using System;

namespace Dalvevio.Multiplayer
{
    /// <summary>
    /// Base class for all connections between game instances. A connection can be either remote over a
    /// network provider (i.e. steam) or a local loop back.
    /// </summary>
    public abstract class Connection : IDisposable
    {
        #region field

        /// <summary>
        /// Identifies the remote user this connection belongs to; the transmitter keys incoming
        /// transfers by the connection object itself, not by this id.
        /// </summary>
        public MultiplayerUserId MultiplayerUserId { get; set; }
        /// <summary>
        /// Starts true; only subclasses can change it.
        /// </summary>
        public bool Active { get; protected set; } = true;
        #endregion

        #region methods

        /// <summary>
        /// Returns whether the package was accepted for sending.
        /// </summary>
        public abstract bool SendPackage(byte[] data);
        public abstract void Dispose();

        #endregion
    }
}
