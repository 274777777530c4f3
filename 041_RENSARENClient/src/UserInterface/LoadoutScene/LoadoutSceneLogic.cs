/*
 * Builds and runs the loadout screen. One constructor chain creates eleven anchors on the logic
 * root and attaches nine panels to them. SetData then wires those panels to the view models, the
 * loadout services and the UI context, and LateSetData adds the two paging buttons. Several
 * observables held at the end of the class, such as the selected content and the paging flags, are
 * handed to more than one panel. Matchmaking state drives the rest: once the player is ready a
 * ready scene is shown, and a search that runs out of time or a ready player starts the match with
 * the current loadout.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutActionButtonPanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutBackButtonPanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutBackgroundPanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentActiveBlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentActivePanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentInfoPanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutFramePanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutScene;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutTabBackgroundPanel;
using RENSAREN.Client.Interfaces.UserInterface.ScrollItemsPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.Client.UserInterface.LoadoutActionButtonPanel;
using RENSAREN.Client.UserInterface.LoadoutBackButtonPanel;
using RENSAREN.Client.UserInterface.LoadoutBackgroundPanel;
using RENSAREN.Client.UserInterface.LoadoutContentActiveBlackScreenPanel;
using RENSAREN.Client.UserInterface.LoadoutContentActivePanel;
using RENSAREN.Client.UserInterface.LoadoutContentInfoPanel;
using RENSAREN.Client.UserInterface.LoadoutFramePanel;
using RENSAREN.Client.UserInterface.LoadoutTabBackgroundPanel;
using RENSAREN.Client.UserInterface.ScrollItemsPanel;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;
using Logger = RENSAREN.Core.Compability.Logging.Logger;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

namespace RENSAREN.Client.UserInterface.LoadoutScene
{
	/// <summary>
	/// Scene object that owns the loadout panels, their anchors and the bindings to matchmaking.
	/// Dispose hands the closed scene back through the close callback.
	/// </summary>
	public class LoadoutSceneLogic : ABaseUserInterfaceScene, ILoadoutScene
	{
		/// <summary>
		/// Kept so OnPlayerReady can build the ready scene on the same root; it is assigned only by
		/// the full constructor.
		/// </summary>
		readonly Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicRoot mLogicRoot;
		readonly IMatchMakingViewModel mMatchMakingViewModel;
		/// <summary>
		/// Invoked with this scene near the end of Dispose.
		/// </summary>
		readonly Action<ILoadoutScene> mOnClose;
		
		
		/// <summary>
		/// The three loadout services all go to the frame panel; only the character one is also
		/// given to the active panel setup.
		/// </summary>
		readonly RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ILoadoutManagmentService mCharacterLoadoutManagment;
		readonly RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ILoadoutManagmentService mShipLoadoutManagment;
		readonly RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ILoadoutManagmentService mShellLoadoutManagment;
		readonly IInventoryNotificationViewModel mInventoryNotification;
		
		
		/// <summary>
		/// Supplies UserInputHistory for the close entry and is passed to every panel's SetData.
		/// </summary>
		readonly IUIContext mUiContext;
		
		/// <summary>
		/// Provides the selected loadout and the content pool. It is told of opening at the end of
		/// SetData and of closing in OnClosed, and it is disposed in Dispose.
		/// </summary>
		readonly ILoadoutScreenViewModel mLoadoutScreenViewModel;
		
		
		/// <summary>
		/// Anchors are numbered in creation order from 0 to 10, and the Anchors property yields
		/// them in that same order.
		/// </summary>
		public IAnchorWrapper Anchor_ActionButton0 { get; private set; }
		public IAnchorWrapper Anchor_BackButton1 { get; private set; }
		public IAnchorWrapper Anchor_Background2 { get; private set; }
		public IAnchorWrapper Anchor_LoadoutContentActive3 { get; private set; }
		public IAnchorWrapper Anchor_LoadoutContentBlackScreen4 { get; private set; }
		public IAnchorWrapper Anchor_LoadoutContentInfo5 { get; private set; }
		public IAnchorWrapper Anchor_LoadoutFrame6 { get; private set; }
		/// <summary>
		/// The two paging anchors get no panel in the constructor; LateSetData adds paging button
		/// panels to them.
		/// </summary>
		public IAnchorWrapper Anchor_PagingButtonLeft7 { get; private set; }
		public IAnchorWrapper Anchor_PagingButtonRight8 { get; private set; }
		public IAnchorWrapper Anchor_ScrollItems9 { get; private set; }
		public IAnchorWrapper Anchor_TabBackground10 { get; private set; }
		
		public ILoadoutActionButtonPanel LoadoutActionButtonPanel { get; private set; }
		public ILoadoutBackButtonPanel LoadoutBackButtonPanel { get; private set; }
		public ILoadoutBackgroundPanel LoadoutBackgroundPanel { get; private set; }
		public ILoadoutContentActivePanel LoadoutContentActivePanel { get; private set; }
		public ILoadoutContentActiveBlackScreenPanel LoadoutContentActiveBlackScreenPanel { get; private set; }
		public ILoadoutContentInfoPanel LoadoutContentInfoPanel { get; private set; }
		public ILoadoutFramePanel LoadoutFramePanel { get; private set; }
		public IScrollItemsPanel ScrollItemsPanel { get; private set; }
		public ILoadoutTabBackgroundPanel LoadoutTabBackgroundPanel { get; private set; }

		
		/// <summary>
		/// Yields only the nine panels attached in the constructor, in attach order; the paging
		/// buttons added in LateSetData are not part of this sequence.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return LoadoutActionButtonPanel;
				yield return LoadoutBackButtonPanel;
				yield return LoadoutBackgroundPanel;
				yield return LoadoutContentActivePanel;
				yield return LoadoutContentActiveBlackScreenPanel;
				yield return LoadoutContentInfoPanel;
				yield return LoadoutFramePanel;
				yield return ScrollItemsPanel;
				yield return LoadoutTabBackgroundPanel;
			}
		}
		
		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return Anchor_ActionButton0;
				yield return Anchor_BackButton1;
				yield return Anchor_Background2;
				yield return Anchor_LoadoutContentActive3;
				yield return Anchor_LoadoutContentBlackScreen4;
				yield return Anchor_LoadoutContentInfo5;
				yield return Anchor_LoadoutFrame6;
				yield return Anchor_PagingButtonLeft7;
				yield return Anchor_PagingButtonRight8;
				yield return Anchor_ScrollItems9;
				yield return Anchor_TabBackground10;
			}
		}

		#region EmptyConstructor

		/// <summary>
		/// Builds every panel with a null argument and hands them to the layout constructor. When
		/// only this constructor is used, the view models, services, UI context and close callback
		/// stay null.
		/// </summary>
		public LoadoutSceneLogic(ILogicRoot logicRoot)
			: this(logicRoot, 
				new LoadoutActionButtonPanelLogic(null),
				new LoadoutBackButtonPanelLogic(null),
				new LoadoutBackgroundPanelLogic(null),
				new LoadoutContentActivePanelLogic(null),
				new LoadoutContentActiveBlackScreenPanelLogic(null),
				new LoadoutContentInfoPanelLogic(null),
				new LoadoutFramePanelLogic(null),
				new ScrollItemsPanelLogic(null),
				new LoadoutTabBackgroundPanelLogic(null))
		{
		}
		
		#endregion //EmptyConstructor

		#region Constructor

		/// <summary>
		/// For each panel this creates an anchor, stores the panel, attaches it and then resets its
		/// z to 0 while keeping x and y, so a panel at (12, 5, 3) ends at (12, 5, 0). The action
		/// button anchor uses the Bottom side, the back button the Top side, and all others Center.
		/// </summary>
		public LoadoutSceneLogic(
			ILogicRoot logicRoot,
			ILoadoutActionButtonPanel loadoutactionbuttonpanel,
			ILoadoutBackButtonPanel loadoutbackbuttonpanel,
			ILoadoutBackgroundPanel loadoutbackgroundpanel,
			ILoadoutContentActivePanel loadoutcontentactivepanel,
			ILoadoutContentActiveBlackScreenPanel loadoutcontentactiveblackscreenpanel,
			ILoadoutContentInfoPanel loadoutcontentinfopanel,
			ILoadoutFramePanel loadoutframepanel,
			IScrollItemsPanel scrollitemspanel,
			ILoadoutTabBackgroundPanel loadouttabbackgroundpanel)
			: base(logicRoot)
		{
			Anchor_ActionButton0 = logicRoot.CreateAnchor("Anchor_ActionButton0", UIAnchor.Side.Bottom, new Vector2(0f, 0f), new Vector2(403f, 116f), null, 0f);
			this.LoadoutActionButtonPanel = loadoutactionbuttonpanel;
			logicRoot.AttachPanelToAnchor(this.LoadoutActionButtonPanel, Anchor_ActionButton0);
			this.LoadoutActionButtonPanel.Position = new Vector3(this.LoadoutActionButtonPanel.Position.x, this.LoadoutActionButtonPanel.Position.y , 0f);
			
			Anchor_BackButton1 = logicRoot.CreateAnchor("Anchor_BackButton1", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-468f, -35f), null, 0f);
			this.LoadoutBackButtonPanel = loadoutbackbuttonpanel;
			logicRoot.AttachPanelToAnchor(this.LoadoutBackButtonPanel, Anchor_BackButton1);
			this.LoadoutBackButtonPanel.Position = new Vector3(this.LoadoutBackButtonPanel.Position.x, this.LoadoutBackButtonPanel.Position.y , 0f);
			
			Anchor_Background2 = logicRoot.CreateAnchor("Anchor_Background2", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			this.LoadoutBackgroundPanel = loadoutbackgroundpanel;
			logicRoot.AttachPanelToAnchor(this.LoadoutBackgroundPanel, Anchor_Background2);
			this.LoadoutBackgroundPanel.Position = new Vector3(this.LoadoutBackgroundPanel.Position.x, this.LoadoutBackgroundPanel.Position.y , 0f);
			
			Anchor_LoadoutContentActive3 = logicRoot.CreateAnchor("Anchor_LoadoutContentActive3", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(-201f, 30f), null, 0f);
			this.LoadoutContentActivePanel = loadoutcontentactivepanel;
			logicRoot.AttachPanelToAnchor(this.LoadoutContentActivePanel, Anchor_LoadoutContentActive3);
			this.LoadoutContentActivePanel.Position = new Vector3(this.LoadoutContentActivePanel.Position.x, this.LoadoutContentActivePanel.Position.y , 0f);
			
			Anchor_LoadoutContentBlackScreen4 = logicRoot.CreateAnchor("Anchor_LoadoutContentBlackScreen4", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			this.LoadoutContentActiveBlackScreenPanel = loadoutcontentactiveblackscreenpanel;
			logicRoot.AttachPanelToAnchor(this.LoadoutContentActiveBlackScreenPanel, Anchor_LoadoutContentBlackScreen4);
			this.LoadoutContentActiveBlackScreenPanel.Position = new Vector3(this.LoadoutContentActiveBlackScreenPanel.Position.x, this.LoadoutContentActiveBlackScreenPanel.Position.y , 0f);
			
			Anchor_LoadoutContentInfo5 = logicRoot.CreateAnchor("Anchor_LoadoutContentInfo5", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(130f, 32f), null, 0f);
			this.LoadoutContentInfoPanel = loadoutcontentinfopanel;
			logicRoot.AttachPanelToAnchor(this.LoadoutContentInfoPanel, Anchor_LoadoutContentInfo5);
			this.LoadoutContentInfoPanel.Position = new Vector3(this.LoadoutContentInfoPanel.Position.x, this.LoadoutContentInfoPanel.Position.y , 0f);
			
			Anchor_LoadoutFrame6 = logicRoot.CreateAnchor("Anchor_LoadoutFrame6", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			this.LoadoutFramePanel = loadoutframepanel;
			logicRoot.AttachPanelToAnchor(this.LoadoutFramePanel, Anchor_LoadoutFrame6);
			this.LoadoutFramePanel.Position = new Vector3(this.LoadoutFramePanel.Position.x, this.LoadoutFramePanel.Position.y , 0f);
			
			Anchor_PagingButtonLeft7 = logicRoot.CreateAnchor("Anchor_PagingButtonLeft7", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(-400f, 18f), null, 0f);
			
			Anchor_PagingButtonRight8 = logicRoot.CreateAnchor("Anchor_PagingButtonRight8", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(269f, 18f), null, 0f);
			
			Anchor_ScrollItems9 = logicRoot.CreateAnchor("Anchor_ScrollItems9", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 20f), null, 0f);
			this.ScrollItemsPanel = scrollitemspanel;
			logicRoot.AttachPanelToAnchor(this.ScrollItemsPanel, Anchor_ScrollItems9);
			this.ScrollItemsPanel.Position = new Vector3(this.ScrollItemsPanel.Position.x, this.ScrollItemsPanel.Position.y , 0f);
			
			Anchor_TabBackground10 = logicRoot.CreateAnchor("Anchor_TabBackground10", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			this.LoadoutTabBackgroundPanel = loadouttabbackgroundpanel;
			logicRoot.AttachPanelToAnchor(this.LoadoutTabBackgroundPanel, Anchor_TabBackground10);
			this.LoadoutTabBackgroundPanel.Position = new Vector3(this.LoadoutTabBackgroundPanel.Position.x, this.LoadoutTabBackgroundPanel.Position.y , 0f);
			
			// Runs only after every panel has been attached to its anchor.
			InitializeLogic();
		}

		/// <summary>
		/// Chains through the single-argument constructor, so the whole layout exists before the
		/// dependencies are stored. SetData and Dispose read these fields.
		/// </summary>
		public LoadoutSceneLogic(
			ILogicRoot logicRoot,
			ILoadoutScreenViewModel loadoutScreenViewModel,
			IMatchMakingViewModel matchMakingViewModel,
			Action<ILoadoutScene> onClose,
			RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ILoadoutManagmentService characterLoadoutManagment,
			RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ILoadoutManagmentService shipLoadoutManagment,
			RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ILoadoutManagmentService shellLoadoutManagment,
			IInventoryNotificationViewModel inventoryNotification,
			IUIContext uiContext)
			: this(logicRoot)
		{
			mLogicRoot = logicRoot;
			mLoadoutScreenViewModel = loadoutScreenViewModel;
			mMatchMakingViewModel = matchMakingViewModel;
			mOnClose = onClose;
			mCharacterLoadoutManagment = characterLoadoutManagment;
			mShipLoadoutManagment = shipLoadoutManagment;
			mShellLoadoutManagment = shellLoadoutManagment;
			mInventoryNotification = inventoryNotification;
			mUiContext = uiContext;
		}
		#endregion //Constructor

		/// <summary>
		/// Convenience overload: the action button click calls ReadyClient on the matchmaking view
		/// model, read when the click happens.
		/// </summary>
		public void SetData(RENSAREN.Client.Interfaces.Metagameplay.IInfoScreenFactory infoScreenFactory, RENSAREN.Client.Interfaces.UserInterface.Paging.IPagingViewModel<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IContentViewModel> pagingViewModel, RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MatchType matchType, RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IBalanceViewModels balanceViewModels)
		{
			SetData(infoScreenFactory, pagingViewModel, () => mMatchMakingViewModel.ReadyClient(), matchType, balanceViewModels);
		}

		public void SetData(RENSAREN.Client.Interfaces.Metagameplay.IInfoScreenFactory infoScreenFactory, RENSAREN.Client.Interfaces.UserInterface.Paging.IPagingViewModel<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IContentViewModel> pagingViewModel, Action action, RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MatchType matchType, RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IBalanceViewModels balanceViewModels)
		{
			mMatchType = matchType;
			// A close request from the input history calls OnClosed, but only while the predicate
			// holds, that is while the frame panel is not running its show or hide animation.
			mUserHistoryEntry = mUiContext.UserInputHistory.CreateEntry(OnClosed, () => !LoadoutFramePanel.IsShowHideAnimating.Value, "LoadoutScene.Close");

			Logger.Info("LoadoutSceneLogic.SetData(): ");

			LoadoutBackButtonPanel.SetData(OnClosed, mUiContext);
			LoadoutBackgroundPanel.SetData(mUiContext);
			LoadoutTabBackgroundPanel.SetData(mUiContext);
			// The frame panel receives the scroll grid, the three services, the shared
			// mSelectedContent, the paging view model and the active and info panels. This links
			// selection and paging across those panels.
			LoadoutFramePanel.SetData(mLoadoutScreenViewModel.SelectedLoadout, this.ScrollItemsPanel.LayoutGrid, mCharacterLoadoutManagment, mShipLoadoutManagment, mShellLoadoutManagment, mSelectedContent, pagingViewModel, mLoadoutScreenViewModel.ContentViewModelPool, mInventoryNotification, this.LoadoutContentActivePanel, this.LoadoutContentInfoPanel, mUiContext);
			// The same mSelectedContent instance goes to the active panel setup, so what the frame
			// panel selects is what the active and black screen panels are set up with.
			this.SetupLoadoutActivePanel(this.LoadoutContentActivePanel, this.LoadoutContentActiveBlackScreenPanel, mSelectedContent, this.LoadoutContentInfoPanel, true, mCharacterLoadoutManagment, balanceViewModels, mUiContext);

			mBindings.Click(LoadoutActionButtonPanel.Button, action);
			// OnCurrentSearchChanged is bound through the current search value with the NotNull
			// variant, and it receives its own repository for the bindings it adds.
			mBindings.BindHierarchicalNotNull<IMatchmakingSearchViewModel>(mMatchMakingViewModel.CurrentSearch, OnCurrentSearchChanged);
			// OnPlayerReady is invoked only when IsReady becomes true.
			mBindings.ConditionalBind(mMatchMakingViewModel.IsReady, OnPlayerReady, Is.True);
			// Initialize runs after all three bindings are registered, and OnOpened is sent only
			// after the screen has been wired.
			mBindings.Initialize();
			mLoadoutScreenViewModel.OnOpened();
		}

		public void LateSetData(RENSAREN.Client.Interfaces.UserInterface.Paging.IPagingViewModel<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IContentViewModel> pagingViewModel, RENSAREN.Client.Interfaces.ViewModels.MetaUI.ILoadoutViewModel loadoutViewModel)
		{
			// LateSetData relies on mMatchType, which SetData sets, so it must run after SetData.
			LoadoutBackButtonPanel.Visible = true;
			// Uses mMatchType, which is only valid after SetData has run.
			this.LoadoutActionButtonPanel.SetData(loadoutViewModel, mMatchType, mUiContext);

			// Both paging buttons are built with a null argument, like the constructor panels, and
			// are placed on the left and right anchors that the constructor left empty.
			LoadoutPagingButtonPanel.LoadoutPagingButtonPanelLogic LoadoutPagingButtonPanel1 = new LoadoutPagingButtonPanel.LoadoutPagingButtonPanelLogic(null);
			LoadoutPagingButtonPanel.LoadoutPagingButtonPanelLogic LoadoutPagingButtonPanel2 = new LoadoutPagingButtonPanel.LoadoutPagingButtonPanelLogic(null);

			AddPanel(LoadoutPagingButtonPanel1, Anchor_PagingButtonLeft7);
			AddPanel(LoadoutPagingButtonPanel2, Anchor_PagingButtonRight8);

			// The flag is false for the left button and true for the right one. Both buttons and
			// the scroll items panel share mPagingButtonsEnabled, mChangeContentPrevious and
			// mChangeContentNext, so the enabled state and previous or next requests live in one
			// place.
			LoadoutPagingButtonPanel1.SetData(pagingViewModel, false, mPagingButtonsEnabled, mChangeContentPrevious, mChangeContentNext, mUiContext);
			LoadoutPagingButtonPanel2.SetData(pagingViewModel, true, mPagingButtonsEnabled, mChangeContentPrevious, mChangeContentNext, mUiContext);
			ScrollItemsPanel.SetData(pagingViewModel, mPagingButtonsEnabled, mChangeContentPrevious, mChangeContentNext, mUiContext);
		}

		/// <summary>
		/// Teardown order: bindings first, then the ready scene if one was shown, the screen view
		/// model, the action button panel and the base scene. The close callback fires after that,
		/// and the history entry is disposed last.
		/// </summary>
		public override void Dispose()
		{
			mBindings.Dispose();
			if (mAdditionalCleanup != null)
				mAdditionalCleanup.Dispose();
			mLoadoutScreenViewModel.Dispose();
			this.LoadoutActionButtonPanel.Dispose();
			
			base.Dispose();

			mOnClose.Invoke(this);
			// The null check covers Dispose being called before SetData ever created the entry.
			if (mUserHistoryEntry != null)
			{
				mUserHistoryEntry.Dispose();
				mUserHistoryEntry = null;
			}
		}

		/// <summary>
		/// For each search the time binding starts the match once TimeLeft drops to zero or below,
		/// so 5 does nothing while 0 or -2 start it. IsReady becoming true also starts the match.
		/// Both bindings go into the repository handed in, not into mBindings.
		/// </summary>
		void OnCurrentSearchChanged(IMatchmakingSearchViewModel match, BindingRepository bindings)
		{
			bindings.ConditionalBind(
				match.TimeLeft, v => mLoadoutScreenViewModel.StartMatchWithCurrentLoadout(), time => time <= 0);
			bindings.ConditionalBind(
				mMatchMakingViewModel.IsReady, v => mLoadoutScreenViewModel.StartMatchWithCurrentLoadout(), Is.True);
		}

		/// <summary>
		/// The isReady argument is not read, because the binding only calls this when the value is
		/// true. The guard means repeated ready signals show at most one ready scene.
		/// </summary>
		void OnPlayerReady(bool isReady)
		{
			if (mAdditionalCleanup != null)
				return;

			var readyScene = new RENSAREN.Client.UserInterface.ReadyScene.ReadySceneLogic(mLogicRoot, mUiContext);
			// The ready scene's callback returns to the world map through the screen view model.
			readyScene.SetData(mLoadoutScreenViewModel.BackToWorldMap, false);
			readyScene.Show();
			// Stored so Dispose can dispose the ready scene, and so the guard above can detect
			// that it already exists.
			mAdditionalCleanup = readyScene;
		}

		void InitializeLogic()
		{
		}

		/// <summary>
		/// Called by both the back button and the input history entry, and it only forwards to the
		/// screen view model.
		/// </summary>
		public void OnClosed()
		{
			mLoadoutScreenViewModel.OnClosed();
		}

		#region DataBindings
		/// <summary>
		/// Holds the bindings made in SetData; it is initialised in SetData and disposed first in
		/// Dispose.
		/// </summary>
		readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// Stays null until the player first becomes ready, and then holds the ready scene.
		/// </summary>
		IDisposable mAdditionalCleanup;
		/// <summary>
		/// Keeps its default value until SetData stores the match type.
		/// </summary>
		RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MatchType mMatchType;

		/// <summary>
		/// The selection shared by the frame panel and the active panel setup.
		/// </summary>
		readonly IObservableVariable<IContentViewModel> mSelectedContent = new Observables.ObservableContentViewModel();
		/// <summary>
		/// Previous and next start as false; paging starts enabled. The paging buttons and the
		/// scroll items panel share all three.
		/// </summary>
		readonly IObservableVariable<bool> mChangeContentPrevious = new ObservableBool(false);
		readonly IObservableVariable<bool> mChangeContentNext = new ObservableBool(false);
		readonly IObservableVariable<bool> mPagingButtonsEnabled = new ObservableBool(true);
		/// <summary>
		/// Created in SetData, then disposed and cleared in Dispose.
		/// </summary>
		IUserHistoryEntry mUserHistoryEntry;
		#endregion //DataBindings
	}
}
