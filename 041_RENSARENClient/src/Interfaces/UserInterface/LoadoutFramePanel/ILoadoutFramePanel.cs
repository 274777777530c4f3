/*
 * Declares the loadout frame panel, which ties together the grid, three loadout management
 * services, paging, the content pool and the sibling active and info panels. It exposes the
 * tables, groups and titles of its shop and loadout layouts as properties, so callers can reach
 * them directly.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.UserInterface.Paging;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.UserInterface.LoadoutFramePanel
{
	public interface ILoadoutFramePanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		/// <summary>
		/// The three ILoadoutManagmentService parameters share one type, so the compiler cannot
		/// catch a swapped argument. Pass them in the order character, ship, shell. This overload
		/// additionally takes the selected loadout first and the inventory notification after
		/// contentPool.
		/// </summary>
		void SetData(IObservableValue<ISelectedLoadoutViewModel> selectedLoadout,
			ILogicGrid logicGrid,
			ILoadoutManagmentService characterLoadoutManagmentService,
			ILoadoutManagmentService shipLoadoutManagment,
			ILoadoutManagmentService shellLoadoutManagmentService,
			IObservableVariable<IContentViewModel> selectedContent,
			IPagingViewModel<IContentViewModel> pagingViewModel,
			IContentViewModelPool contentPool,
			IInventoryNotificationViewModel inventoryNotification,
			IUserInterfaceBase loadoutContentActivePanel,
			IUserInterfaceBase loadoutContentInfoPanel,
			IUIContext uiContext);

		/// <summary>
		/// These properties expose the panel's logic elements so that callers can drive the tabs,
		/// the two titled groups and the per-category tables.
		/// </summary>
		ILogicTable TabsTable { get; }
		ILogicGameObject ShopGroup { get; }
		ILogicLabel MainTitleShop { get; }
		ILogicGameObject LoadoutGroup { get; }
		ILogicLabel MainTitleLoadout { get; }
		ILogicTable ShellTable { get; }
		ILogicTable ShipTable { get; }
		ILogicTable ChampionTable { get; }

		/// <summary>
		/// This overload is the first one without selectedLoadout and inventoryNotification. Every
		/// other parameter keeps the same order, including the character, ship, shell order of the
		/// services.
		/// </summary>
		void SetData(ILogicGrid logicGrid,
			ILoadoutManagmentService characterLoadoutManagmentService,
			ILoadoutManagmentService shipLoadoutManagment,
			ILoadoutManagmentService shellLoadoutManagmentService,
			IObservableVariable<IContentViewModel> selectedContent,
			IPagingViewModel<IContentViewModel> pagingViewModel,
			IContentViewModelPool contentPool,
			IUserInterfaceBase loadoutContentActivePanel,
			IUserInterfaceBase loadoutContentInfoPanel,
			IUIContext uiContext);
	}
}
