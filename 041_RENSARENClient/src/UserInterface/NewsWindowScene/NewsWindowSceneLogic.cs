/*
 * Builds the news screen from a black-screen panel and the news window panel, each on its own
 * centred anchor, and runs it until the user closes it. After construction, SetData fills the news
 * panel from a view model, registers a close entry in the user input history and binds the button.
 * Closing through either the button or the history entry hides the scene, disposes it and then
 * calls the caller's close callback. Dispose releases the bindings, then the history entry, then
 * the base scene.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.NewsWindowPanel;
using RENSAREN.Client.Interfaces.UserInterface.NewsWindowScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using RENSAREN.Client.UserInterface.BlackScreenPanel;
using RENSAREN.Client.UserInterface.NewsWindowPanel;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.NewsWindowScene
{
    public class NewsWindowSceneLogic : ABaseUserInterfaceScene, INewsWindowScene
    {
        public IAnchorWrapper _Anchor_BlackScreen0 { get; private set; }
        public IAnchorWrapper _Anchor_NewsWindow1 { get; private set; }
        public IBlackScreenPanel BlackScreenPanel { get; private set; }
        public INewsWindowPanel NewsWindowPanel { get; private set; }

        /// <summary>
        /// Yields the panels in creation order, black screen first, so the nth panel here is the
        /// one attached to the nth anchor in Anchors.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return BlackScreenPanel;
                yield return NewsWindowPanel;
            }
        }
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return _Anchor_BlackScreen0;
                yield return _Anchor_NewsWindow1;
            }
        }
        
        /// <summary>
        /// Creates both panels with a null asset bundle and hands them to the main constructor.
        /// </summary>
        public NewsWindowSceneLogic(ILogicRoot logicRoot) :
            this(
            logicRoot,
            new BlackScreenPanelLogic(null),
            new NewsWindowPanelLogic(null)
            )
        {
        }

        private Action mOnCloseCallback;
        private readonly BindingRepository mBindings = new BindingRepository();
        private IUserHistoryEntry mUserInputHistoryEntry;

        /// <summary>
        /// For each panel in turn, creates a centred anchor, attaches the panel to it, then resets
        /// the panel's z to 0 while keeping x and y. The black screen is set up before the news
        /// window.
        /// </summary>
        public NewsWindowSceneLogic(ILogicRoot logicRoot, IBlackScreenPanel blackscreenpanel, INewsWindowPanel newswindowpanel) : base(logicRoot)
        {

            _Anchor_BlackScreen0 = logicRoot.CreateAnchor("_Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null);
            BlackScreenPanel = blackscreenpanel;
            logicRoot.AttachPanelToAnchor(BlackScreenPanel, _Anchor_BlackScreen0);
            BlackScreenPanel.Position = new Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0f);
            _Anchor_NewsWindow1 = logicRoot.CreateAnchor("_Anchor_NewsWindow1", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null);
            NewsWindowPanel = newswindowpanel;
            logicRoot.AttachPanelToAnchor(NewsWindowPanel, _Anchor_NewsWindow1);
            NewsWindowPanel.Position = new Vector3(NewsWindowPanel.Position.x, NewsWindowPanel.Position.y, 0f);
            InitializeLogic();
        }

        public override void Dispose()
        {
            mBindings.Dispose();

            // The entry exists only after SetData has run, so a scene disposed without data skips
            // it.
            if(mUserInputHistoryEntry != null) mUserInputHistoryEntry.Dispose();

            base.Dispose();
        }

        private void InitializeLogic()
        {
        }

        /// <summary>
        /// Call after construction. Both groups are hidden first, then the texture and button are
        /// set up, and the news group is shown with the loading group still hidden.
        /// mBindings.Initialize runs last, after the click binding has been registered.
        /// </summary>
        public void SetData(INewsWindowViewModel viewModel, Action onCloseCallback, IUIContext uiContext)
        {
            mOnCloseCallback = onCloseCallback;
            
            // The history entry and the button click both lead to HideAndDispose; the entry's
            // predicate always returns true.
            mUserInputHistoryEntry = uiContext.UserInputHistory.CreateEntry(HideAndDispose, () => true, "NewsScreen.Close");

            NewsWindowPanel.NewsGroup.Visible = false;
            NewsWindowPanel.LoadingGroup.Visible = false;

            mBindings.Click(NewsWindowPanel.Button, HideAndDispose);
            NewsWindowPanel.News.Texture = viewModel.Texture;
            NewsWindowPanel.News.Transparency = true;

            NewsWindowPanel.NewsGroup.Visible = true;
            NewsWindowPanel.LoadingGroup.Visible = false;

            NewsWindowPanel.Button.Text = LocalizationManager.Instance.TranslateText("NewsScreen_ContinueMessage");

            mBindings.Initialize();
        }

        private void HideAndDispose()
        {
            // The combined delegate runs Dispose first and then the close callback; if
            // mOnCloseCallback is null, only Dispose runs.
            this.HideAndExecute(Dispose + mOnCloseCallback);
        }

    }
}
