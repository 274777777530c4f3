/*
 * Declares the shared shape of content items in the meta UI: static presentation data, observable
 * lock, ownership and loadout state, shop data, and purchase calls for soft currency, hard
 * currency and the hard-currency dismissal discount. The observable members let bound views follow
 * state changes without polling. The type is disposable, so whoever holds an instance releases it
 * when done.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IContentViewModel : IDisposable {
        IEnumerable<StatusValue> StatusValues { get; }
        ThankYouPresentationData ThankYouData { get; }
        string Icon { get; }
        string Name { get; }
        string RoleDescription { get; }
        ulong GameLogicId { get; }
        IObservableValue<bool> IsUnlocked { get; }
        IObservableValue<string> LockText { get; }
        IObservableValue<string> LockIcon { get; }
        IObservableVariable<bool> HasBeenSeen { get; }
        IObservableValue<bool> AllInLoadout { get; }
        IObservableValue<bool> IsOwned { get; }
        IObservableValue<bool> IsOwnedLateUpdate { get; }
        IObservableValue<bool> IsAvailableForLoadout { get; }
        object[] ThankYouDataParameter { get; }
        AchievementPresentationData AchievementData { get; }
        IObservableValue<bool> IsTrial { get; }
        /// <summary>
        /// A plain bool, so this flag is fixed for the instance, unlike the observable state flags
        /// around it.
        /// </summary>
        bool IsAvailableInTutorial { get; }
        IObservableValue<bool> UsedInLoadout { get; }
        /// <summary>
        /// Each purchase call takes a callback for when the purchase finishes; the signature says
        /// nothing about failure, so callers must not assume the callback reports success.
        /// </summary>
        void BuyWithSoftCurrency(Action onFinishedCallback);
        void BuyWithHardCurrency(Action onFinishedCallback);
        void BuyWithHardCurrencyDismissalDiscount(Action onFinishedCallback);
        IShopItemViewModel ShopData { get; }
        string BackgroundTexture { get; }
        IContentViewModel DefaultPurchaseableContent { get; }
        string CardFrameTexture { get; }
        void MarkAsSeen();
    }
}
