/*
 * Selects the purchase service according to the Steam overlay state. The wrapped provider's
 * service is returned only when a SteamDataProvider is set and reports the overlay enabled.
 * Otherwise each access creates a fallback wrapper around that same service. The fallback still
 * lists products but rejects purchases with SteamOverlayNotEnabledException. That exception
 * carries a localization message id for display.
 */
using System.Collections.ObjectModel;
using Dalvevio.AccountSystem.Client;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Client.Interfaces.Metagameplay.HardCurrency;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Localization;

namespace RENSAREN.Client.Metagameplay.HardCurrency
{
    public class SteamInAppPurchaseServiceProvider : IInAppPurchaseServiceProvider
    {
        private readonly IInAppPurchaseServiceProvider mProvider;
        public SteamInAppPurchaseServiceProvider(IInAppPurchaseServiceProvider provider)
        {
            mProvider = provider;
        }

        /// <summary>
        /// Left null, this makes Service always return the fallback wrapper.
        /// </summary>
        public ISteamDataProvider SteamDataProvider { get; set; }

        public IInAppPurchaseService Service
        {
            get
            {
                if(SteamDataProvider != null && SteamDataProvider.IsOverlayEnabled())
                    return mProvider.Service;
                return new SteamOverlayNotAvailableInAppPurchaseService(mProvider.Service);
            }
        }
    }

    public class SteamOverlayNotAvailableInAppPurchaseService : IInAppPurchaseService
    {
        private readonly IInAppPurchaseService mService;

        public SteamOverlayNotAvailableInAppPurchaseService(IInAppPurchaseService service)
        {
            mService = service;
        }

        public IPromise<ReadOnlyCollection<IInAppProduct>> GetProductList()
        {
            // The product list does not need the overlay, so it is delegated whenever a service
            // exists. It is rejected only when none was wrapped.
            if (mService != null)
                return mService.GetProductList();
            return new Promise<ReadOnlyCollection<IInAppProduct>>(false).Set(new SteamOverlayNotEnabledException());
        }

        public IPromise<PurchaseResult> Purchase(IInAppProduct product)
        {
            Logger.Error("SteamOverlayNotAvailableInAppPurchaseService.Purchase(): ");
            // Rejects every purchase without calling the wrapped service.
            return new Promise<PurchaseResult>(false).Set(new SteamOverlayNotEnabledException());
        }

        public void FinalizeAll()
        {
            Logger.Error("SteamOverlayNotAvailableInAppPurchaseService.FinalizeAll(): ");
        }
    }

    public class SteamOverlayNotEnabledException : System.Exception, ILocalizableException
    {
        /// <summary>
        /// Localization key used to show this error to the player.
        /// </summary>
        public string ErrorMessageId { get { return "Error_Steam_OverlayNotEnabled"; } }
    }
}
