using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.Multiplayer
{
    /// <summary>
    /// This is a loop back connection. The game instance communicates with itself. All outgoing messages will be routed
    /// back to the game instance itself.
    /// </summary>
    public class LocalConnection : Connection
    {
        #region field

        /// <summary>
        /// First in, first out, so packages are read back in the order they were sent.
        /// </summary>
        private readonly Queue<byte[]> mPackageQueue = new Queue<byte[]>();
        #endregion

        #region overrider

        public override bool SendPackage(byte[] data)
        {
            // The array is queued as given, so changing it after sending also changes what is read
            // back.
            mPackageQueue.Enqueue(data);
            // Queuing cannot fail, so a local send always reports success.
            return true;
        }

        public override void Dispose()
        {

        }

        #endregion
        #region publc

        public bool HasPackage()
        {
            return mPackageQueue.Any();
        }

        /// <summary>
        /// Returns null when nothing is queued instead of throwing, so callers can poll each frame.
        /// </summary>
        public byte[] ReadPackage()
        {
            if (HasPackage())
            {
                return mPackageQueue.Dequeue();
            }
            return null;
        }
        #endregion
    }
}
