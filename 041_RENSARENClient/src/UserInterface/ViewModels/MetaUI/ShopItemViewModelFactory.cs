/*
 * Creates shop item view models, supplying the account metadata and achievement service adapter it
 * received at construction. The item, achievement data and hard-currency balance view model come
 * with each call.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

    public class ShopItemViewModelFactory : IShopItemViewModelFactory
    {
        #region Private Serialized Fields

        private readonly IAccountMetaDataViewModel mMetaData;
        private readonly IAchievementServiceAdapter mAchievementServiceAdapter;

        #endregion

        #region Constructors

        public ShopItemViewModelFactory(IAccountMetaDataViewModel metaData, IAchievementServiceAdapter achievementServiceAdapter)
        {
            mMetaData = metaData;
            mAchievementServiceAdapter = achievementServiceAdapter;
        }

        #endregion

        #region Public Interface IShopItemViewModelFactory

        /// <summary>
        /// Each call builds a new view model. The two stored dependencies are the same instances
        /// for every item this factory creates.
        /// </summary>
        public IShopItemViewModel Create(ShopItem item, IAchievementData achievementData, IHardCurrencyBalanceViewModel hardCurrencyBalanceViewModel)
        {
            return new ShopItemViewModel(item, mMetaData, achievementData, mAchievementServiceAdapter, hardCurrencyBalanceViewModel);
        }

        #endregion
    }
}
