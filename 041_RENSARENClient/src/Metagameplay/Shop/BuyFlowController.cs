/*
 * Runs the client's purchase flows: content bought with soft or hard currency, a new daily quest,
 * and in-app products bought through a platform purchase service. Each content purchase opens a
 * transaction-in-progress panel, sends the request through the communication adapter, records it
 * in the shop transaction service, closes the panel, and then shows a thank-you scene or calls the
 * finish callback. Failures go to HandleError, which closes the panel and shows a localized error
 * dialog. Hard-currency paths first compare the balance view model against the price and open the
 * hard-currency shop instead when the balance is too low. SetMetaGameplayViewModelFactory must run
 * before any hard-currency purchase, because it creates the balance and master image view models
 * those paths read. A repeated task and the focus callback refresh the balance, and the repeated
 * task skips its refresh while the application is paused.
 */
namespace RENSAREN.Client.Metagameplay.Shop
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Dalvevio.AccountSystem.Client;
    using Dalvevio.AccountSystem.Interfaces.DTOs;
    using Dalvevio.Core.Compatibility.Promises;
    using Dalvevio.Unity.LocalizationManagment;

    using RENSAREN.Client.Interfaces;
    using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
    using RENSAREN.Client.Interfaces.DataMining;
    using RENSAREN.Client.Interfaces.Metagameplay;
    using RENSAREN.Client.Interfaces.Metagameplay.HardCurrency;
    using RENSAREN.Client.Interfaces.Metagameplay.Shop;
    using RENSAREN.Client.Interfaces.Tutorial;
    using RENSAREN.Client.Interfaces.UserInterface.LeagueTierScene;
    using RENSAREN.Client.Interfaces.UserInterface.ThankYouDialogScene;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
    using RENSAREN.Client.Localization;
    using RENSAREN.Client.UserInterface.ViewModels.Common;
    using RENSAREN.Core.Compability.Interfaces.Timing;
    using RENSAREN.Core.Compability.Logging;
    using RENSAREN.Core.Compability.Timing;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.DailyMissions;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MasterImages;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;
    using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

    /// <summary>
    /// Implements the pause and focus observer interfaces so it can stop periodic balance refreshes
    /// while paused, refresh when focus returns, and end a pending Android in-app purchase on
    /// pause.
    /// </summary>
    public class BuyFlowController : IBuyFlowController, IApplicationPauseObserver, IApplicationFocusObserver, IDisposable
    {
        private readonly IBuyFlowUserInterfaceFactory mUiFactory;

        private readonly IMetaGameplayCommunicationAdapter mCommunications;

        private readonly IInAppPurchaseServiceProvider mInAppPurchaseServiceProvider;

        /// <summary>
        /// When true, the balance check never blocks a hard-currency purchase, so the request
        /// reaches the server even if the local balance is below the price.
        /// </summary>
        private readonly bool mMassTestingEnabled;

        /// <summary>
        /// Holds the currently shown progress panel, or null when none is open.
        /// CloseTransactionInProgressPanel depends on this null to decide whether there is anything
        /// to close.
        /// </summary>
        private IActionInProgressScene mActionInProgressPanel;

        private IHardCurrencyBalanceViewModel mHardCurrencyBalanceViewModel;

        private IClientMasterImageViewModel mClientMasterImageViewModel;

        private IMetaGameplayViewmodelFactory mMetaGameplayViewModelFactory;

        private IShopTransactionService mShopTransactionService;

        private readonly IUpdateDispatcher mUpdateDispatcher;

        private readonly IPlatformSpecificDatamining mTracking;

        /// <summary>
        /// Starts as a NullHardCurrencyShop, so OpenHardCurrencyShop can be called before
        /// SetHardCurrencyShop without a null reference.
        /// </summary>
        private IHardCurrencyShop mHardCurrencyShop = new NullHardCurrencyShop();

        /// <summary>
        /// Blocks overlapping in-app purchases. It is set before the platform call and cleared on
        /// completion, on error, or on an Android pause.
        /// </summary>
        private bool mBuyingInAppProduct;

        /// <summary>
        /// Stays null when the constructor gets a non-positive interval, which is why Dispose
        /// checks it first.
        /// </summary>
        private readonly RepeatedTask mUpdateHardCurrencyTask;

        /// <summary>
        /// Set by OnApplicationPause. While it is true, OnUpdateHardCurrency returns without
        /// refreshing.
        /// </summary>
        private bool mApplicationPaused;

        public BuyFlowController(IBuyFlowUserInterfaceFactory uiFactory, IMetaGameplayCommunicationAdapter communications, IInAppPurchaseServiceProvider inAppPurchaseServiceProvider, bool massTestingEnabled, IUpdateDispatcher updateDispatcher, float hardCurrencyUpdateInterval, IPlatformSpecificDatamining tracking)
        {
            mUpdateDispatcher = updateDispatcher;
            mTracking = tracking;
            mUiFactory = uiFactory;
            mCommunications = communications;
            mInAppPurchaseServiceProvider = inAppPurchaseServiceProvider;
            mMassTestingEnabled = massTestingEnabled;

            // With an interval of zero or less there is no periodic refresh. The balance then
            // updates only after purchases, on focus, and once in SetMetaGameplayViewModelFactory.
            if (hardCurrencyUpdateInterval > 0.0f)
            {
                mUpdateHardCurrencyTask = new RepeatedTask(hardCurrencyUpdateInterval, OnUpdateHardCurrency);
                mUpdateDispatcher.Schedule(mUpdateHardCurrencyTask);
            }
        }

        /// <summary>
        /// Runs on each tick of the repeated task. The null check covers ticks that arrive before
        /// SetMetaGameplayViewModelFactory has created the balance view model.
        /// </summary>
        private void OnUpdateHardCurrency()
        {
            if (mApplicationPaused)
            {
                return;
            }

            if (mHardCurrencyBalanceViewModel != null)
            {
                mHardCurrencyBalanceViewModel.InvokeHardCurrencyBalanceUpdate();
            }
        }

        private void OpenTransactionInProgressPanel()
        {
            // Creates a fresh scene on every call, with its text localized at that moment.
            mActionInProgressPanel = mUiFactory.CreateActionInProgressScene(LocalizationManager.Instance.TranslateText("BuyFlowController_TransactionInProgress"));
            mActionInProgressPanel.Show();
        }

        /// <summary>
        /// Returns early when no panel is open, so a second call has no effect. This covers a
        /// success step closing the panel and HandleError running later, or an Android pause
        /// closing it before the purchase resolves.
        /// </summary>
        private void CloseTransactionInProgressPanel()
        {
            if (mActionInProgressPanel == null)
            {
                return;
            }

            mActionInProgressPanel.Hide();
            // Hides, disposes and forgets the panel, so the next purchase creates a new one.
            mActionInProgressPanel.Dispose();
            mActionInProgressPanel = null;
        }

        /// <summary>
        /// Soft-currency purchases skip any balance check. The server request comes first; its
        /// result then drives the local transaction record by shop identifier, the panel close, and
        /// the thank-you scene or callback, with errors handed to HandleError.
        /// </summary>
        public void BuyWithSoftCurrency(ICharacterContentViewModel viewModel, ICharacterData character, Action onFinishedCallback)
        {
            this.OpenTransactionInProgressPanel();
            this.mCommunications.BuyWithSoftCurrency(character)
                .Then(p => this.mShopTransactionService.BuyCharacterWithSoftCurrency(viewModel.ShopData.Identifier))
                .Then(p => this.CloseTransactionInProgressPanel())
                .Then(p => this.OpenThankYou(viewModel, onFinishedCallback))
                .OnError(this.HandleError);
        }

        public void BuyWithSoftCurrency(IShipContentViewModel viewModel, ICoreData data, Action onFinishedCallback)
        {
            this.OpenTransactionInProgressPanel();
            this.mCommunications.BuyWithSoftCurrency(data)
                   .Then(p => this.mShopTransactionService.BuyShipWithSoftCurrency(viewModel.ShopData.Identifier))
                   .Then(p => this.CloseTransactionInProgressPanel())
                   .Then(p => this.OpenThankYou(viewModel, onFinishedCallback))
                   .OnError(this.HandleError);
        }

        /// <summary>
        /// Differs from the other soft-currency flows: after recording the purchase, it makes the
        /// bought image current on the master image view model and calls onFinishedCallback
        /// directly, without a thank-you scene.
        /// </summary>
        public void BuyWithSoftCurrency(IMasterImageContentViewModel viewModel, MasterImageData data, Action onFinishedCallback)
        {
            this.OpenTransactionInProgressPanel();
            this.mCommunications.BuyWithSoftCurrency(data)
                   .Then(p => this.mShopTransactionService.BuyMasterImageWithSoftCurrency(viewModel.ShopData.Identifier))
                   .Then(p => this.mClientMasterImageViewModel.SetMasterImage((long)data.Id))
                   .Then(p => this.CloseTransactionInProgressPanel())
                   .Then(p => onFinishedCallback())
                   .OnError(this.HandleError);
        }

        public void BuyWithSoftCurrency(ISkinContentViewModel skinContentViewModel, ISkinData skinData, Action onFinishedCallback)
        {
            this.OpenTransactionInProgressPanel();
            this.mCommunications.BuyWithSoftCurrency(skinData)
                   .Then(p => this.mShopTransactionService.BuySkinWithSoftCurrency(skinContentViewModel.ShopData.Identifier))
                   .Then(p => this.CloseTransactionInProgressPanel())
                   .Then(p => this.OpenThankYou(skinContentViewModel, onFinishedCallback))
                   .OnError(this.HandleError);
        }

        public void BuyWithSoftCurrency(IShellContentViewModel shellContentViewModel, ISkillData shell, Action onFinishedCallback)
        {
            this.OpenTransactionInProgressPanel();
            this.mCommunications.BuyWithSoftCurrency(shell)
                   .Then(p => this.mShopTransactionService.BuyShellWithSoftCurrency(shellContentViewModel.ShopData.Identifier))
                   .Then(p => this.CloseTransactionInProgressPanel())
                   .Then(p => this.OpenThankYou(shellContentViewModel, onFinishedCallback))
                   .OnError(this.HandleError);
        }



        //-------------------All using 'remote' Hard Currency-------------------------------------------------------

        public void BuyWithHardCurrency(IShipContentViewModel viewModel, ICoreData data, Action onFinishedCallback)
        {
            // True means the balance was too low, the shop was opened and the callback already
            // ran. Returning here keeps the panel closed and sends no server request.
            if (this.CheckHardCurrencyBalanceAndOpenShopIfNecessary(viewModel, onFinishedCallback))
            {
                return;
            }

            this.OpenTransactionInProgressPanel();

            // After the panel closes, a tracking event is sent with a quantity of 1 and the normal
            // hard-currency price cast to int. The balance is refreshed last so the view model
            // picks up the debit made on the server.
            this.mCommunications.BuyWithHardCurrency(data)
                .Then(p => this.mShopTransactionService.BuyShipWithHardCurrency(viewModel.ShopData.Identifier))
                .Then(p => this.CloseTransactionInProgressPanel())
                .Then(p => this.mTracking.PurchasedWithHardCurrency(
                        viewModel.ShopData.Identifier,
                        1, 
                        (int)viewModel.ShopData.HardCurrencyPrice))
                .Then(p => this.OpenThankYou(viewModel, onFinishedCallback))
                .Then(p => this.InvokeOnHardCurrencyBalanceUpdated())
                .OnError(this.HandleError);
        }

        public void BuyWithHardCurrency(IShellContentViewModel shellContentViewModel, ISkillData shell, Action onFinishedCallback)
        {
            if (this.CheckHardCurrencyBalanceAndOpenShopIfNecessary(shellContentViewModel, onFinishedCallback))
            {
                return;
            }

            this.OpenTransactionInProgressPanel();
            this.mCommunications.BuyWithHardCurrency(shell)
                   .Then(p => this.mShopTransactionService.BuyShellWithHardCurrency(shellContentViewModel.ShopData.Identifier))
                   .Then(p => this.CloseTransactionInProgressPanel())
                   .Then(p => this.mTracking.PurchasedWithHardCurrency(
                        shellContentViewModel.ShopData.Identifier,                        
                        1,
                        (int)shellContentViewModel.ShopData.HardCurrencyPrice))
                   .Then(p => this.OpenThankYou(shellContentViewModel, onFinishedCallback))
                   .Then(p => this.InvokeOnHardCurrencyBalanceUpdated())
                   .OnError(this.HandleError);
        }

        public void BuyWithHardCurrency(ICharacterContentViewModel viewModel, ICharacterData character, Action onFinishedCallback)
        {
            if (this.CheckHardCurrencyBalanceAndOpenShopIfNecessary(viewModel, onFinishedCallback))
            {
                return;
            }

            this.OpenTransactionInProgressPanel();

            this.mCommunications.BuyWithHardCurrency(character)
                .Then(p => this.mShopTransactionService.BuyCharacterWithHardCurrency(viewModel.ShopData.Identifier))
                .Then(p => this.CloseTransactionInProgressPanel())
                .Then(p => this.mTracking.PurchasedWithHardCurrency(
                    viewModel.ShopData.Identifier,
                    1,
                    (int)viewModel.ShopData.HardCurrencyPrice))
                .Then(p => this.OpenThankYou(viewModel, onFinishedCallback))
                .Then(p => this.InvokeOnHardCurrencyBalanceUpdated())
                .OnError(this.HandleError);
        }

        /// <summary>
        /// Passes true so the balance check uses HardCurrencyDismissalPrice. For example, with a
        /// price of 500, a dismissal price of 300 and a balance of 400, this purchase proceeds
        /// while the normal one would open the shop. This path sends no tracking event.
        /// </summary>
        public void BuyWithHardCurrencyDismissalDiscount(ICharacterContentViewModel viewModel, ICharacterData character, Action onFinishedCallback)
        {
            if (this.CheckHardCurrencyBalanceAndOpenShopIfNecessary(viewModel, onFinishedCallback, true))
            {
                return;
            }

            this.OpenTransactionInProgressPanel();

            this.mCommunications.BuyWithHardCurrencyDismissalDiscount(character)
                .Then(p => this.mShopTransactionService.BuyCharacterWithHardCurrencyDismissalDiscount(viewModel.ShopData.Identifier))
                .Then(p => this.CloseTransactionInProgressPanel())
                .Then(p => this.OpenThankYou(viewModel, onFinishedCallback))
                .Then(p => this.InvokeOnHardCurrencyBalanceUpdated())
                .OnError(this.HandleError);
        }

        private bool CheckHardCurrencyBalanceAndOpenShopIfNecessary(IContentViewModel viewModel, Action onFinishedCallback, bool dismissalDiscount = false)
        {
            // Chooses which of the two shop prices the balance must cover.
            var hardCurrencyPrice = dismissalDiscount ? viewModel.ShopData.HardCurrencyDismissalPrice : viewModel.ShopData.HardCurrencyPrice;
            return CheckHardCurrencyBalanceAndOpenShopIfNecessary(hardCurrencyPrice, onFinishedCallback);
        }

        private bool CheckHardCurrencyBalanceAndOpenShopIfNecessary(long hardCurrencyPrice, Action onFinishedCallback)
        {
            // With a balance of 80 and a price of 100, 80 < 100, so the shop opens and true is
            // returned. With a balance of exactly 100 the purchase proceeds. Reading
            // HardCurrencyBalanceViewModel throws InvalidOperationException if the view model
            // factory was never set.
            if (this.HardCurrencyBalanceViewModel.HardCurrencyBalance.Value < hardCurrencyPrice && !this.mMassTestingEnabled)
            {
                OpenHardCurrencyShop();
                // Invoked at once so the caller's UI can finish, even though nothing was bought.
                onFinishedCallback();
                return true;
            }

            return false;
        }

        public void BuyWithHardCurrency(IMasterImageContentViewModel viewModel, MasterImageData data, Action onFinishedCallback)
        {
            if (this.CheckHardCurrencyBalanceAndOpenShopIfNecessary(viewModel, onFinishedCallback))
            {
                return;
            }

            this.OpenTransactionInProgressPanel();
            // Master image flow: it sets the current image, closes the panel and refreshes the
            // balance before calling onFinishedCallback. It shows no thank-you scene and sends no
            // tracking event.
            this.mCommunications.BuyWithHardCurrency(data)
                .Then(p => this.mShopTransactionService.BuyMasterImageWithHardCurrency(viewModel.ShopData.Identifier))
                .Then(p => this.mClientMasterImageViewModel.SetMasterImage((long)data.Id))
                .Then(p => this.CloseTransactionInProgressPanel())
                .Then(p => this.InvokeOnHardCurrencyBalanceUpdated())
                .Then(p => onFinishedCallback())
                .OnError(this.HandleError);
        }

        public void BuyWithHardCurrency(ISkinContentViewModel skinContentViewModel, ISkinData skinData, Action onFinishedCallback)
        {
            if (this.CheckHardCurrencyBalanceAndOpenShopIfNecessary(skinContentViewModel, onFinishedCallback))
            {
                return;
            }

            this.OpenTransactionInProgressPanel();
            this.mCommunications.BuyWithHardCurrency(skinData)
                .Then(p => this.mShopTransactionService.BuySkinWithHardCurrency(skinContentViewModel.ShopData.Identifier))
                .Then(p => this.CloseTransactionInProgressPanel())
                .Then(p => this.OpenThankYou(skinContentViewModel, onFinishedCallback))
                .Then(p => this.InvokeOnHardCurrencyBalanceUpdated())
                .OnError(this.HandleError);
        }

        //-------------------All using 'remote' Hard Currency-------------------------------------------------------

        public void SetShopTransactionService(IShopTransactionService shopTransactionService)
        {
            // Must be set before any purchase chain reaches its second step, because every content
            // flow calls this service after the server request.
            this.mShopTransactionService = shopTransactionService;
        }

        /// <summary>
        /// Reads the field directly without a null check, so it needs
        /// SetMetaGameplayViewModelFactory to have run.
        /// </summary>
        private void InvokeOnHardCurrencyBalanceUpdated()
        {
            this.mHardCurrencyBalanceViewModel.InvokeHardCurrencyBalanceUpdate();
        }

        private void HandleClientError(IPromise<IEnumerable<ulong>> result)
        {
            Logger.Error("Error in buyflow: {0}", result.Error);
            this.mUiFactory.CreateNotification(CreateErrorDialogContent(LocalizationManager.Instance.TranslateText("OkDialogue_BuyError_TransferSuccess")));
        }

        /// <summary>
        /// Generic so it fits OnError for any promise type. The dialog text comes from the error's
        /// localizable key, and falls back to the default buy-error key when the error provides
        /// none.
        /// </summary>
        private void HandleError<T>(IPromise<T> result)
        {
            Logger.Error("Error in buyflow: {0}", result.Error);
            this.CloseTransactionInProgressPanel();
            this.mUiFactory.CreateNotification(CreateErrorDialogContent(LocalizationManager.Instance.TranslateText(result.Error.LocalizableErrorOrDefault("OkDialogue_BuyError_Error"))));
        }

        /// <summary>
        /// Reached for a Failed result code, which arrives through the promise's success path
        /// rather than through OnError.
        /// </summary>
        private void HandleInAppPurchaseFailed()
        {
            Logger.Error("In App purchase failed.");
            this.CloseTransactionInProgressPanel();
            this.mUiFactory.CreateNotification(CreateErrorDialogContent(LocalizationManager.Instance.TranslateText("OkDialogue_BuyError_InAppPurchaseFailed")));
        }

        /// <summary>
        /// The OK action is empty, so the dialog only informs the player. Title and button text are
        /// localized on each call.
        /// </summary>
        private static OkDialogViewModel CreateErrorDialogContent(string message)
        {
            return new OkDialogViewModel(
                LocalizationManager.Instance.TranslateText("OkDialogue_DefaultErrorTitle"),
                message,
                LocalizationManager.Instance.TranslateText("OkDialogue_DefaultOkButton"),
                () => { });
        }

        /// <summary>
        /// Throws until SetMetaGameplayViewModelFactory has created the view model, so a missing
        /// setup call fails loudly here.
        /// </summary>
        public IClientMasterImageViewModel ClientMasterImageViewModel
        {
            get 
            { 
                if (this.mClientMasterImageViewModel == null)
                {
                    throw new InvalidOperationException("BuyFlowController.ClientMasterImageViewModel was not correctly set before it was accessed!");
                }

                return mClientMasterImageViewModel; 
            }
        }

        /// <summary>
        /// Throws InvalidOperationException until SetMetaGameplayViewModelFactory has run. The
        /// balance check reads through this property, so an early hard-currency purchase fails
        /// here.
        /// </summary>
        public IHardCurrencyBalanceViewModel HardCurrencyBalanceViewModel
        {
            get 
            { 
                if (this.mHardCurrencyBalanceViewModel == null)
                {
                    throw new InvalidOperationException("BuyFlowController.HardCurrencyBalanceViewModel was not correctly set before it was accessed!");
                }

                return this.mHardCurrencyBalanceViewModel; 
            }
        }

        /// <summary>
        /// When the content has no thank-you data, closeCallback runs immediately. Otherwise the
        /// callback is handed to the thank-you scene together with the update dispatcher.
        /// </summary>
        private void OpenThankYou(IContentViewModel content, System.Action closeCallback)
        {
            if (content.ThankYouData != null)
            {
                var scene = this.mUiFactory.CreateThankYou();
                scene.SetData(content, closeCallback, mUpdateDispatcher);
                scene.Show();
            }
            else
            {
                closeCallback();
            }
        }

        public void SetHardCurrencyShop(IHardCurrencyShop hardCurrencyShop)
        {
            // Replaces the null-object shop used until now. Later calls to OpenHardCurrencyShop go
            // to this instance.
            this.mHardCurrencyShop = hardCurrencyShop;
        }

        /// <summary>
        /// Unlike the content purchases, this method returns a promise so the caller learns the
        /// outcome. The promise is rejected when the balance is short, and on a server error it is
        /// rejected and an error dialog is also shown.
        /// </summary>
        public IPromise<BuyNewDailyQuestFeedback> BuyNewDailyQuest(int slotIndex, IDailyQuestSlotData slotStaticData)
        {
            var result = new Promise<BuyNewDailyQuestFeedback>();
            // The empty callback is enough here, because the caller learns about the short balance
            // through the rejected promise.
            if (this.CheckHardCurrencyBalanceAndOpenShopIfNecessary(slotStaticData.BuyNewHardCurrencyPrice, () => {}))
            {
                // Returns a promise that is already rejected, after the shop has opened. No server
                // request is made.
                return result.Set(new InvalidOperationException("Not enough hardcurrency! Opening shop"));
            }

            // On success the balance is refreshed before the feedback value resolves the returned
            // promise, so observers see the updated balance.
            this.mCommunications.BuyNewDailyQuest(slotIndex)
                .Then(p => this.CloseTransactionInProgressPanel())
                .Then(p => this.InvokeOnHardCurrencyBalanceUpdated())
                .Then(p => result.Set(p.Value))
                .OnError(p =>
                {
                    result.Set(p.Error);
                    this.HandleError(p);
                })
                ;
            return result;
        }

        public void OpenHardCurrencyShop()
        {
            this.mHardCurrencyShop.OpenHardCurrencyShop(this.mUiFactory);
        }

        /// <summary>
        /// A second call while a purchase is pending is logged and ignored.
        /// </summary>
        public void Buy(IInAppProduct product)
        {
            Logger.Info("BuyFlowController.Buy(): buying: {0}", this.mBuyingInAppProduct);

            if (this.mBuyingInAppProduct)
            {
                return;
            }

            this.OpenTransactionInProgressPanel();

            this.mBuyingInAppProduct = true;
            var service = this.mInAppPurchaseServiceProvider.Service;

            // Logs the service's type name, or "<null>" when the provider has no service.
            Logger.Info("BuyFlowController.Buy(): service: {0}, productId: {1}", service != null ? service.GetType().Name : "<null>", product.Id);

            // The flag is cleared first in the chain so a new purchase can start as soon as this
            // one resolves. The result is then handled and tracked; codes other than Success and
            // Failed lead to neither a refresh nor an error dialog.
            service
            .Purchase(product)
            .Then(p => this.mBuyingInAppProduct = false)
            .Then(p => this.CloseTransactionInProgressPanel())
            .Then(p => Logger.Info("BuyFlowController.Buy(): completed"))
                .Then(this.HandleInAppPurchaseResult)
                .Then(p => this.TrackInAppPurchase(product, p))
                .OnError(
                p =>
                {
                    Logger.Info("BuyFlowController.Buy(): error: {0}\n{1}", p.Error, p.Error.StackTrace);

                    // Clears the flag so the player can retry after an error. HandleError then
                    // closes the panel.
                    this.mBuyingInAppProduct = false;
                    this.HandleError(p);
                });
        }

        /// <summary>
        /// Tracks only successful purchases. The product ID is formatted with the invariant
        /// culture, so the tracked string does not depend on the device locale.
        /// </summary>
        private void TrackInAppPurchase(IInAppProduct product, IPromise<PurchaseResult> p)
        {
            if (p.Value.Code == PurchaseResultCode.Success)
            {
                this.mTracking.PurchaseHardCurrency(product.Id.ToString(CultureInfo.InvariantCulture), 1, product.Currency, product.Price);
            }
        }

        /// <summary>
        /// On success the balance view model is refreshed to show the purchased currency. On Failed
        /// the panel closes (a no-op if already closed) and an error dialog appears.
        /// </summary>
        private void HandleInAppPurchaseResult(IPromise<PurchaseResult> result)
        {
            if (result.Value.Code == PurchaseResultCode.Success)
            {
                this.InvokeOnHardCurrencyBalanceUpdated();
            }
            else if (result.Value.Code == PurchaseResultCode.Failed)
            {
                this.HandleInAppPurchaseFailed();
            }
        }

        /// <summary>
        /// One-time setup: a second call throws. It creates the balance view model, requests an
        /// immediate balance update, then creates the master image view model used by the master
        /// image purchases.
        /// </summary>
        public void SetMetaGameplayViewModelFactory(IMetaGameplayViewmodelFactory metaGameplayViewModelFactory)
        {
            if (this.mMetaGameplayViewModelFactory != null)
            {
                throw new InvalidOperationException("MetaGameplayViewModelFactory already set!");
            }

            this.mMetaGameplayViewModelFactory = metaGameplayViewModelFactory;
            this.mHardCurrencyBalanceViewModel = this.mMetaGameplayViewModelFactory.CreateHardCurrencyBalanceViewModel();
            this.mHardCurrencyBalanceViewModel.InvokeHardCurrencyBalanceUpdate();
            this.mClientMasterImageViewModel = this.mMetaGameplayViewModelFactory.CreateClientMasterImageViewModel();
        }

        public void OnApplicationPause(bool paused)
        {
            this.mApplicationPaused = paused;

            // Only on Android, pausing during an in-app purchase closes the panel and clears the
            // flag, so Buy can be called again. On other platforms the pending purchase keeps the
            // panel until it resolves.
            if (this.mBuyingInAppProduct && paused && ClientRuntimePlatform.Instance is RuntimePlatforms.AndroidPlatform)
            {
                this.CloseTransactionInProgressPanel();
                this.mBuyingInAppProduct = false;
            }
        }

        public void OnApplicationFocusChanged(bool hasFocus)
        {
            // Only regaining focus triggers a refresh; losing focus does nothing. This refresh is
            // not gated by the pause flag.
            if (hasFocus)
            {
                if (this.mHardCurrencyBalanceViewModel != null)
                {
                    this.mHardCurrencyBalanceViewModel.InvokeHardCurrencyBalanceUpdate();
                }
            }
        }

        /// <summary>
        /// Disposes the periodic refresh task when one was created; the null check covers a
        /// non-positive interval.
        /// </summary>
        public void Dispose()
        {
            if (this.mUpdateHardCurrencyTask != null)
            {
                this.mUpdateHardCurrencyTask.Dispose();
            }
        }

        public IReactiveTutorialSystem TutorialSystem { get; set; }
    }
}
