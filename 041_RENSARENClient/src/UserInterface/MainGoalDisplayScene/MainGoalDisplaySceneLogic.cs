/*
 * Composes a goal display scene from three panels: a black backdrop, a title and the goal window,
 * each attached to its own anchor on the logic root. SetData gives the view model to the title and
 * window panels. It also shares one claiming flag and one close callback between the window and
 * the backdrop, so either panel can hide the scene. When Hidden fires, any held user history entry
 * is disposed and cleared.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayScene;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayWindowPanel;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalTitlePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.BlackScreenPanel;
using RENSAREN.Client.UserInterface.MainGoalDisplayWindowPanel;
using RENSAREN.Client.UserInterface.MainGoalTitlePanel;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.MainGoalDisplayScene
{
    public class MainGoalDisplaySceneLogic : ABaseUserInterfaceScene, IMainGoalDisplayScene
    {
        /// <summary>
        /// Created once with the scene and passed by reference to both the window and the backdrop,
        /// so both observe the same claiming state.
        /// </summary>
        private readonly IObservableVariable<bool> mIsClaiming = new ObservableBool();
        private IUIContext mUiContext;
        private IUserHistoryEntry mUserInputAction;

        public IAnchorWrapper Anchor_BlackScreen0 { get; private set; }

        public IAnchorWrapper Anchor_MainGoalTitle1 { get; private set; }

        public IAnchorWrapper Anchor_MainGoalWindow2 { get; private set; }

        public IBlackScreenPanel BlackScreenPanel { get; private set; }

        public IMainGoalTitlePanel MainGoalTitlePanel { get; private set; }

        public IMainGoalDisplayWindowPanel MainGoalDisplayWindowPanel { get; private set; }

        /// <summary>
        /// Yields the panels in the same order as Anchors yields their anchors: backdrop, title,
        /// window.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return BlackScreenPanel;
                yield return MainGoalTitlePanel;
                yield return MainGoalDisplayWindowPanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_BlackScreen0;
                yield return Anchor_MainGoalTitle1;
                yield return Anchor_MainGoalWindow2;
            }
        }

        /// <summary>
        /// Creates the default panel logic objects with a null asset bundle and passes all setup to
        /// the constructor below.
        /// </summary>
        public MainGoalDisplaySceneLogic(ILogicRoot logicRoot)
            : this(
                logicRoot,
                new BlackScreenPanelLogic(null),
                new MainGoalTitlePanelLogic(null),
                new MainGoalDisplayWindowPanelLogic(null))
        {
        }

        public MainGoalDisplaySceneLogic(
            ILogicRoot logicRoot,
            IBlackScreenPanel blackscreenpanel,
            IMainGoalTitlePanel maingoaltitlepanel,
            IMainGoalDisplayWindowPanel maingoaldisplaywindowpanel)
            : base(logicRoot)
        {
            // Each panel follows the same order: create a named anchor with zero offsets, store
            // the panel, attach it, then set its z to 0 while keeping x and y. The backdrop
            // anchors to the center.
            Anchor_BlackScreen0 = logicRoot.CreateAnchor("Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
            BlackScreenPanel = blackscreenpanel;
            logicRoot.AttachPanelToAnchor(BlackScreenPanel, Anchor_BlackScreen0);
            BlackScreenPanel.Position = new Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0);

            // The title and the window both anchor to the top side.
            Anchor_MainGoalTitle1 = logicRoot.CreateAnchor("Anchor_MainGoalTitle1", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
            MainGoalTitlePanel = maingoaltitlepanel;
            logicRoot.AttachPanelToAnchor(MainGoalTitlePanel, Anchor_MainGoalTitle1);
            MainGoalTitlePanel.Position = new Vector3(MainGoalTitlePanel.Position.x, MainGoalTitlePanel.Position.y, 0);

            Anchor_MainGoalWindow2 = logicRoot.CreateAnchor("Anchor_MainGoalWindow2", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
            MainGoalDisplayWindowPanel = maingoaldisplaywindowpanel;
            logicRoot.AttachPanelToAnchor(MainGoalDisplayWindowPanel, Anchor_MainGoalWindow2);
            MainGoalDisplayWindowPanel.Position = new Vector3(MainGoalDisplayWindowPanel.Position.x, MainGoalDisplayWindowPanel.Position.y, 0);

            // Running this in the constructor registers the Hidden handler once per scene
            // instance, before SetData.
            InitializeLogic();
        }

        private void InitializeLogic()
        {
            Hidden += OnAllWindowsHidden;
        }

        private void OnAllWindowsHidden()
        {
            // Clearing the field after Dispose means a second Hidden event does nothing, so the
            // entry is disposed at most once.
            if (mUserInputAction != null)
            {
                mUserInputAction.Dispose();
                mUserInputAction = null;
            }
        }

        public void SetData(
            IMainGoalDisplayViewModel mainGoalDisplayViewModel,
            IUIContext uiContext)
        {
            mUiContext = uiContext;

            MainGoalTitlePanel.SetData(mainGoalDisplayViewModel, uiContext);
            // CloseScreen is passed as a delegate, so the window can hide the whole scene, not
            // only itself.
            MainGoalDisplayWindowPanel.SetData(mainGoalDisplayViewModel, mIsClaiming, CloseScreen, uiContext);
            // The backdrop gets the same close callback and claiming flag, plus a reference to the
            // window panel.
            BlackScreenPanel.SetData(CloseScreen, MainGoalDisplayWindowPanel, mIsClaiming);

        }

        /// <summary>
        /// The single close path handed to both panels.
        /// </summary>
        private void CloseScreen()
        {
            Hide();
        }
    }
}
