/*
 * Drives shop purchases: each buy method takes the view model of the item on show, the item's data
 * and a completion callback, with soft and hard currency paths split into one overload per item
 * kind. Collaborators such as the transaction service, view model factory and hard currency shop
 * are handed in through setters instead of at construction. The controller also observes
 * application pause and focus and is disposable.
 */
using System;
using Dalvevio.AccountSystem.Client;
using Dalvevio.AccountSystem.Interfaces;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.DailyMissions;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MasterImages;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Metagameplay.Shop
{
    public interface IBuyFlowController : IApplicationPauseObserver, IApplicationFocusObserver, IDisposable
    {
        void BuyWithSoftCurrency(IShipContentViewModel viewModel, ICoreData data, Action onFinishedCallback);
        void BuyWithSoftCurrency(ICharacterContentViewModel viewModel, ICharacterData character, Action onFinishedCallback);
        void BuyWithSoftCurrency(IMasterImageContentViewModel viewModel, MasterImageData data, Action onFinishedCallback);
        void BuyWithSoftCurrency(ISkinContentViewModel skinContentViewModel, ISkinData skinData, Action onFinishedCallback);

        void BuyWithHardCurrency(IShipContentViewModel viewModel, ICoreData data, Action onFinishedCallback);
        void BuyWithHardCurrency(ICharacterContentViewModel viewModel, ICharacterData character, Action onFinishedCallback);
        /// <summary>
        /// A separate entry for buying a character with hard currency at a dismissal discount,
        /// taking the same arguments as the plain overload.
        /// </summary>
        void BuyWithHardCurrencyDismissalDiscount(ICharacterContentViewModel viewModel, ICharacterData character, Action onFinishedCallback);
        void BuyWithHardCurrency(IMasterImageContentViewModel viewModel, MasterImageData data, Action onFinishedCallback);
        void BuyWithHardCurrency(ISkinContentViewModel skinContentViewModel, ISkinData skinData, Action onFinishedCallback);
        
        /// <summary>
        /// The transaction service arrives after construction, not through a constructor argument.
        /// </summary>
        void SetShopTransactionService(IShopTransactionService shopTransactionService);

        IClientMasterImageViewModel ClientMasterImageViewModel { get; }
        IHardCurrencyBalanceViewModel HardCurrencyBalanceViewModel { get; }

        void OpenHardCurrencyShop();
        /// <summary>
        /// Takes an in-app product alone, with no view model, item data or completion callback.
        /// </summary>
        void Buy(IInAppProduct product);
        void SetMetaGameplayViewModelFactory(IMetaGameplayViewmodelFactory metaGameplayViewModelFactory);
        void SetHardCurrencyShop(IHardCurrencyShop hardCurrencyShop);
        /// <summary>
        /// Unlike the other buy methods, this returns a promise of feedback instead of taking a
        /// completion callback.
        /// </summary>
        IPromise<BuyNewDailyQuestFeedback> BuyNewDailyQuest(int slotIndex, IDailyQuestSlotData slotStaticData);
        /// <summary>
        /// Shell purchases follow the same view model, data and callback pattern as the other item
        /// kinds.
        /// </summary>
        void BuyWithSoftCurrency(IShellContentViewModel shellContentViewModel, ISkillData shell, Action onFinishedCallback);
        void BuyWithHardCurrency(IShellContentViewModel shellContentViewModel, ISkillData shell, Action onFinishedCallback);
    }
}
