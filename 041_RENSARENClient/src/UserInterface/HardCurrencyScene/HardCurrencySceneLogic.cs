/*
 * Builds a scene that stacks three panels (a black screen, the hard-currency window and a
 * scrolling hard-currency list) on anchors created from the logic root, then connects them to a
 * shop view model. Every constructor path ends in the four-panel constructor. The one-argument
 * form creates each panel with a null asset bundle, and the three-argument form adds the dispose
 * action and UI context after the panels exist. SetData must follow construction. It passes the
 * close callback and context to the window and the view model to the scroll panel, and it
 * registers a user input history entry that uses the same close path. Dispose releases that entry
 * and removes the dispose action from Hidden.
 */
namespace RENSAREN.Client.UserInterface.HardCurrencyScene
{
    using System;

    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL2;
    using RENSAREN.Client.Interfaces.UserInterface.HardCurrencyScene;
    using RENSAREN.Client.Interfaces.UserInterface.HardCurrencyWindowPanel;
    using RENSAREN.Client.Interfaces.UserInterface.ScrollHardCurrencyPanel;
    using RENSAREN.Client.UserInterface.BlackScreenPanelL2;
    using RENSAREN.Client.UserInterface.HardCurrencyWindowPanel;
    using RENSAREN.Client.UserInterface.ScrollHardCurrencyPanel;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency;

    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.Wrapper;

    using UnityEngine;

    public class HardCurrencySceneLogic : ABaseUserInterfaceScene, IHardCurrencyScene
    {
        #region Section: Fields

        /// <summary>
        /// Subscribed to Hidden by SetData and removed again in Dispose; stays null when the scene
        /// is built without the three-argument constructor.
        /// </summary>
        private readonly Action mDisposeAction;
        /// <summary>
        /// Only the three-argument constructor assigns this, and SetData passes it to both panels
        /// and reads its UserInputHistory, so SetData depends on that constructor.
        /// </summary>
        private readonly IUIContext mUiContext;
        /// <summary>
        /// Null until SetData creates it; Dispose disposes it and sets it back to null.
        /// </summary>
        private IUserHistoryEntry mUserInputAction;

        #endregion

        #region Section: Constructors

        /// <summary>
        /// Creates one default panel of each kind, each given a null asset bundle, and hands them
        /// to the full constructor.
        /// </summary>
        public HardCurrencySceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new BlackScreenPanelL2Logic(null), new HardCurrencyWindowPanelLogic(null), new ScrollHardCurrencyPanelLogic(null))
        {
        }

        public HardCurrencySceneLogic(ILogicRoot logicRoot, IBlackScreenPanelL2 blackscreenpanell2, IHardCurrencyWindowPanel hardcurrencywindowpanel, IScrollHardCurrencyPanel scrollhardcurrencypanel)
            : base(logicRoot)
        {
            // Each panel goes through the same three steps: create its anchor, attach the panel to
            // it, then set the panel's z to 0 while keeping its x and y. The window uses the
            // bottom side and the other two use the center, all with zero offsets.
            Anchor_BlackScreen0 = logicRoot.CreateAnchor("Anchor_BlackScreen0", UIAnchor.Side.Center, Vector2.zero, Vector2.zero, null, 0f);
            BlackScreenPanelL2 = blackscreenpanell2;
            logicRoot.AttachPanelToAnchor(BlackScreenPanelL2, Anchor_BlackScreen0);
            BlackScreenPanelL2.Position = new Vector3(BlackScreenPanelL2.Position.x, BlackScreenPanelL2.Position.y, 0.0f);

            Anchor_HardCurrencyWindow1 = logicRoot.CreateAnchor("Anchor_HardCurrencyWindow1", UIAnchor.Side.Bottom, Vector2.zero, Vector2.zero, null, 0f);
            HardCurrencyWindowPanel = hardcurrencywindowpanel;
            logicRoot.AttachPanelToAnchor(HardCurrencyWindowPanel, Anchor_HardCurrencyWindow1);
            HardCurrencyWindowPanel.Position = new Vector3(HardCurrencyWindowPanel.Position.x, HardCurrencyWindowPanel.Position.y, 0.0f);

            Anchor_ScrollHardCurrency2 = logicRoot.CreateAnchor("Anchor_ScrollHardCurrency2", UIAnchor.Side.Center, Vector2.zero, Vector2.zero, null, 0f);
            ScrollHardCurrencyPanel = scrollhardcurrencypanel;
            logicRoot.AttachPanelToAnchor(ScrollHardCurrencyPanel, Anchor_ScrollHardCurrency2);
            ScrollHardCurrencyPanel.Position = new Vector3(ScrollHardCurrencyPanel.Position.x, ScrollHardCurrencyPanel.Position.y, 0.0f);
            // Runs only after all three panels are attached; its body is empty.
            InitializeLogic();
        }

        public HardCurrencySceneLogic(ILogicRoot logicRoot, Action disposeAction, IUIContext uiContext)
            : this(logicRoot)
        {
            // The chained constructor has already built and attached the panels and run
            // InitializeLogic, so these two fields are only set after that work is done.
            mDisposeAction = disposeAction;
            mUiContext = uiContext;
        }

        #endregion

        #region Section: Interface Implementations

        #region Subsection: Implementation of ABaseUserInterfaceScene

        /// <summary>
        /// Yields the panels in the order they were attached; as an iterator it reads the
        /// properties when enumerated, not when the getter is called.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return BlackScreenPanelL2;
                yield return HardCurrencyWindowPanel;
                yield return ScrollHardCurrencyPanel;
            }
        }

        /// <summary>
        /// Uses the same order as Panels, so the nth anchor is the one the nth panel was attached
        /// to.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_BlackScreen0;
                yield return Anchor_HardCurrencyWindow1;
                yield return Anchor_ScrollHardCurrency2;
            }
        }

        #endregion

        #endregion

        #region Section: Properties

        public IAnchorWrapper Anchor_BlackScreen0 { get; private set; }
        public IAnchorWrapper Anchor_HardCurrencyWindow1 { get; private set; }
        public IAnchorWrapper Anchor_ScrollHardCurrency2 { get; private set; }

        public IBlackScreenPanelL2 BlackScreenPanelL2 { get; private set; }

        public IHardCurrencyWindowPanel HardCurrencyWindowPanel { get; private set; }

        public IScrollHardCurrencyPanel ScrollHardCurrencyPanel { get; private set; }

        #endregion

        #region Section: Methods

        private void InitializeLogic()
        {
        }

        /// <summary>
        /// The window's close button and the back input both hide the scene; hiding runs the
        /// dispose action given to the constructor. The balance display comes to the front over
        /// the shop while it is open.
        /// </summary>
        public void SetData(IHardCurrencyShopViewModel viewModel, IBalanceViewModels balanceViewModels)
        {
            // Subscribed before any panel gets data, so the dispose action and the balance
            // display's MoveToBack are both attached to Hidden.
            Hidden += mDisposeAction;
            Hidden += balanceViewModels.MoveToBack;
            // The balance display comes forward now and is only sent back through the Hidden
            // subscription above.
            balanceViewModels.MoveToFront();

            // The cancel button and the history entry below both route to CloseScene, so either
            // one closes the scene the same way.
            HardCurrencyWindowPanel.SetData(CloseScene, mUiContext);
            ScrollHardCurrencyPanel.SetData(viewModel, mUiContext);

            // The condition passed here returns true on every call; the entry is kept so Dispose
            // can release it.
            mUserInputAction = mUiContext.UserInputHistory.CreateEntry(CloseScene, () => true, "HardCurrencyScene.Close");
        }

        #region Subsection: EventHandling

        private void CloseScene()
        {
            // This is the single close path shared by the cancel button and the user input history
            // entry.
            Hide();
        }

        #endregion

        #endregion

        #region Section: IDisposable Implementation
        
        public override void Dispose()
        {
            // The null check lets Dispose run before SetData, or a second time, without touching
            // an entry that was already released.
            if (mUserInputAction != null)
            {
                mUserInputAction.Dispose();
                mUserInputAction = null;
            }
            // Removed before base disposal, so the dispose action is no longer attached to Hidden
            // afterwards.
            Hidden -= mDisposeAction;
            base.Dispose();
            }

        #endregion
        }
}
