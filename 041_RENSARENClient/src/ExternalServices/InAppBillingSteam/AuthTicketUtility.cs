/*
 * Gets a Steam auth session ticket, encoded as lowercase hex, and the Steam ID from the Steam data
 * provider, and caches both. It can also draw them as IMGUI rows. The constructor requests both at
 * once, and GetTicket asks again only while no ticket string is cached. The ticket text is filled
 * synchronously from the buffer the provider writes into; the provider's response event only
 * triggers the stored callback, which here just logs.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using RENSAREN.Client.Interfaces.GamingPlatform;
using UnityEngine;

namespace RENSAREN.Client.ExternalServices.InAppBillingSteam {
    public class AuthTicketUtility
    {
        private readonly ISteamDataProvider mSteamDataProvider;
        private string mTicketAsString;
        private Action<string> mOnTicketReceived;
        private string mSteamId;

        public AuthTicketUtility(ISteamDataProvider steamDataProvider)
        {
            mSteamDataProvider = steamDataProvider;
            GetSteamId();
            GetAuthenticationTicket(StoreTicket);
        }

        public string GetTicket()
        {
            if (mTicketAsString == null)
            {
                GetAuthenticationTicket(StoreTicket);
            }
            return mTicketAsString;
        }

        private void StoreTicket(string obj)
        {
            Debug.Log("Ticket received");
        }

        public string GetSteamId()
        {
            // Caches the ID after the first non-null result; a null result is not cached, so the
            // provider is asked again on the next call.
            return mSteamId ?? (mSteamId = mSteamDataProvider.GetSteamID());
        }

        private void GetAuthenticationTicket(Action<string> onTicketReceived)
        {
            Debug.Log("Query for ticket");
            mOnTicketReceived = onTicketReceived;
            byte[] ticketByteBuffer = new byte[1024];
            // The buffer is pinned so the provider can write into it through a fixed address; the
            // handle is freed once the bytes have been encoded.
            GCHandle ticketBufferPinned = GCHandle.Alloc(ticketByteBuffer, GCHandleType.Pinned);
            mSteamDataProvider.GetAuthSessionTicketResponse += OnAuthTicketAvailable;
            uint hAuthTicket = mSteamDataProvider.GetAuthSessionTicket(ticketBufferPinned.AddrOfPinnedObject(), 1024);
            mTicketAsString = ConvertFromHexUtf8(ticketByteBuffer, hAuthTicket);
            ticketBufferPinned.Free ();
        }
        
        /// <summary>
        /// Writes each of the first length bytes as two lowercase hex digits, e.g. bytes 0x0A and
        /// 0xFF give "0aff"; a length of 0 gives an empty string.
        /// </summary>
        private static string ConvertFromHexUtf8(byte[] buffer, uint length)
        {
            StringBuilder builder = new StringBuilder();
            for (int index = 0; index < (long)length; ++index)
                builder.Append(buffer[index].ToString("x2"));
            return builder.ToString();
        }

        private void OnAuthTicketAvailable()
        {
            mSteamDataProvider.GetAuthSessionTicketResponse -= OnAuthTicketAvailable;
            mOnTicketReceived.Invoke(mTicketAsString);
        }

        public void DrawGui()
        {
            if (string.IsNullOrEmpty(mTicketAsString))
                GUILayout.Label("Auth Ticket not available");
            else
            {
                GUILayout.BeginHorizontal();
                GUILayout.Label("Auth ticket:", GUILayout.Width(0.2f * 850f));
                GUILayout.TextField(mTicketAsString);
                GUILayout.EndHorizontal();
            }
            if (string.IsNullOrEmpty(mSteamId))
                GUILayout.Label("Steam ID not available");
            else
            {
                GUILayout.BeginHorizontal();
                GUILayout.Label("SteamId:", GUILayout.Width(0.2f * 850f));
                GUILayout.TextField(mSteamId);
                GUILayout.EndHorizontal();
            }
        }

    }
}
