/*
 * Composes the survival-mode launcher screen from five panels, each attached to its own anchor on
 * the logic root, and wires them together once data arrives. The short constructor builds default
 * panel instances and forwards them to the full constructor, which also accepts any
 * implementations of the panel interfaces. SetData must run after construction. It hands each
 * panel its view model and callbacks, passes the scroll panel's draggable area to the background
 * dragger and the scroll bar to the scroll panel, and registers a close action in the user input
 * history. Dispose releases that history entry before the base class disposes.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using System.Collections.Generic;
using U = UnityEngine;
namespace RENSAREN.Client.UserInterface.SurvivalModeLauncherScene
{
    public class SurvivalModeLauncherSceneLogic : ABaseUserInterfaceScene, RENSAREN.Client.Interfaces.UserInterface.SurvivalModeLauncherScene.ISurvivalModeLauncherScene
    {
        /// <summary>
        /// Stays null until SetData pushes an entry onto the user input history, and is set back to
        /// null by Dispose.
        /// </summary>
        private RENSAREN.Client.Interfaces.UserInterface.IUserHistoryEntry mUserInputAction;
        /// <summary>
        /// Each anchor property belongs to the panel at the same position in Panels. The numeric
        /// suffix gives its position in the Anchors sequence.
        /// </summary>
        public IAnchorWrapper Anchor_BlackScreen0 { get; private set; }
        public IAnchorWrapper Anchor_LeagueLauncherBackgroundDragger1 { get; private set; }
        public IAnchorWrapper Anchor_LeagueLauncherDialog2 { get; private set; }
        public IAnchorWrapper Anchor_ScrollLeagueLauncher3 { get; private set; }
        public IAnchorWrapper Anchor_ScrollLeagueLauncherScrollBar4 { get; private set; }
        public RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel.IBlackScreenPanel BlackScreenPanel { get; private set; }
        public RENSAREN.Client.Interfaces.UserInterface.LeagueLauncherBackgroundDraggerPanel.ILeagueLauncherBackgroundDraggerPanel LeagueLauncherBackgroundDraggerPanel { get; private set; }
        public RENSAREN.Client.Interfaces.UserInterface.SurvivalModeLauncherDialogPanel.ISurvivalModeLauncherDialogPanel SurvivalModeLauncherDialogPanel { get; private set; }
        public RENSAREN.Client.Interfaces.UserInterface.ScrollLeagueLauncherPanel.IScrollLeagueLauncherPanel ScrollLeagueLauncherPanel { get; private set; }
        public RENSAREN.Client.Interfaces.UserInterface.ScrollLeagueLauncherScrollBarPanel.IScrollLeagueLauncherScrollBarPanel ScrollLeagueLauncherScrollBarPanel { get; private set; }
        /// <summary>
        /// This method has no body and runs as the last step of the full constructor.
        /// </summary>
        private void InitializeLogic()
        {
        }

        /// <summary>
        /// Yields lazily, so each enumeration reads the properties as they are at that moment. The
        /// order matches Anchors, so the i-th panel pairs with the i-th anchor.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return BlackScreenPanel;
                yield return LeagueLauncherBackgroundDraggerPanel;
                yield return SurvivalModeLauncherDialogPanel;
                yield return ScrollLeagueLauncherPanel;
                yield return ScrollLeagueLauncherScrollBarPanel;
            }
        }

        /// <summary>
        /// Same order as Panels: index 0 is the black screen anchor and index 4 is the scroll bar
        /// anchor.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_BlackScreen0;
                yield return Anchor_LeagueLauncherBackgroundDragger1;
                yield return Anchor_LeagueLauncherDialog2;
                yield return Anchor_ScrollLeagueLauncher3;
                yield return Anchor_ScrollLeagueLauncherScrollBar4;
            }
        }

        /// <summary>
        /// Creates each concrete panel with null as its only argument and forwards it to the full
        /// constructor.
        /// </summary>
        public SurvivalModeLauncherSceneLogic(ILogicRoot logicRoot) : this(logicRoot,
                        new RENSAREN.Client.UserInterface.BlackScreenPanel.BlackScreenPanelLogic(null),
                        new RENSAREN.Client.UserInterface.LeagueLauncherBackgroundDraggerPanel.LeagueLauncherBackgroundDraggerPanelLogic(null),
                        new RENSAREN.Client.UserInterface.SurvivalModeLauncherDialogPanel.SurvivalModeLauncherDialogPanelLogic(null),
                        new RENSAREN.Client.UserInterface.ScrollLeagueLauncherPanel.ScrollLeagueLauncherPanelLogic(null),
                        new RENSAREN.Client.UserInterface.ScrollLeagueLauncherScrollBarPanel.ScrollLeagueLauncherScrollBarPanelLogic(null)
                        )
        {
        }

        /// <summary>
        /// All five panels follow the same steps: create an anchor (name, side, two vectors, null,
        /// 0), store the panel, attach it to the anchor, then rebuild its position with the same x
        /// and y and z set to 0.
        /// </summary>
        public SurvivalModeLauncherSceneLogic(ILogicRoot logicRoot, RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel.IBlackScreenPanel blackscreenpanel, RENSAREN.Client.Interfaces.UserInterface.LeagueLauncherBackgroundDraggerPanel.ILeagueLauncherBackgroundDraggerPanel leaguelauncherbackgrounddraggerpanel, RENSAREN.Client.Interfaces.UserInterface.SurvivalModeLauncherDialogPanel.ISurvivalModeLauncherDialogPanel survivalmodelauncherdialogpanel, RENSAREN.Client.Interfaces.UserInterface.ScrollLeagueLauncherPanel.IScrollLeagueLauncherPanel scrollleaguelauncherpanel, RENSAREN.Client.Interfaces.UserInterface.ScrollLeagueLauncherScrollBarPanel.IScrollLeagueLauncherScrollBarPanel scrollleaguelauncherscrollbarpanel) : base(logicRoot)
        {
            // The black screen is anchored to the Center side, with both vectors at zero.
            Anchor_BlackScreen0 = logicRoot.CreateAnchor("Anchor_BlackScreen0", UIAnchor.Side.Center, new U.Vector2(0f, 0f), new U.Vector2(0f, 0f), null, 0f);
            BlackScreenPanel = blackscreenpanel;
            logicRoot.AttachPanelToAnchor(BlackScreenPanel, Anchor_BlackScreen0);
            BlackScreenPanel.Position = new U.Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0);

            // The remaining anchors use the Top side. This one takes (-5, -150) as its second
            // vector.
            Anchor_LeagueLauncherBackgroundDragger1 = logicRoot.CreateAnchor("Anchor_LeagueLauncherBackgroundDragger1", UIAnchor.Side.Top, new U.Vector2(0f, 0f), new U.Vector2(-5, -150f), null, 0f);
            LeagueLauncherBackgroundDraggerPanel = leaguelauncherbackgrounddraggerpanel;
            logicRoot.AttachPanelToAnchor(LeagueLauncherBackgroundDraggerPanel, Anchor_LeagueLauncherBackgroundDragger1);
            LeagueLauncherBackgroundDraggerPanel.Position = new U.Vector3(LeagueLauncherBackgroundDraggerPanel.Position.x, LeagueLauncherBackgroundDraggerPanel.Position.y, 0);

            Anchor_LeagueLauncherDialog2 = logicRoot.CreateAnchor("Anchor_LeagueLauncherDialog2", UIAnchor.Side.Top, new U.Vector2(0f, 0f), new U.Vector2(0f, 0f), null, 0f);
            SurvivalModeLauncherDialogPanel = survivalmodelauncherdialogpanel;
            logicRoot.AttachPanelToAnchor(SurvivalModeLauncherDialogPanel, Anchor_LeagueLauncherDialog2);
            SurvivalModeLauncherDialogPanel.Position = new U.Vector3(SurvivalModeLauncherDialogPanel.Position.x, SurvivalModeLauncherDialogPanel.Position.y, 0);

            // With (-5, -205) as its second vector, the scroll panel's anchor sits 55 units lower
            // on y than the background dragger's anchor at -150, at the same x of -5.
            Anchor_ScrollLeagueLauncher3 = logicRoot.CreateAnchor("Anchor_ScrollLeagueLauncher3", UIAnchor.Side.Top, new U.Vector2(0f, 0f), new U.Vector2(-5, -205f), null, 0f);
            ScrollLeagueLauncherPanel = scrollleaguelauncherpanel;
            logicRoot.AttachPanelToAnchor(ScrollLeagueLauncherPanel, Anchor_ScrollLeagueLauncher3);
            ScrollLeagueLauncherPanel.Position = new U.Vector3(ScrollLeagueLauncherPanel.Position.x, ScrollLeagueLauncherPanel.Position.y, 0);

            // The scroll bar's second vector is (434, -180): far to the right on x, and on y
            // between the dragger's -150 and the scroll panel's -205.
            Anchor_ScrollLeagueLauncherScrollBar4 = logicRoot.CreateAnchor("Anchor_ScrollLeagueLauncherScrollBar4", UIAnchor.Side.Top, new U.Vector2(0f, 0f), new U.Vector2(434f, -180f), null, 0f);
            ScrollLeagueLauncherScrollBarPanel = scrollleaguelauncherscrollbarpanel;
            logicRoot.AttachPanelToAnchor(ScrollLeagueLauncherScrollBarPanel, Anchor_ScrollLeagueLauncherScrollBar4);
            ScrollLeagueLauncherScrollBarPanel.Position = new U.Vector3(ScrollLeagueLauncherScrollBarPanel.Position.x, ScrollLeagueLauncherScrollBarPanel.Position.y, 0);

            InitializeLogic();
        }

        /// <summary>
        /// The null check skips the entry when SetData never ran or Dispose already cleared it.
        /// </summary>
        public override void Dispose()
        {
            if (mUserInputAction != null)
            {
                mUserInputAction.Dispose();
                mUserInputAction = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// As the league launcher's SetData, for the survival mode: its dialog also gets the own
        /// player's identity.
        /// </summary>
        public void SetData(RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues.ISurvivalModeViewModel survivalModeViewModel, System.Func<RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MatchType, Dalvevio.Core.Compatibility.Promises.IPromise<Dalvevio.Core.Compatibility.Promises.Nothing>> showLoadout,
            RENSAREN.Client.Interfaces.Metagameplay.IChallengeController challengeController, string entityId, RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IPlayerViewModel playerViewModel, RENSAREN.Client.Interfaces.UserInterface.IUIContext uiContext)
        {
            // The black screen gets CloseScreen as its callback, so it can hide the whole scene.
            BlackScreenPanel.SetData(CloseScreen);
            // The dialog receives the inherited AddPanel and RemoveAndDisposePanel methods, along
            // with the player's view model and entity id.
            SurvivalModeLauncherDialogPanel.SetData(survivalModeViewModel, showLoadout, CloseScreen, AddPanel, playerViewModel, RemoveAndDisposePanel, uiContext, entityId);
            // DraggablePanel is read here, before the scroll panel's own SetData call below.
            LeagueLauncherBackgroundDraggerPanel.SetData(ScrollLeagueLauncherPanel.DraggablePanel, uiContext);
            ScrollLeagueLauncherScrollBarPanel.SetData(uiContext);
            // The scroll bar's SetData has already run at this point. Its ScrollBar is then handed
            // to the scroll panel together with the challenge controller and entity id.
            ScrollLeagueLauncherPanel.SetData(survivalModeViewModel, ScrollLeagueLauncherScrollBarPanel.ScrollBar, challengeController, entityId, uiContext);
            // The close entry is pushed last, so it sits on top of the history stack. Its
            // condition only allows it while challengeController.OutgoingRequest.Value is null.
            mUserInputAction = uiContext.UserInputHistory.CreateEntry(CloseScreen, () => challengeController.OutgoingRequest.Value == null, "SurvivalModeLauncher.Close");
        }

        /// <summary>
        /// Only hides the scene and leaves disposal to Dispose.
        /// </summary>
        private void CloseScreen()
        {
            Hide();
        }
    }
}
