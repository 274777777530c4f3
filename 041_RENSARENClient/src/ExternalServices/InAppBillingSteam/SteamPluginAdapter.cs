/*
 * Adapts the Steam data provider to IDalvevioSteamworks. Construction casts the gaming-platform
 * provider to ISteamDataProvider and creates the ticket utility, which at once requests the Steam
 * ID and ticket. It then subscribes to the provider's exception, overlay and micro-transaction
 * events. Micro-transaction responses are copied into SteamMicroTxnAuthorizationResponse objects
 * and passed to the account-system handler, whose subscribers are added through
 * SubscribeForUserMicroTxnAuthorizationResponse. Update must be called regularly to pump the
 * provider.
 */
using System;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Unity.Interfaces;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.ExternalServices.InAppBillingSteam
{
    public class SteamPluginAdapter : IDalvevioSteamworks
    {
        private ISteamDataProvider mSteamDataProvider;
        private readonly AuthTicketUtility mAuthTicketUtility;
        private readonly IAotCompatibleAction<SteamMicroTxnAuthorizationResponse> mAccountSystemHandler;

        public SteamPluginAdapter(IAotCompatibleAction<SteamMicroTxnAuthorizationResponse> accountSystemHandler,
            IGamingPlatformDataProvider gamingPlatformDataProvider)
        {
            Logger.Info("SteamPluginAdapter.Initializing: {0}", mSteamDataProvider);
            mAccountSystemHandler = accountSystemHandler;
            // The cast throws InvalidCastException if the given provider does not implement
            // ISteamDataProvider, before any event is subscribed.
            mSteamDataProvider = (ISteamDataProvider) gamingPlatformDataProvider;
            mAuthTicketUtility = new AuthTicketUtility(mSteamDataProvider);
            mSteamDataProvider.ExceptionThrown += ExceptionThrown;
            mSteamDataProvider.GameOverlayActivated += OverlayToggle;
            mSteamDataProvider.MicroTxnAuthorizationResponse += UserOnMicroTxnAuthorizationResponse;
            Logger.Info("SteamPluginAdapter.Initialized");
        }

        public void Update()
        {
            mSteamDataProvider.Update();
        }

        private void OverlayToggle(bool isActive)
        {
            Logger.Info("SteamPluginAdapter.OverlayToggle: active: {0}, ", isActive);
        }

        private void ExceptionThrown(Exception e)
        {
            Logger.Error("SteamPluginAdapter.ExceptionThrown: {0}", e);
        }

        private void UserOnMicroTxnAuthorizationResponse(MicroTxnAuthorizationResponseWrapper response)
        {
            Logger.Info("SteamPluginAdapter.UserOnMicroTxnAuthorizationResponse: order-id: {0}, authorized: {1}",
                response.OrderID, response.Authorized);

            mAccountSystemHandler.Invoke(new SteamMicroTxnAuthorizationResponse
            {
                AppId = response.AppID,
                Authorized = response.Authorized,
                OrderId = response.OrderID
            });
        }

        public IDisposable SubscribeForUserMicroTxnAuthorizationResponse(Action<SteamMicroTxnAuthorizationResponse> handler)
        {
            return mAccountSystemHandler.Subscribe(handler);
        }

        /// <summary>
        /// Reading this property may start a new ticket request when no ticket is cached yet.
        /// </summary>
        public string AuthTicket
        {
            get { return mAuthTicketUtility.GetTicket(); }
        }

        public string SteamId
        {
            get { return mAuthTicketUtility.GetSteamId(); }
        }

        /// <summary>
        /// Clearing the field at the end makes any later Dispose call return early; in the editor
        /// only managed resources are released, while a player build shuts the provider down.
        /// </summary>
        public void Dispose()
        {
            if (mSteamDataProvider == null)
                return;
			
			if (UnityEngine.Application.isEditor)
			{
				mSteamDataProvider.ReleaseManagedResources();
			}
			else
			{
				mSteamDataProvider.Shutdown();
			}
            mSteamDataProvider = null;
        }
    }
}
