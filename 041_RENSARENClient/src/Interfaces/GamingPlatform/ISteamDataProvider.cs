/*
 * Extends the platform provider with Steam persona and id, an auth session ticket, overlay state,
 * microtransaction responses, exception reporting, per-frame Update and shutdown.
 */
using RENSAREN.Client.ExternalServices.InAppBillingSteam;

namespace RENSAREN.Client.Interfaces.GamingPlatform
{
    public interface ISteamDataProvider : IGamingPlatformDataProvider
    {
        string GetPersonaName();

        event System.Action<bool> SteamServersDisconnected;
        void ReleaseManagedResources();
        void Shutdown();
        event System.Action GetAuthSessionTicketResponse;
        /// <summary>
        /// This method takes a raw IntPtr address, so a managed buffer passed here must stay
        /// pinned, for example with GCHandle.Alloc and AddrOfPinnedObject, while native code uses
        /// it. It returns a uint.
        /// </summary>
        uint GetAuthSessionTicket(System.IntPtr addrOfPinnedObject, int i);
        string GetSteamID();
        event System.Action<System.Exception> ExceptionThrown;
        event System.Action<bool> GameOverlayActivated;
        event System.Action<MicroTxnAuthorizationResponseWrapper> MicroTxnAuthorizationResponse;
        void Update();
        bool IsOverlayEnabled();
    }
}
