/*
 * Runs a meta-UI panel that shows paged inventory content either as a loadout editor or as a shop,
 * depending on which SetData overload is called. The constructor resolves named child elements of
 * the panel layout. SetData stores services and view models, binds the paging content to a grid of
 * content panels, and waits for the content pool to finish loading before it builds the tabs. Each
 * tab handler points the paging view model at one content pool category, converted and in most
 * cases filtered, and the template callbacks then create or dispose the grid items.
 */
using System;
using System.Linq;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutFramePanel;
using RENSAREN.Client.Interfaces.UserInterface.Paging;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.LoadoutContentPanel;
using RENSAREN.Client.UserInterface.LoadoutSlotPanel;
using RENSAREN.Client.UserInterface.LoadoutTabPanel;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.LoadoutFramePanel
{
	/// <summary>
	/// Implements ILoadoutFramePanel. One of the two SetData overloads must run after construction
	/// before the panel is usable.
	/// </summary>
	public class LoadoutFramePanelLogic : AParsedUserInterfaceBase, ILoadoutFramePanel
	{
		#region Module interface

		/// <summary>
		/// Root element of the panel. It is also assigned to the base Panel, and every other
		/// element is registered as its child.
		/// </summary>
		public ILogicPanel LoadoutFramePanel { get; private set; }

		public ILogicTable TabsTable { get; private set; }

		public ILogicGameObject ShopGroup { get; private set; }

		public ILogicLabel MainTitleShop { get; private set; }

		public ILogicLabel PagingShopText { get; private set; }

		/// <summary>
		/// Intro and outro tweens are handed to the show/hide animation binding in CommonSetData,
		/// together with the show and hide sounds.
		/// </summary>
		public ILogicTweener IntroTween { get; private set; }

		public ILogicTweener OutroTween { get; private set; }

		public ILogicGameObject LoadoutGroup { get; private set; }

		public ILogicLabel PagingLoadoutText { get; private set; }

		public ILogicLabel MainTitleLoadout { get; private set; }

		public ILogicTable ShellTable { get; private set; }

		public ILogicTable ShipTable { get; private set; }

		public ILogicTable ChampionTable { get; private set; }

		public ILogicTweener IntroAlphaTween { get; private set; }

		public ILogicGameObject LoadingLabel { get; private set; }

		public ILogicLabel ContentEmptyLabel { get; private set; }

		#endregion

		/// <summary>
		/// Holds every binding made in SetData and CommonSetData. It is disposed with the panel.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// One selection variable shared by every slot panel and content panel, so choosing content
		/// in one place is seen by the others.
		/// </summary>
		private IObservableVariable<IContentViewModel> mSelectedContent;
		/// <summary>
		/// Grid that receives one content panel per displayed item. It is supplied by the caller,
		/// not resolved from the layout.
		/// </summary>
		private ILogicGrid mLogicGrid;

		/// <summary>
		/// Passes the layout path and asset bundle to the base, then resolves the elements at once,
		/// so the properties are set before any SetData call.
		/// </summary>
		public LoadoutFramePanelLogic(AssetBundle source) : base(@"UserInterface/MetaUI/Panels/LoadoutFramePanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// Each element below is added both to this list and to the root panel's Children. New
			// elements need both calls.
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();

			LoadoutFramePanel = new LogicPanel(null, "/LoadoutFramePanel/LoadoutFramePanel");
			Panel = LoadoutFramePanel;

			TabsTable = new LogicTable(LoadoutFramePanel, "/LoadoutFramePanel/ContentGroup/TabsTable");
			LogicElementList.Add(TabsTable);
			LoadoutFramePanel.Children.Add(TabsTable);

			ShopGroup = new LogicGameObject(LoadoutFramePanel, "/LoadoutFramePanel/ShopGroup");
			LogicElementList.Add(ShopGroup);
			LoadoutFramePanel.Children.Add(ShopGroup);

			MainTitleShop = new LogicLabel(LoadoutFramePanel, "/LoadoutFramePanel/ShopGroup/MainTitleGroup/MainTitleShop");
			LogicElementList.Add(MainTitleShop);
			LoadoutFramePanel.Children.Add(MainTitleShop);

			PagingShopText = new LogicLabel(LoadoutFramePanel, "/LoadoutFramePanel/ShopGroup/PagingShopText");
			LogicElementList.Add(PagingShopText);
			LoadoutFramePanel.Children.Add(PagingShopText);

			IntroTween = new LogicTweener(LoadoutFramePanel, "/LoadoutFramePanel/IntroTween");
			LogicElementList.Add(IntroTween);
			LoadoutFramePanel.Children.Add(IntroTween);

			OutroTween = new LogicTweener(LoadoutFramePanel, "/LoadoutFramePanel/OutroTween");
			LogicElementList.Add(OutroTween);
			LoadoutFramePanel.Children.Add(OutroTween);

			LoadoutGroup = new LogicGameObject(LoadoutFramePanel, "/LoadoutFramePanel/LoadoutGroup");
			LogicElementList.Add(LoadoutGroup);
			LoadoutFramePanel.Children.Add(LoadoutGroup);

			PagingLoadoutText = new LogicLabel(LoadoutFramePanel, "/LoadoutFramePanel/LoadoutGroup/PagingLoadoutText");
			LogicElementList.Add(PagingLoadoutText);
			LoadoutFramePanel.Children.Add(PagingLoadoutText);

			MainTitleLoadout = new LogicLabel(LoadoutFramePanel, "/LoadoutFramePanel/LoadoutGroup/MainTitleGroup/MainTitleLoadout");
			LogicElementList.Add(MainTitleLoadout);
			LoadoutFramePanel.Children.Add(MainTitleLoadout);

			ShellTable = new LogicTable(LoadoutFramePanel, "/LoadoutFramePanel/LoadoutGroup/SlotsGroup/ShellGroup/ShellTable");
			LogicElementList.Add(ShellTable);
			LoadoutFramePanel.Children.Add(ShellTable);

			ShipTable = new LogicTable(LoadoutFramePanel, "/LoadoutFramePanel/LoadoutGroup/SlotsGroup/ShipGroup/ShipTable");
			LogicElementList.Add(ShipTable);
			LoadoutFramePanel.Children.Add(ShipTable);

			ChampionTable = new LogicTable(LoadoutFramePanel, "/LoadoutFramePanel/LoadoutGroup/SlotsGroup/ChampionGroup/ChampionTable");
			LogicElementList.Add(ChampionTable);
			LoadoutFramePanel.Children.Add(ChampionTable);

			IntroAlphaTween = new LogicTweener(LoadoutFramePanel, "/LoadoutFramePanel/IntroAlphaTween");
			LogicElementList.Add(IntroAlphaTween);
			LoadoutFramePanel.Children.Add(IntroAlphaTween);

			LoadingLabel = new LogicGameObject(LoadoutFramePanel, "/LoadoutFramePanel/LoadingLabel");
			LogicElementList.Add(LoadingLabel);
			LoadoutFramePanel.Children.Add(LoadingLabel);

			ContentEmptyLabel = new LogicLabel(LoadoutFramePanel, @"/LoadoutFramePanel/ContentEmptyLabel");
			LogicElementList.Add(ContentEmptyLabel);
			LoadoutFramePanel.Children.Add(ContentEmptyLabel);
		}

		/// <summary>
		/// Defaults to false, so the panel stays in shop mode unless the loadout SetData overload
		/// runs. It chooses the tab set, the default tab and the shell filter.
		/// </summary>
		private bool mIsLoadout;
		/// <summary>
		/// Set by every tab handler and passed to new ship and character content panels.
		/// </summary>
		private bool mIsSkinTab;
		IObservableValue<ISelectedLoadoutViewModel> mSelectedLoadout;
		ILoadoutManagmentService mCharacterLoadoutManagmentService;
		ILoadoutManagmentService mShellLoadoutManagmentService;
		ILoadoutManagmentService mShipLoadoutManagmentService;
		IPagingViewModel<IContentViewModel> mPagingViewModel;
		IContentViewModelPool mContentPool;
		IInventoryNotificationViewModel mInventoryNotification;
		/// <summary>
		/// Post-incremented by SetupTab, so tabs get consecutive indices starting at 0 in the order
		/// they are set up. It is never reset.
		/// </summary>
		int mPanelIndex;
		private AnimationRepository mAnimations;
		private IUserInterfaceBase mLoadoutContentActivePanel;
		private IUserInterfaceBase mLoadoutContentInfoPanel;
		private IUIContext mUiContext;


		/// <summary>
		/// The empty-page label starts hidden until UpdatePageIsEmptyDisplay decides otherwise.
		/// </summary>
		protected override void InitializeLogicClass()
		{
			Utilities.Element.Visible(ContentEmptyLabel)(false);
		}

		/// <summary>
		/// Loadout-mode setup. Unlike the shop overload, it takes the selected loadout and
		/// inventory notifications, which feed the slot tables and the tab badges.
		/// </summary>
		public void SetData(IObservableValue<ISelectedLoadoutViewModel> selectedLoadout,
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
			IUIContext uiContext)
		{
			mUiContext = uiContext;
			mLoadoutContentInfoPanel = loadoutContentInfoPanel;
			mLoadoutContentActivePanel = loadoutContentActivePanel;
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
			mInventoryNotification = inventoryNotification;
			// Set before CommonSetData registers the content-loaded callback, so OnContentLoaded
			// always sees loadout mode.
			mIsLoadout = true;
			CommonSetData(logicGrid,
				characterLoadoutManagmentService,
				shipLoadoutManagment,
				shellLoadoutManagmentService,
				selectedContent,
				pagingViewModel,
				contentPool);

			mSelectedLoadout = selectedLoadout;

			// InitializeLoadout runs only for non-null loadout values. A null selection leaves the
			// slot tables untouched.
			mBindings.ConditionalBind(mSelectedLoadout, InitializeLoadout, l => l != null);
			// CurrentPage is zero-based and shown one-based. For example, page 0 of 3 displays
			// "1/3".
			mBindings.MultiBind(mPagingViewModel.CurrentPage, mPagingViewModel.TotalPages, Utilities.Element.Text(PagingLoadoutText), (curr, total) => string.Format("{0}/{1}", curr + 1, total));
			mBindings.BindOnce(true, Utilities.Element.Enabled(PagingLoadoutText));
			// Runs after all bindings are registered, so each of them is included.
			mBindings.Initialize();
			mAnimations.Initialize();
			// Shows the loadout group and hides the shop group. The loading label is shifted to
			// fit this layout.
			ShopGroup.IsEnabled = false;
			LoadoutGroup.IsEnabled = true;
			LoadingLabel.LocalPosition = new Vector3(-66, 0, 0);
		}

		/// <summary>
		/// Shop-mode setup. mIsLoadout stays false and no inventory notification is stored, which
		/// is why the shop tabs are created with null notifications.
		/// </summary>
		public void SetData(ILogicGrid logicGrid,
			ILoadoutManagmentService characterLoadoutManagmentService,
			ILoadoutManagmentService shipLoadoutManagment,
			ILoadoutManagmentService shellLoadoutManagmentService,
			IObservableVariable<IContentViewModel> selectedContent,
			IPagingViewModel<IContentViewModel> pagingViewModel,
			IContentViewModelPool contentPool,
			IUserInterfaceBase loadoutContentActivePanel,
			IUserInterfaceBase loadoutContentInfoPanel,
			IUIContext uiContext)
		{
			mUiContext = uiContext;
			mLoadoutContentInfoPanel = loadoutContentInfoPanel;
			mLoadoutContentActivePanel = loadoutContentActivePanel;
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
			CommonSetData(logicGrid,
				characterLoadoutManagmentService,
				shipLoadoutManagment,
				shellLoadoutManagmentService,
				selectedContent,
				pagingViewModel,
				contentPool);
			mBindings.MultiBind(mPagingViewModel.CurrentPage, mPagingViewModel.TotalPages, Utilities.Element.Text(PagingShopText), (curr, total) => string.Format("{0}/{1}", curr + 1, total));
			mBindings.BindOnce(true, Utilities.Element.Enabled(PagingLoadoutText));
			mBindings.Initialize();
			mAnimations.Initialize();
			// The mirror of the loadout overload: the shop group is shown, the loadout group is
			// hidden, and the loading label gets a different x offset.
			ShopGroup.IsEnabled = true;
			LoadoutGroup.IsEnabled = false;
			LoadingLabel.LocalPosition = new Vector3(43, 0, 0);
		}

		/// <summary>
		/// Setup shared by both modes. Both overloads call it before adding their mode-specific
		/// bindings.
		/// </summary>
		private void CommonSetData(ILogicGrid logicGrid,
			ILoadoutManagmentService characterLoadoutManagmentService,
			ILoadoutManagmentService shipLoadoutManagment,
			ILoadoutManagmentService shellLoadoutManagmentService,
			IObservableVariable<IContentViewModel> selectedContent,
			IPagingViewModel<IContentViewModel> pagingViewModel,
			IContentViewModelPool contentPool)
		{
			mContentPool = contentPool;
			mPagingViewModel = pagingViewModel;
			mShellLoadoutManagmentService = shellLoadoutManagmentService;
			mShipLoadoutManagmentService = shipLoadoutManagment;
			mCharacterLoadoutManagmentService = characterLoadoutManagmentService;
			mSelectedContent = selectedContent;

			mLogicGrid = logicGrid;
			// Integer division gives two rows per page. For example, PageSize 8 gives 4 per line,
			// and PageSize 7 gives 3.
			mLogicGrid.MaxPerLine = mPagingViewModel.PageSize / 2;
			
			// Maps each content type in the current page to its add callback. The predicate skips
			// items whose ShopData is null, so they get no panel. All three types share one remove
			// callback.
			mBindings.Template(mPagingViewModel.Content,
				new TemplateTypeEntry<IContentViewModel, IShipContentViewModel>(OnAddedShipItem, OnRemovedShopItem,
					p => p.ShopData != null),
				new TemplateTypeEntry<IContentViewModel, ICharacterContentViewModel>(OnAddedCharacterItem,
					OnRemovedShopItem, p => p.ShopData != null),
				new TemplateTypeEntry<IContentViewModel, IShellContentViewModel>(OnAddedShellItem, OnRemovedShopItem,
					p => p.ShopData != null)
			);

			// The success flag is ignored, so tabs are built and the loading label is hidden
			// whether or not loading succeeded.
			mContentPool.Loaded.Then(success => OnContentLoaded());
			// Every change to the page's content refreshes the empty-page label.
			mBindings.CollectionChanged(mPagingViewModel.Content, f => UpdatePageIsEmptyDisplay());

			mAnimations.BindBasicShowHideAnimation(@"Sound/UI/Show_Dialogue_0001", @"Sound/UI/Hide_Dialogue_0000", IntroTween, OutroTween, this);
		}

		/// <summary>
		/// Rebuilds the empty-page text around the current shop title and shows the label only when
		/// no item on the page has ShopData, the same test the template uses. As a result, the
		/// label is visible exactly when the grid gets no panels, including for an empty page. It
		/// always reads MainTitleShop, even in loadout mode.
		/// </summary>
		private void UpdatePageIsEmptyDisplay()
		{
			var contentViewModels = mPagingViewModel.Content;
			ContentEmptyLabel.Text = LocalizationManager.Instance.TranslateText("LoadoutPageEmptyText", MainTitleShop.Text);
			Utilities.Element.Visible(ContentEmptyLabel)(!contentViewModels.Any(c => c.ShopData != null));
		}

		/// <summary>
		/// Builds the tab set for the current mode and activates the champion tab as the default
		/// view. The champion handler replaces the paging collection, which fills the grid.
		/// </summary>
		private void OnContentLoaded()
		{
			if (mIsLoadout)
			{
				SetupLoadoutTabs();
				OnChampionLoadoutTabActivated();
			}
			else
			{
				SetupShopTabs();
				OnChampionShopTabActivated();
			}

			LoadingLabel.Visible = false;

		}

		/// <summary>
		/// Builds the slot tables in this order: shells, champions, then the ship. New slot panels
		/// are added each time the bound loadout changes to a non-null value.
		/// </summary>
		private void InitializeLoadout(ISelectedLoadoutViewModel selectedLoadout)
		{
			SetupShellSlots(selectedLoadout);
			SetupChampionSlots(selectedLoadout);
			SetupShipSlot(selectedLoadout);
		}

		/// <summary>
		/// A loadout has a single ship slot. Each slot gets its management service, its slot view
		/// model, the shared selection and a concrete content type.
		/// </summary>
		private void SetupShipSlot(ISelectedLoadoutViewModel selectedLoadout)
		{
			var shipLogic = new LoadoutSlotPanelLogic(null);
			ShipTable.Add(shipLogic);
			shipLogic.SetData(mShipLoadoutManagmentService, selectedLoadout.Ship, mSelectedContent, typeof(ShipContentViewModel), mUiContext);
			ShipTable.Reposition();
		}

		private void SetupChampionSlots(ISelectedLoadoutViewModel selectedLoadout)
		{
			// One slot panel is made per character in the loadout. The table is repositioned after
			// each addition.
			foreach (var character in selectedLoadout.Characters)
			{
				var championLogic = new LoadoutSlotPanelLogic(null);
				ChampionTable.Add(championLogic);
				championLogic.SetData(mCharacterLoadoutManagmentService, character, mSelectedContent, typeof(CharacterContentViewModel), mUiContext);
				ChampionTable.Reposition();
			}
		}

		private void SetupShellSlots(ISelectedLoadoutViewModel selectedLoadout)
		{
			// One slot panel is made per shell in the loadout, wired to the shell management
			// service and ShellContentViewModel.
			foreach (var shell in selectedLoadout.Shells)
			{
				var shellLogic = new LoadoutSlotPanelLogic(null);
				ShellTable.Add(shellLogic);
				shellLogic.SetData(mShellLoadoutManagmentService, shell, mSelectedContent, typeof(ShellContentViewModel), mUiContext);
				ShellTable.Reposition();
			}
		}

		#region Loadout

		/// <summary>
		/// Six tabs, indexed 0 to 5 in this order. Each one shows a badge driven by the matching
		/// inventory notification observable.
		/// </summary>
		private void SetupLoadoutTabs()
		{
			SetupTab("icon_shop_champion", OnChampionLoadoutTabActivated, mInventoryNotification.HasChampionChanges);
			SetupTab("icon_shop_ship", OnShipLoadoutTabActivated, mInventoryNotification.HasShipChanges);
			SetupTab("icon_shell_attack", OnAttackShellTabActivated, mInventoryNotification.HasAttackShellChanges);
			SetupTab("icon_shell_heal", OnSupportShellTabActivated, mInventoryNotification.HasSupportShellChanges);
			SetupTab("icon_shell_trick", OnTrickShellTabActivated, mInventoryNotification.HasTrickShellChanges);
			SetupTab("icon_shell_aether", OnAetherShellTabActivated, mInventoryNotification.HasAetherShellChanges);
			TabsTable.Reposition();
		}

		/// <summary>
		/// Called by the template when an item leaves the page. The panel is taken out of the grid
		/// and the grid is repositioned before the panel is disposed.
		/// </summary>
		private void OnRemovedShopItem(IUserInterfaceBase item)
		{
			mLogicGrid.Remove(item);
			mLogicGrid.Reposition();
			item.Dispose();
		}

		private IUserInterfaceBase OnAddedShipItem(IShipContentViewModel ship)
		{
			// The lambda runs at once inside OnAddedShopItem, so the current values of mIsLoadout
			// and mIsSkinTab are used. Ship and character panels get the skin flag, but the shell
			// overload does not take it.
			return OnAddedShopItem(l => l.SetData(ship, mSelectedContent, mIsLoadout, mIsSkinTab, mLoadoutContentActivePanel, mLoadoutContentInfoPanel, mUiContext));
		}

		private IUserInterfaceBase OnAddedShellItem(IShellContentViewModel shell)
		{
			return OnAddedShopItem(l => l.SetData(shell, mSelectedContent, mIsLoadout, mLoadoutContentActivePanel, mLoadoutContentInfoPanel, mUiContext));
		}

		private IUserInterfaceBase OnAddedCharacterItem(ICharacterContentViewModel character)
		{
			return OnAddedShopItem(l => l.SetData(character, mSelectedContent, mIsLoadout, mIsSkinTab, mLoadoutContentActivePanel, mLoadoutContentInfoPanel, mUiContext));
		}

		/// <summary>
		/// Hides the loading label as soon as any item appears. The panel is added to the grid
		/// before its initializer runs, and the returned panel is the one the template later passes
		/// to OnRemovedShopItem.
		/// </summary>
		private IUserInterfaceBase OnAddedShopItem(Action<LoadoutContentPanelLogic> initializer)
		{
			LoadingLabel.Visible = false;
			var characterLogic = new LoadoutContentPanelLogic(null);
			mLogicGrid.Add(characterLogic);
			initializer(characterLogic);
			mLogicGrid.Reposition();
			return characterLogic;
		}

		/// <summary>
		/// The skin filter runs on ship view models before they are converted, so it can read their
		/// Skins list directly.
		/// </summary>
		private void OnShipSkinsTabActivated()
		{
			mIsSkinTab = true;
			var localizedText = LocalizationManager.Instance.TranslateText("Loadout_TitleShipSkins");
			MainTitleShop.Text = localizedText;
			mPagingViewModel.ObservedCollection = new ConverterObservableCollection<IShipContentViewModel, IContentViewModel>(
				new FilteredObservableCollection<IShipContentViewModel>(mContentPool.Ships.ViewModels, sShipsWithUnownedSkinsFilter));
			UpdatePageIsEmptyDisplay();
		}

		/// <summary>
		/// A ship passes if at least one of its skins is not owned. A ship with no skins gives Any
		/// false and is filtered out.
		/// </summary>
		private static readonly IViabilityEvaluationFactory<IShipContentViewModel> sShipsWithUnownedSkinsFilter = new MultiViabilityEvaluationFactory<IShipContentViewModel>(
			i => i.Skins
				.Select(s => s.IsOwned), o => o.Any(v => v == false));

		/// <summary>
		/// Ships are converted first, then only those not owned (according to IsOwnedLateUpdate)
		/// are kept.
		/// </summary>
		private void OnShipShopTabActivated()
		{
			mIsSkinTab = false;
			var localizedText = LocalizationManager.Instance.TranslateText("Inventory_ShipsTitle");
			MainTitleShop.Text = localizedText;
			mPagingViewModel.ObservedCollection = new FilteredObservableCollection<IContentViewModel>(
				new ConverterObservableCollection<IShipContentViewModel, IContentViewModel>(mContentPool.Ships.ViewModels),
				sUnownedItemsFilter);
			UpdatePageIsEmptyDisplay();
		}

		/// <summary>
		/// Same pattern as ship skins, but applied to characters with
		/// sCharactersWithUnownedSkinsFilter.
		/// </summary>
		private void OnChampionSkinsTabActivated()
		{
			mIsSkinTab = true;
			var localizedText = LocalizationManager.Instance.TranslateText("Loadout_TitleChampionSkins");
			MainTitleShop.Text = localizedText;
			mPagingViewModel.ObservedCollection = new ConverterObservableCollection<ICharacterContentViewModel, IContentViewModel>(
				new FilteredObservableCollection<ICharacterContentViewModel>(mContentPool.Characters.ViewModels, sCharactersWithUnownedSkinsFilter));
			UpdatePageIsEmptyDisplay();
		}

		private static readonly IViabilityEvaluationFactory<ICharacterContentViewModel> sCharactersWithUnownedSkinsFilter = new MultiViabilityEvaluationFactory<ICharacterContentViewModel>(
			i => i.Skins
				.Select(s => s.IsOwned), o => o.Any(v => v == false)
			);

		/// <summary>
		/// Default tab in shop mode. It lists only champions not yet owned.
		/// </summary>
		private void OnChampionShopTabActivated()
		{
			mIsSkinTab = false;
			var localizedText = LocalizationManager.Instance.TranslateText("Inventory_ChampionsTitle");
			MainTitleShop.Text = localizedText;
			mPagingViewModel.ObservedCollection = new FilteredObservableCollection<IContentViewModel>(
				new ConverterObservableCollection<ICharacterContentViewModel, IContentViewModel>(mContentPool.Characters.ViewModels),
				sUnownedItemsFilter);
			UpdatePageIsEmptyDisplay();
		}

		/// <summary>
		/// In loadout mode every ship is listed without filtering, owned or not.
		/// </summary>
		private void OnShipLoadoutTabActivated()
		{
			mIsSkinTab = false;
			var localizedText = LocalizationManager.Instance.TranslateText("Loadout_ShipsTitle");
			MainTitleLoadout.Text = localizedText;
			mPagingViewModel.ObservedCollection = new ConverterObservableCollection<IShipContentViewModel, IContentViewModel>(mContentPool.Ships.ViewModels);
			UpdatePageIsEmptyDisplay();
		}

		private static readonly IViabilityEvaluationFactory<IContentViewModel> sOwnedItemsFilter = new ViabilityEvaluationFactory<IContentViewModel>(f => f.IsOwnedLateUpdate);
		/// <summary>
		/// Reads IsOwnedLateUpdate and keeps an item only when that value is false.
		/// </summary>
		private static readonly IViabilityEvaluationFactory<IContentViewModel> sUnownedItemsFilter = new ViabilityEvaluationFactory<IContentViewModel>(f => f.IsOwnedLateUpdate, o => !o);

		/// <summary>
		/// Shell tabs are shared by both modes, so both titles are set and the filter is picked by
		/// the current mode.
		/// </summary>
		private void OnTrickShellTabActivated()
		{
			mIsSkinTab = false;
			var shellFilter = GetShellFilter();
			var localizedText = LocalizationManager.Instance.TranslateText("Loadout_TrickShellsTitle");
			MainTitleLoadout.Text = localizedText;
			MainTitleShop.Text = localizedText;
			mPagingViewModel.ObservedCollection = new FilteredObservableCollection<IContentViewModel>(
				new ConverterObservableCollection<IShellContentViewModel, IContentViewModel>(mContentPool.TrickShells.ViewModels), shellFilter);
			UpdatePageIsEmptyDisplay();
		}

		private void OnAetherShellTabActivated()
		{
			mIsSkinTab = false;
			var shellFilter = GetShellFilter();
			var localizedText = LocalizationManager.Instance.TranslateText("Loadout_AetherShellsTitle");
			MainTitleLoadout.Text = localizedText;
			MainTitleShop.Text = localizedText;
			mPagingViewModel.ObservedCollection = new FilteredObservableCollection<IContentViewModel>(
				new ConverterObservableCollection<IShellContentViewModel, IContentViewModel>(mContentPool.AetherShells.ViewModels), shellFilter);
			UpdatePageIsEmptyDisplay();
		}

		private void OnAttackShellTabActivated()
		{
			mIsSkinTab = false;
			var shellFilter = GetShellFilter();
			var localizedText = LocalizationManager.Instance.TranslateText("Loadout_AttackShellsTitle");
			MainTitleLoadout.Text = localizedText;
			MainTitleShop.Text = localizedText;
			mPagingViewModel.ObservedCollection = new FilteredObservableCollection<IContentViewModel>(
				new ConverterObservableCollection<IShellContentViewModel, IContentViewModel>(mContentPool.AttackShells.ViewModels), shellFilter);
			UpdatePageIsEmptyDisplay();
		}

		private void OnSupportShellTabActivated()
		{
			mIsSkinTab = false;
			var shellFilter = GetShellFilter();
			var localizedText = LocalizationManager.Instance.TranslateText("Loadout_SupportShellsTitle");
			MainTitleLoadout.Text = localizedText;
			MainTitleShop.Text = localizedText;
			mPagingViewModel.ObservedCollection = new FilteredObservableCollection<IContentViewModel>(
				new ConverterObservableCollection<IShellContentViewModel, IContentViewModel>(mContentPool.SupportShells.ViewModels), shellFilter);
			UpdatePageIsEmptyDisplay();
		}

		/// <summary>
		/// Passes each item's IsOwnedLateUpdate value as isOwned to ShouldShellBeDisplayed.
		/// </summary>
		private static readonly IViabilityEvaluationFactory<IContentViewModel> sShellFilter = new ViabilityEvaluationFactory<IContentViewModel>(f => f.IsOwnedLateUpdate, ShouldShellBeDisplayed);

		/// <summary>
		/// Loadout mode uses the hide-if-not-owned shell rule. Shop mode lists only unowned shells.
		/// </summary>
		private IViabilityEvaluationFactory<IContentViewModel> GetShellFilter()
		{
			return mIsLoadout ? sShellFilter : sUnownedItemsFilter;
		}

		/// <summary>
		/// The cast holds because this filter is only applied to collections built from shell view
		/// models. For example, with HideIfNotOwned false a shell is shown whether owned or not;
		/// with it true, an unowned shell is hidden.
		/// </summary>
		private static bool ShouldShellBeDisplayed(IContentViewModel viewModel, bool isOwned)
		{
			var shellViewModel = (IShellContentViewModel)viewModel;
			if (!shellViewModel.HideIfNotOwned)
				return true;
			return isOwned;
		}

		/// <summary>
		/// Default tab in loadout mode. It lists every character without filtering.
		/// </summary>
		private void OnChampionLoadoutTabActivated()
		{
			mIsSkinTab = false;
			var localizedText = LocalizationManager.Instance.TranslateText("Loadout_ChampionsTitle");
			MainTitleLoadout.Text = localizedText;
			mPagingViewModel.ObservedCollection = new ConverterObservableCollection<ICharacterContentViewModel, IContentViewModel>(mContentPool.Characters.ViewModels);
			UpdatePageIsEmptyDisplay();
		}

		/// <summary>
		/// Creates a tab, adds it to the table, and gives it the next index. The notification is
		/// null for shop tabs.
		/// </summary>
		private void SetupTab(string name, Action onButtonDown, IObservableValue<bool> itemNotification)
		{
			var tab = new LoadoutTabPanelLogic(null);
			TabsTable.Add(tab);
			tab.SetData(name, onButtonDown, mPanelIndex++, itemNotification);
		}

		#endregion

		#region Shop

		/// <summary>
		/// Eight tabs, indexed 0 to 7. The two skin tabs appear only in the shop. No badges are
		/// used.
		/// </summary>
		private void SetupShopTabs()
		{
			SetupTab("icon_shop_champion", OnChampionShopTabActivated, null);
			SetupTab("icon_shop_ship", OnShipShopTabActivated, null);
			SetupTab("icon_shell_attack", OnAttackShellTabActivated, null);
			SetupTab("icon_shell_heal", OnSupportShellTabActivated, null);
			SetupTab("icon_shell_trick", OnTrickShellTabActivated, null);
			SetupTab("icon_shell_aether", OnAetherShellTabActivated, null);
			SetupTab("icon_skins_ship", OnShipSkinsTabActivated, null);
			SetupTab("icon_skins", OnChampionSkinsTabActivated, null);
			TabsTable.Reposition();
		}

		#endregion

		/// <summary>
		/// mAnimations stays null unless a SetData overload ran, hence the check. The bindings
		/// always exist. The base is disposed last.
		/// </summary>
		public override void Dispose()
		{
			if(mAnimations != null) 
				mAnimations.Dispose();
			mBindings.Dispose();
			base.Dispose();
		}
	}
}
