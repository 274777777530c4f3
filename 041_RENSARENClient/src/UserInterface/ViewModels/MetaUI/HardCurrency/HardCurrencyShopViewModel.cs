/*
 * Builds the hard currency shop list by asking the in-app purchase service for its products and
 * pairing each one with presentation data from static game data, matched by service package id.
 * The product list arrives asynchronously, so Packages starts empty and is filled when the request
 * succeeds; on failure a localized error dialog is shown.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dalvevio.AccountSystem.Client;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency;
using RENSAREN.Client.Localization;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.HardCurrency
{
    public class HardCurrencyShopViewModel : IHardCurrencyShopViewModel
    {
        private readonly IInAppPurchaseService mService;
        private readonly IBuyFlowController mBuyFlowController;
        private readonly IErrorView mErrorView;
        /// <summary>
        /// Keyed by ServicePackageId cast to int so it can be looked up with IInAppProduct.Id.
        /// </summary>
        private readonly IDictionary<int, HardCurrencyPackagePresentationData> mStaticDataServiceIdLookup;

        public IObservableCollection<IHardCurrencyPackageViewModel> Packages { get; private set; }

        public HardCurrencyShopViewModel(IInAppPurchaseService service, 
            IHardCurrencyPackageStaticData staticData, IBuyFlowController buyFlowController, IErrorView errorView)
        {
            Packages = new Dalvevio.Unity.NGUI.DataBinding.ObservableCollection<IHardCurrencyPackageViewModel>(new List<IHardCurrencyPackageViewModel>());
            mService = service;
            mBuyFlowController = buyFlowController;
            mErrorView = errorView;
            // ToDictionary throws if two static packages share a service id, so each id must
            // appear only once.
            mStaticDataServiceIdLookup = staticData.AllHardCurrencyPackages.ToDictionary(c => (int)c.ServicePackageId, new AotCompatibleComparer<int>());
            // The request starts in the constructor; the handlers run later, when the promise
            // settles.
            mService.GetProductList().Then(OnProductsReceived).OnError(OnProductListError);
        }

        private void OnProductListError(IPromise<ReadOnlyCollection<IInAppProduct>> result)
        {
            Logger.Error("Error receiving products: {0}", result.Error);
            // Uses the error's own localizable key when it has one, otherwise the default product
            // list key; the dialog's close callback does nothing.
            mErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText( result.Error.LocalizableErrorOrDefault("OkDialogue_ErrorRetrievingProductList")), () => { });
        }

        private void OnProductsReceived(IPromise<ReadOnlyCollection<IInAppProduct>> result)
        {
            foreach (var product in result.Value)
            {
                HardCurrencyPackagePresentationData presentationData;
                // Products without a matching static entry are logged and left out, so the shop
                // can list fewer packages than the service returned.
                if (!mStaticDataServiceIdLookup.TryGetValue(product.Id, out presentationData))
                {
                    Logger.Error("Couldn't find hardcurrency package(id: {0}, name: {1}) in static data", product.Id, product.Name);
                    continue;
                }
                Packages.Add(new HardCurrencyPackageViewModel(product, presentationData, mBuyFlowController));
            }
        }
    }
}
