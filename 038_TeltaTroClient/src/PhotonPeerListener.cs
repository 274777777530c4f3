/*
 * Adapts the Photon listener interface by forwarding each callback, unchanged, to whatever
 * IPhotonEventHandler has been assigned; it keeps no state of its own beyond that reference.
 */
using ExitGames.Client.Photon;

namespace TeltaTro.Client
{
    public class PhotonPeerListener : IPhotonPeerListener
    {
        /// <summary>
        /// Must be set before the peer delivers any callback, or each forward throws on null.
        /// </summary>
        public IPhotonEventHandler PhotonEventHandler { private get; set; }

        public void DebugReturn(DebugLevel level, string message)
        {
            PhotonEventHandler.HandleDebugReturn(level, message);
        }

        public void OnOperationResponse(OperationResponse operationResponse)
        {
            PhotonEventHandler.HandleOperationResponse(operationResponse);
        }

        public void OnStatusChanged(StatusCode statusCode)
        {
            PhotonEventHandler.HandleStatusChange(statusCode);
        }

        public void OnEvent(EventData eventData)
        {
            PhotonEventHandler.HandleEvent(eventData);
        }
    }
}
