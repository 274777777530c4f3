/*
 * Builds the shop screen out of the loadout panels and wires them to shop data. The full
 * constructor creates eleven named anchors and attaches nine panels to nine of them. The two
 * paging anchors stay empty until LateSetData adds paging buttons that share three observable
 * flags with the scroll panel. The runtime constructor runs that chain first and only then stores
 * the loadout services, callbacks and UI context. Callers are expected to call SetData, then
 * LateSetData; Dispose releases the close entry, the bindings and the base state, then reports to
 * the destroy callback.
 */
namespace RENSAREN.Client.UserInterface.ShopScene
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.Wrapper;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Client.Interfaces.UserInterface.Paging;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.LoadoutBackButtonPanel;
    using RENSAREN.Client.Interfaces.UserInterface.LoadoutBackgroundPanel;
    using RENSAREN.Client.Interfaces.UserInterface.ShopHardCurrencyButtonPanel;
    using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentActivePanel;
    using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentActiveBlackScreenPanel;
    using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentInfoPanel;
    using RENSAREN.Client.Interfaces.UserInterface.LoadoutFramePanel;
    using RENSAREN.Client.Interfaces.UserInterface.ScrollItemsPanel;
    using RENSAREN.Client.Interfaces.UserInterface.LoadoutTabBackgroundPanel;
    using ShopHardCurrencyButtonPanel;
    using ScrollItemsPanel;
    using LoadoutBackButtonPanel;
    using LoadoutBackgroundPanel;
    using LoadoutContentActivePanel;
    using LoadoutContentActiveBlackScreenPanel;
    using LoadoutContentInfoPanel;
    using LoadoutFramePanel;
    using LoadoutTabBackgroundPanel;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
    using RENSAREN.Client.Interfaces.UserInterface.ShopScene;
    using Dalvevio.Unity.NGUI.Internal;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.Client.UserInterface.Observables;


    /// <summary>
    /// Panels yields nine panels and Anchors eleven anchors; the two paging anchors have no entry
    /// in Panels because their panels come from AddPanel in LateSetData.
    /// </summary>
    public class ShopSceneLogic : ABaseUserInterfaceScene, IShopScene
    {
        public IAnchorWrapper Anchor_BackButton0
        {
            get;
            private set;
        }

        public IAnchorWrapper Anchor_Background1
        {
            get;
            private set;
        }

        public IAnchorWrapper Anchor_HardCurrencyButton2
        {
            get;
            private set;
        }

        public IAnchorWrapper Anchor_LoadoutContentActive3
        {
            get;
            private set;
        }

        public IAnchorWrapper Anchor_LoadoutContentBlackScreen4
        {
            get;
            private set;
        }

        public IAnchorWrapper Anchor_LoadoutContentInfo5
        {
            get;
            private set;
        }

        public IAnchorWrapper Anchor_LoadoutFrame6
        {
            get;
            private set;
        }

        /// <summary>
        /// Created empty in the constructor; LateSetData adds the left paging button panel here.
        /// </summary>
        public IAnchorWrapper Anchor_PagingButtonLeft7
        {
            get;
            private set;
        }

        /// <summary>
        /// Created empty in the constructor; LateSetData adds the right paging button panel here.
        /// </summary>
        public IAnchorWrapper Anchor_PagingButtonRight8
        {
            get;
            private set;
        }

        public IAnchorWrapper Anchor_ScrollItems9
        {
            get;
            private set;
        }

        public IAnchorWrapper Anchor_TabBackground10
        {
            get;
            private set;
        }

        public ILoadoutBackButtonPanel LoadoutBackButtonPanel
        {
            get;
            private set;
        }

        public ILoadoutBackgroundPanel LoadoutBackgroundPanel
        {
            get;
            private set;
        }

        public IShopHardCurrencyButtonPanel ShopHardCurrencyButtonPanel
        {
            get;
            private set;
        }

        public ILoadoutContentActivePanel LoadoutContentActivePanel
        {
            get;
            private set;
        }

        public ILoadoutContentActiveBlackScreenPanel LoadoutContentActiveBlackScreenPanel
        {
            get;
            private set;
        }

        public ILoadoutContentInfoPanel LoadoutContentInfoPanel
        {
            get;
            private set;
        }

        public ILoadoutFramePanel LoadoutFramePanel
        {
            get;
            private set;
        }

        public IScrollItemsPanel ScrollItemsPanel
        {
            get;
            private set;
        }

        public ILoadoutTabBackgroundPanel LoadoutTabBackgroundPanel
        {
            get;
            private set;
        }

		/// <summary>
		/// Yields the nine constructor panels in the order they were attached, reading each
		/// property at enumeration time; the paging panels from LateSetData are not included.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return LoadoutBackButtonPanel;
				yield return LoadoutBackgroundPanel;
				yield return ShopHardCurrencyButtonPanel;
				yield return LoadoutContentActivePanel;
				yield return LoadoutContentActiveBlackScreenPanel;
				yield return LoadoutContentInfoPanel;
				yield return LoadoutFramePanel;
				yield return ScrollItemsPanel;
				yield return LoadoutTabBackgroundPanel;
			}
		}
		/// <summary>
		/// Yields all eleven anchors in creation order, including both paging anchors whether or
		/// not LateSetData has filled them yet.
		/// </summary>
		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return Anchor_BackButton0;
				yield return Anchor_Background1;
				yield return Anchor_HardCurrencyButton2;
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
		/// <summary>
		/// Builds one default logic object per panel, each constructed with null, and hands them to
		/// the full constructor. On this path the loadout services, callbacks and UI context stay
		/// null; only the runtime constructor below sets them.
		/// </summary>
		public ShopSceneLogic(ILogicRoot logicRoot) : this(logicRoot, new LoadoutBackButtonPanelLogic(null), new LoadoutBackgroundPanelLogic(null), new ShopHardCurrencyButtonPanelLogic(null), new LoadoutContentActivePanelLogic(null), new LoadoutContentActiveBlackScreenPanelLogic(null), new LoadoutContentInfoPanelLogic(null), new LoadoutFramePanelLogic(null), new ScrollItemsPanelLogic(null), new LoadoutTabBackgroundPanelLogic(null))
        {
        }

        /// <summary>
        /// Initialized at the end of SetData and disposed in Dispose.
        /// </summary>
        readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// The same instance goes to LoadoutFramePanel.SetData and to SetupLoadoutActivePanel, so
        /// the frame and the active panel work on one shared selection.
        /// </summary>
        readonly IObservableVariable<IContentViewModel> mSelectedContent = new ObservableContentViewModel();

        /// <summary>
        /// These three flags are passed to both paging buttons and the scroll panel in LateSetData,
        /// so all three share one paging state; they start as false, false and true.
        /// </summary>
        IObservableVariable<bool> ChangeContentPrevious = new ObservableBool(false);
        IObservableVariable<bool> ChangeContentNext = new ObservableBool(false);
        IObservableVariable<bool> PagingButtonsEnabled = new ObservableBool(true);

        /// <summary>
        /// Each panel argument must be non-null, because its Position is read and written right
        /// after attaching. For each panel the steps run in the same order: create the anchor,
        /// store the panel, attach it, then reset its depth. The anchor has to exist before
        /// AttachPanelToAnchor can use it.
        /// </summary>
        public ShopSceneLogic(ILogicRoot logicRoot, ILoadoutBackButtonPanel loadoutbackbuttonpanel, ILoadoutBackgroundPanel loadoutbackgroundpanel, IShopHardCurrencyButtonPanel shophardcurrencybuttonpanel, ILoadoutContentActivePanel loadoutcontentactivepanel, ILoadoutContentActiveBlackScreenPanel loadoutcontentactiveblackscreenpanel, ILoadoutContentInfoPanel loadoutcontentinfopanel, ILoadoutFramePanel loadoutframepanel, IScrollItemsPanel scrollitemspanel, ILoadoutTabBackgroundPanel loadouttabbackgroundpanel) : base(logicRoot)
        {
            // Top-side anchor with offset (-468, -35); the hard currency anchor below uses the
            // same x of -468 on the Bottom side.
            Anchor_BackButton0 = logicRoot.CreateAnchor("Anchor_BackButton0", UIAnchor.Side.Top, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(-468.0f, -35.0f), null, 0.0f);
            this.LoadoutBackButtonPanel = loadoutbackbuttonpanel;
            logicRoot.AttachPanelToAnchor(this.LoadoutBackButtonPanel, Anchor_BackButton0);
            // Keeps the x and y that attaching produced and sets z to 0; every panel gets the same
            // reset, so all nine sit at depth 0.
            this.LoadoutBackButtonPanel.Position = new UnityEngine.Vector3(this.LoadoutBackButtonPanel.Position.x, this.LoadoutBackButtonPanel.Position.y, 0);
            Anchor_Background1 = logicRoot.CreateAnchor("Anchor_Background1", UIAnchor.Side.Center, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(0.0f, 0.0f), null, 0.0f);
            this.LoadoutBackgroundPanel = loadoutbackgroundpanel;
            logicRoot.AttachPanelToAnchor(this.LoadoutBackgroundPanel, Anchor_Background1);
            this.LoadoutBackgroundPanel.Position = new UnityEngine.Vector3(this.LoadoutBackgroundPanel.Position.x, this.LoadoutBackgroundPanel.Position.y, 0);
            Anchor_HardCurrencyButton2 = logicRoot.CreateAnchor("Anchor_HardCurrencyButton2", UIAnchor.Side.Bottom, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(-468.0f, 96.0f), null, 0.0f);
            this.ShopHardCurrencyButtonPanel = shophardcurrencybuttonpanel;
            logicRoot.AttachPanelToAnchor(this.ShopHardCurrencyButtonPanel, Anchor_HardCurrencyButton2);
            this.ShopHardCurrencyButtonPanel.Position = new UnityEngine.Vector3(this.ShopHardCurrencyButtonPanel.Position.x, this.ShopHardCurrencyButtonPanel.Position.y, 0);
            Anchor_LoadoutContentActive3 = logicRoot.CreateAnchor("Anchor_LoadoutContentActive3", UIAnchor.Side.Center, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(-201.0f, 30.0f), null, 0.0f);
            this.LoadoutContentActivePanel = loadoutcontentactivepanel;
            logicRoot.AttachPanelToAnchor(this.LoadoutContentActivePanel, Anchor_LoadoutContentActive3);
            this.LoadoutContentActivePanel.Position = new UnityEngine.Vector3(this.LoadoutContentActivePanel.Position.x, this.LoadoutContentActivePanel.Position.y, 0);
            Anchor_LoadoutContentBlackScreen4 = logicRoot.CreateAnchor("Anchor_LoadoutContentBlackScreen4", UIAnchor.Side.Center, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(0.0f, 0.0f), null, 0.0f);
            this.LoadoutContentActiveBlackScreenPanel = loadoutcontentactiveblackscreenpanel;
            logicRoot.AttachPanelToAnchor(this.LoadoutContentActiveBlackScreenPanel, Anchor_LoadoutContentBlackScreen4);
            this.LoadoutContentActiveBlackScreenPanel.Position = new UnityEngine.Vector3(this.LoadoutContentActiveBlackScreenPanel.Position.x, this.LoadoutContentActiveBlackScreenPanel.Position.y, 0);
            Anchor_LoadoutContentInfo5 = logicRoot.CreateAnchor("Anchor_LoadoutContentInfo5", UIAnchor.Side.Center, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(130.0f, 32.0f), null, 0.0f);
            this.LoadoutContentInfoPanel = loadoutcontentinfopanel;
            logicRoot.AttachPanelToAnchor(this.LoadoutContentInfoPanel, Anchor_LoadoutContentInfo5);
            this.LoadoutContentInfoPanel.Position = new UnityEngine.Vector3(this.LoadoutContentInfoPanel.Position.x, this.LoadoutContentInfoPanel.Position.y, 0);
            Anchor_LoadoutFrame6 = logicRoot.CreateAnchor("Anchor_LoadoutFrame6", UIAnchor.Side.Center, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(0.0f, 0.0f), null, 0.0f);
            this.LoadoutFramePanel = loadoutframepanel;
            logicRoot.AttachPanelToAnchor(this.LoadoutFramePanel, Anchor_LoadoutFrame6);
            this.LoadoutFramePanel.Position = new UnityEngine.Vector3(this.LoadoutFramePanel.Position.x, this.LoadoutFramePanel.Position.y, 0);
            // Both paging anchors use y 18, with x -400 on the left and 487 on the right, and get
            // no panel here.
            Anchor_PagingButtonLeft7 = logicRoot.CreateAnchor("Anchor_PagingButtonLeft7", UIAnchor.Side.Center, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(-400.0f, 18.0f), null, 0.0f);
            Anchor_PagingButtonRight8 = logicRoot.CreateAnchor("Anchor_PagingButtonRight8", UIAnchor.Side.Center, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(487.0f, 18.0f), null, 0.0f);
            Anchor_ScrollItems9 = logicRoot.CreateAnchor("Anchor_ScrollItems9", UIAnchor.Side.Center, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(0.0f, 20.0f), null, 0.0f);
            this.ScrollItemsPanel = scrollitemspanel;
            logicRoot.AttachPanelToAnchor(this.ScrollItemsPanel, Anchor_ScrollItems9);
            this.ScrollItemsPanel.Position = new UnityEngine.Vector3(this.ScrollItemsPanel.Position.x, this.ScrollItemsPanel.Position.y, 0);
            Anchor_TabBackground10 = logicRoot.CreateAnchor("Anchor_TabBackground10", UIAnchor.Side.Center, new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(0.0f, 0.0f), null, 0.0f);
            this.LoadoutTabBackgroundPanel = loadouttabbackgroundpanel;
            logicRoot.AttachPanelToAnchor(this.LoadoutTabBackgroundPanel, Anchor_TabBackground10);
            this.LoadoutTabBackgroundPanel.Position = new UnityEngine.Vector3(this.LoadoutTabBackgroundPanel.Position.x, this.LoadoutTabBackgroundPanel.Position.y, 0);
            // Runs only after all nine panels are attached; its body is empty.
            InitializeLogic();
        }

        /// <summary>
        /// The chained one-argument constructor runs completely first, so anchors and panels
        /// already exist when the services and callbacks below are stored. Nothing in that chain
        /// can use mUiContext, because it is still null at that point.
        /// </summary>
        public ShopSceneLogic(ILogicRoot logicRoot, ILoadoutManagmentService characterLoadoutManagment, ILoadoutManagmentService shipLoadoutManagment, ILoadoutManagmentService shellLoadoutManagment, Action<IShopScene> onDestroy, Action openHardCurrencyShop, IUIContext uiContext) : this(logicRoot)
        {
            mOnDestroy = onDestroy;
            mOpenHardCurrencyShop = openHardCurrencyShop;
            mUiContext = uiContext;
            mCharacterLoadoutManagment = characterLoadoutManagment;
            mShipLoadoutManagment = shipLoadoutManagment;
            mShellLoadoutManagment = shellLoadoutManagment;
        }

        readonly ILoadoutManagmentService mCharacterLoadoutManagment;
        readonly ILoadoutManagmentService mShipLoadoutManagment;
        readonly ILoadoutManagmentService mShellLoadoutManagment;
        readonly Action<IShopScene> mOnDestroy;
        readonly Action mOpenHardCurrencyShop;
        readonly IUIContext mUiContext;
        /// <summary>
        /// Created in SetData. Dispose disposes it and sets it to null, so a second Dispose skips
        /// it.
        /// </summary>
        IUserHistoryEntry mUserInputAction;

        /// <summary>
        /// Used both by the back button and by the input-history entry; disposing also calls
        /// mOnDestroy when it is set.
        /// </summary>
        void CloseWindow()
        {
            Dispose();
        }
		
		/// <summary>
		/// The loadout panels in shop mode: the back button and back input close the shop, back
		/// input only while the frame is not animating. Content picked in the frame shows in the
		/// active panel, which buys with the given balances; the shop is no loadout, so the
		/// active panel offers no equipping.
		/// </summary>
		public void SetData(IPagingViewModel<IContentViewModel> pagingViewModel, IContentViewModelPool contentViewModelPool, IBalanceViewModels balanceViewModels)
		{
			// The condition lambda reads IsShowHideAnimating.Value each time it is evaluated. Back
			// input therefore closes the shop only while the frame panel is not in a show or hide
			// animation.
			mUserInputAction = mUiContext.UserInputHistory.CreateEntry(CloseWindow, () => !LoadoutFramePanel.IsShowHideAnimating.Value, "ShopScene.Close");
			LoadoutBackButtonPanel.SetData(CloseWindow, mUiContext);
			LoadoutBackgroundPanel.SetData(mUiContext);
			LoadoutTabBackgroundPanel.SetData(mUiContext);
			ShopHardCurrencyButtonPanel.SetData(mOpenHardCurrencyShop, mUiContext);
			// The frame receives the scroll panel's layout grid, all three loadout services, the
			// shared selection and both content panels, which makes it the hub between selection
			// and display.
			LoadoutFramePanel.SetData(ScrollItemsPanel.LayoutGrid, mCharacterLoadoutManagment, mShipLoadoutManagment, mShellLoadoutManagment, mSelectedContent, pagingViewModel, contentViewModelPool, LoadoutContentActivePanel, LoadoutContentInfoPanel, mUiContext);
			// Only the character loadout service is passed to the active panel, together with the
			// balances; the false argument is the non-loadout flag.
			this.SetupLoadoutActivePanel(LoadoutContentActivePanel, LoadoutContentActiveBlackScreenPanel, mSelectedContent, LoadoutContentInfoPanel, false, mCharacterLoadoutManagment, balanceViewModels, mUiContext);
			// Runs after every panel's SetData, so it comes after all panels are wired.
			mBindings.Initialize();
		}

		/// <summary>
		/// Must follow construction through the runtime constructor, because mUiContext is passed
		/// on. Two new paging button panels are built with null and added to the reserved paging
		/// anchors.
		/// </summary>
		public void LateSetData(IPagingViewModel<IContentViewModel> pagingViewModel)
		{
		    var leftPagingButtonPanel = new LoadoutPagingButtonPanel.LoadoutPagingButtonPanelLogic(null);
		    var rightPagingButtonPanel = new LoadoutPagingButtonPanel.LoadoutPagingButtonPanelLogic(null);
            AddPanel(leftPagingButtonPanel, Anchor_PagingButtonLeft7);
			AddPanel(rightPagingButtonPanel, Anchor_PagingButtonRight8);
			// The bool picks the side: false for the left button, true for the right. Both buttons
			// receive the same three observables and paging model.
			leftPagingButtonPanel.SetData<IContentViewModel>(pagingViewModel, false, PagingButtonsEnabled, ChangeContentPrevious, ChangeContentNext, mUiContext);
			rightPagingButtonPanel.SetData<IContentViewModel>(pagingViewModel, true, PagingButtonsEnabled, ChangeContentPrevious, ChangeContentNext, mUiContext);
			// The scroll panel shares the same flags as the buttons, so paging through either one
			// goes through the same observables.
			ScrollItemsPanel.SetData<IContentViewModel>(pagingViewModel, PagingButtonsEnabled, ChangeContentPrevious, ChangeContentNext, mUiContext);
			
		}

        /// <summary>
        /// Order matters: the input-history entry is released first so back input can no longer
        /// trigger CloseWindow, then bindings, then the base scene, and the destroy callback comes
        /// last.
        /// </summary>
        public override void Dispose()
		{
			if (null != mUserInputAction)
			{
				mUserInputAction.Dispose();
				mUserInputAction = null;
			}

            mBindings.Dispose();
            base.Dispose();

            // mOnDestroy is set only by the runtime constructor; with the other constructors it is
            // null and this call is skipped.
            if (mOnDestroy != null) mOnDestroy(this);
		}
		/// <summary>
		/// Empty; called once, at the end of the full constructor.
		/// </summary>
		void InitializeLogic()
		{

		}

        /// <summary>
        /// Visibility is set after base.Show, so the payment config's ShowHcShop value is the one
        /// the hard currency button keeps once the scene is shown. This needs mUiContext, so it
        /// only works on a scene built through the runtime constructor.
        /// </summary>
        public override void Show()
        {
            base.Show();
            ShopHardCurrencyButtonPanel.Visible = mUiContext.PaymentModelConfig.ShowHcShop;
        }
    }
}
