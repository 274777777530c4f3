/*
 * Gathers the shop, loadout, inventory, account, quest, reward and coupon services, controllers
 * and view models of one meta-gameplay session behind read-only properties, so that consumers
 * reach them through a single object. The instance factory produces it, and UI controllers receive
 * it through setters or initialization callbacks. Several properties share a type and differ only
 * by item category, as the item shop view models and the loadout management services do.
 */
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MissionBonusReward;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IMetaGameplayInstance
    {

        IShopTransactionService ShopTransactionService { get; }
        /// <summary>
        /// The ship and shell-package shops each have a view model here and a matching service
        /// below, while the character, master image, skin and shell shops expose only a view model.
        /// </summary>
        IItemShopViewModel ShipShopViewModel { get; }
        IItemShopViewModel ShellPackageShopViewModel { get; }

        IItemShopService ShipShopService { get; }        
        IItemShopService ShellPackageShopService { get; }
        ILoadoutFillupService LoadoutFillService { get; }
        IItemShopController ItemShopController { get; }
        IMetaGameplayController MetaGameplayController { get; }
        IAccountMetaDataController AccountMetaDataController { get; }
        /// <summary>
        /// Inventory, loadout and account metadata each appear twice, once as a controller and once
        /// as a view model.
        /// </summary>
        IInventoryController InventoryController { get; }
        IInventoryViewModel InventoryViewModel { get; }
        ILoadoutController LoadoutController { get; }
        IAccountMetaDataViewModel AccountMetaDataViewModel { get; }
        ILoadoutViewModel LoadoutViewModel { get; }
        IShopItemViewModelFactory ShopItemViewModelFactory { get; }
        IAccountMetagameplayData AccountMetagameplayData { get; }
        IAchievementServiceAdapter AchievementServiceAdapter { get; }

        IItemShopViewModel CharacterShopViewModel { get; }
        IDelayedRewardRepository DelayedRewardRepository { get; }
        IItemShopViewModel MasterImageShopViewModel { get; }
        ShellRarityContainer AetherShellRarities { get; }
        IAetherShellDropManager AetherShellDropManager { get; }
        IBuyFlowController BuyFlowController { get; }
        /// <summary>
        /// There are three instances of one management type, one each for characters, ships and
        /// shells; CreateLoadout and CreateItemShop in the UI factory take all three.
        /// </summary>
        ILoadoutManagmentService CharacterLoadoutManagmentService { get; }
        ILoadoutManagmentService ShipLoadoutManagmentService { get; }
        ILoadoutManagmentService ShellLoadoutManagmentService { get; }
        IItemShopViewModel SkinShopViewModel { get; }
        IClientDailyQuestController DailyQuestController { get; }
        IAetherShellPackageProcessor ShellPackageProcessor { get; }

        IMissionBonusReward MissionBonusReward { get; }

        IPlayerLevelDataLookup PlayerLevelDataLookup { get; }

        IItemShopViewModel ShellShopViewModel { get; }
        IClientMasterImageViewModel ClientMasterImageViewModel { get; }
        IClientCouponRedeemer ClientCouponRedeemer { get; }
        IProgressionRewardProcessor ProgressionRewardProcessor { get; }
        ICouponRewardProcessor CouponRewardProcessor { get; }
    }
}
