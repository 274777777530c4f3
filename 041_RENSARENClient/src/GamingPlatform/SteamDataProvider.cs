using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RENSAREN.Client.ExternalServices.InAppBillingSteam;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Core.Compability.Logging;
using Steamworks;

namespace RENSAREN.Client.GamingPlatform
{
    /// <summary>
    /// The Steam client's data through Steamworks. Steam counts as available when SteamAPI.Init
    /// succeeds at construction; the events are raised only from Update, which pumps Steam's
    /// callbacks and must be called every frame.
    /// </summary>
    public class SteamDataProvider : ISteamDataProvider
    {
        private readonly bool mIsSteamAvailable;
        private readonly List<IDisposable> mCallbacks = new List<IDisposable>();

        public event Action<bool> SteamServersDisconnected;
        public event Action GetAuthSessionTicketResponse;
        public event Action<Exception> ExceptionThrown;
        public event Action<bool> GameOverlayActivated;
        public event Action<MicroTxnAuthorizationResponseWrapper> MicroTxnAuthorizationResponse;

        public SteamDataProvider()
        {
            mIsSteamAvailable = SteamAPI.Init();
            if (!mIsSteamAvailable)
            {
                Logger.Warning("SteamDataProvider: SteamAPI.Init() failed, Steam is not available.");
                return;
            }
            // A disconnect passes on whether this account logged in elsewhere.
            mCallbacks.Add(Callback<SteamServersDisconnected_t>.Create(c => Raise(SteamServersDisconnected, c.m_eResult == EResult.k_EResultLoggedInElsewhere)));
            mCallbacks.Add(Callback<GetAuthSessionTicketResponse_t>.Create(c => { if (GetAuthSessionTicketResponse != null) GetAuthSessionTicketResponse(); }));
            mCallbacks.Add(Callback<GameOverlayActivated_t>.Create(c => Raise(GameOverlayActivated, c.m_bActive != 0)));
            mCallbacks.Add(Callback<MicroTxnAuthorizationResponse_t>.Create(c => Raise(MicroTxnAuthorizationResponse,
                new MicroTxnAuthorizationResponseWrapper { AppID = c.m_unAppID, OrderID = c.m_ulOrderID, Authorized = c.m_bAuthorized })));
        }

        public bool IsSteamAvailable
        {
            get { return mIsSteamAvailable; }
        }

        public string GetPersonaName()
        {
            return SteamFriends.GetPersonaName();
        }

        public string GetSteamID()
        {
            return SteamUser.GetSteamID().ToString();
        }

        /// <summary>
        /// Returns the ticket's length in bytes; 0 when Steam made no ticket.
        /// </summary>
        public uint GetAuthSessionTicket(IntPtr addrOfPinnedObject, int i)
        {
            var ticket = new byte[i];
            uint length;
            SteamUser.GetAuthSessionTicket(ticket, i, out length);
            Marshal.Copy(ticket, 0, addrOfPinnedObject, (int)length);
            return length;
        }

        /// <summary>
        /// An exception thrown by a handler is reported through ExceptionThrown, so one failing
        /// handler does not stop the frame.
        /// </summary>
        public void Update()
        {
            if (!mIsSteamAvailable)
                return;
            try
            {
                SteamAPI.RunCallbacks();
            }
            catch (Exception e)
            {
                Raise(ExceptionThrown, e);
            }
        }

        public bool IsOverlayEnabled()
        {
            return mIsSteamAvailable && SteamUtils.IsOverlayEnabled();
        }

        /// <summary>
        /// Stops listening to Steam's callbacks but leaves the Steam API running.
        /// </summary>
        public void ReleaseManagedResources()
        {
            mCallbacks.ForEach(c => c.Dispose());
            mCallbacks.Clear();
        }

        public void Shutdown()
        {
            ReleaseManagedResources();
            if (mIsSteamAvailable)
                SteamAPI.Shutdown();
        }

        private static void Raise<T>(Action<T> handler, T value)
        {
            if (handler != null)
                handler(value);
        }
    }
}
