/*
 * Requests a Steam authentication session ticket and passes it to a callback as a lowercase hex
 * string once the provider raises its ticket response event. The ticket bytes are written
 * synchronously into a pinned 1024-byte buffer and encoded at once. The callback only fires later,
 * from the event.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using RENSAREN.Client.Interfaces.GamingPlatform;

namespace RENSAREN.Client.AccountSystem {

    internal class SteamAuthenticationTicketUtility {
        private readonly ISteamDataProvider mSteamDataProvider;
        private string mTicketAsString;
        private Action<string> mOnTicketReceived;

        public SteamAuthenticationTicketUtility(IGamingPlatformDataProvider steamDataProvider) {
            // Throws InvalidCastException if the provider is not a Steam provider.
            mSteamDataProvider = (ISteamDataProvider) steamDataProvider;
        }

        public void GetAuthenticationTicket(Action<string> onTicketReceived) {
            mOnTicketReceived = onTicketReceived;
            var buffer = new byte[1024];
            var handler = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            mSteamDataProvider.GetAuthSessionTicketResponse += OnAuthTicketAvailable;
            var localLength = mSteamDataProvider.GetAuthSessionTicket(handler.AddrOfPinnedObject(), 1024);
            mTicketAsString = ConvertFromHexUtf8(buffer, localLength);
            handler.Free();
        }

        private static string ConvertFromHexUtf8(byte[] buffer, uint length) {
            var sb = new StringBuilder();
            for (var i = 0; i < length; i++)
                sb.Append(buffer[i].ToString("x2"));
            return sb.ToString();
        }

        private void OnAuthTicketAvailable() {
            // The handler unsubscribes itself, so each request triggers the callback once.
            mSteamDataProvider.GetAuthSessionTicketResponse -= OnAuthTicketAvailable;
            mOnTicketReceived.Invoke(mTicketAsString);
        }
    }
}
