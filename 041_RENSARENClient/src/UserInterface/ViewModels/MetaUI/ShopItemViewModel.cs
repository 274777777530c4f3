/*
 * Wraps one ShopItem for the shop UI. Prices, badges and order come straight from the item.
 * Affordability is kept in observables that BindingRepository updates from the soft currency and
 * hard currency balances. The item's required achievement is tracked through the achievement
 * service adapter. While the requirement is unfulfilled, the view model listens for completed
 * achievements with the matching ServiceId.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class ShopItemViewModel : IShopItemViewModel
    {
        private readonly IAchievementServiceAdapter mAchievementServiceAdapter;
        private readonly ObservableBool mRequirementsFullfilled;
        private readonly ObservableBool mIsAffordableWithSoftCurrency;
        private readonly ObservableBool mIsAffordableWithHardCurrency;
        private readonly ObservableBool mIsAffordableWithHardCurrencyDismissalDiscount;
        private readonly BindingRepository mBindingRepository;
        private readonly IAchievementData mAchievementData;

        public ShopItem ShopItem { get; private set; }

        public ShopItemViewModel(ShopItem shopItem, IAccountMetaDataViewModel metaDataViewModel, IAchievementData achievementData, IAchievementServiceAdapter achievementServiceAdapter, IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel)
        {
            mAchievementData = achievementData;
            mAchievementServiceAdapter = achievementServiceAdapter;

            // An item without achievement data has no requirement and counts as fulfilled.
            // Otherwise the requirement counts as fulfilled only if the achievement has already
            // been claimed.
            mRequirementsFullfilled = new ObservableBool(mAchievementData == null || mAchievementServiceAdapter.HasClaimedAchievementWithServiceId(achievementData.ServiceId));
            // Subscribes only while the requirement is still open; already-fulfilled items never
            // receive achievement events.
            if (mAchievementData != null && !mRequirementsFullfilled.Value)
                mAchievementServiceAdapter.OnAchievementCompleted += OnAchievementCompleted;

            ShopItem = shopItem;

            mIsAffordableWithSoftCurrency = new ObservableBool();
            mIsAffordableWithHardCurrency = new ObservableBool();
            mIsAffordableWithHardCurrencyDismissalDiscount = new ObservableBool();

            mBindingRepository = new BindingRepository();
            mBindingRepository.Bind(metaDataViewModel.SoftCurrency, UpdateAffordabilitySC);
            mBindingRepository.Bind(hardCurrencyBalanceViewModel.HardCurrencyBalance, UpdateAffordabilityHC);
            mBindingRepository.Initialize();
        }

        private void OnAchievementCompleted(IAchievement achievement)
        {
            // Ignores achievements with other ServiceIds and copies IsComplete, so an incomplete
            // update for this achievement sets the flag back to false.
            if (mAchievementData != null && achievement.ServiceId == mAchievementData.ServiceId)
            {
                mRequirementsFullfilled.Value = achievement.IsComplete;
            }
        }

        public string Identifier => ShopItem.Identifier;

        public int Order => ShopItem.Order;

        public IObservableValue<bool> IsAffordableWithSoftCurrency => mIsAffordableWithSoftCurrency;

        public IObservableValue<bool> IsAffordableWithHardCurrency => mIsAffordableWithHardCurrency;

        public IObservableValue<bool> IsAffordableWithHardCurrencyDismissalDiscount => mIsAffordableWithHardCurrencyDismissalDiscount;
        public IObservableValue<bool> RequirementsFullfilled => mRequirementsFullfilled;

        public long HardCurrencyDismissalPrice => ShopItem.DismissalHardCurrencyPrice;

        public long HardCurrencyOriginalPrice => ShopItem.HardCurrencyOriginalPrice;

        public long HardCurrencyPrice => ShopItem.HardCurrencyPrice;

        public long SoftCurrencyOriginalPrice => ShopItem.SoftCurrencyOriginalPrice;

        public long SoftCurrencyPrice => ShopItem.SoftCurrencyPrice;

        public string Badge => ShopItem.Badge;

        public string DismissalBadge => ShopItem.DismissalBadge;

        public string BadgeText => ShopItem.BadgeText;

        public string DismissalBadgeText => ShopItem.DismissalBadgeText;

        public bool HasRequirement => ShopItem.RequiredAchievement != null;

        /// <summary>
        /// Reads RequiredAchievement without a null check, so it throws for items where
        /// HasRequirement is false.
        /// </summary>
        public long AchievementPresentationId => (long) ShopItem.RequiredAchievement.Id;

        private void UpdateAffordabilitySC(int softCurrency)
        {
            // A price equal to the balance counts as affordable: a balance of 500 with a price of
            // 500 gives true, and 499 gives false.
            mIsAffordableWithSoftCurrency.Value = softCurrency >= ShopItem.SoftCurrencyPrice;
        }

        private void UpdateAffordabilityHC(int hardCurrency)
        {
            // Both hard currency flags come from the same balance. For example, a balance of 80
            // with a price of 100 and a dismissal price of 75 gives false for the normal price and
            // true for the dismissal price.
            mIsAffordableWithHardCurrency.Value = hardCurrency >= ShopItem.HardCurrencyPrice;
             mIsAffordableWithHardCurrencyDismissalDiscount.Value = hardCurrency >= ShopItem.DismissalHardCurrencyPrice;
        }

        public void Dispose()
        {
            // Removing a handler that was never added leaves the event unchanged, so this also
            // works for items that did not subscribe.
            mAchievementServiceAdapter.OnAchievementCompleted -= OnAchievementCompleted;
        }
    }
}
