/*
 * Receives the four kinds of Photon peer callbacks: operation responses, status changes, debug
 * messages and server events.
 */
using ExitGames.Client.Photon;

namespace TeltaTro.Client
{
    public interface IPhotonEventHandler
    {
        void HandleOperationResponse(OperationResponse response);
        void HandleStatusChange(StatusCode statusCode);
        void HandleDebugReturn(DebugLevel level, string message);
        void HandleEvent(EventData eventData);
    }
}
