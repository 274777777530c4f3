/*
 * Builds a modal dialog from two panels, a black screen layer and the received-challenges panel,
 * each attached to its own centred anchor, and ties the dialog to a view model of incoming
 * challenge requests. The constructor creates each anchor and attaches its panel in a fixed order.
 * SetData then registers the cancel click and a binding on the incoming request count, passes the
 * view model on to the inner panel, and initializes the bindings. The scene hides itself when
 * cancel is clicked, or when the count falls to zero or below while the panel is not animating.
 */
using System.Collections.Generic;
using UnityEngine;

using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;

using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;

using Dalvevio.Unity.NGUI.DataBinding;

using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;



namespace RENSAREN.Client.UserInterface.ReceivedChallengesDialogScene
{
    public class ReceivedChallengesDialogSceneLogic : ABaseUserInterfaceScene, IReceivedChallengesDialogScene
    {
        public IAnchorWrapper Anchor_BlackScreen0 { get; private set; }

        public IAnchorWrapper Anchor_ReceivedChallengesSub1 { get; private set; }

        public RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL3.IBlackScreenPanelL3 BlackScreenPanelL3 { get; private set; }

        public RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogPanel.IReceivedChallengesDialogPanel ReceivedChallengesDialogPanel { get; private set; }

        /// <summary>
        /// Yields the black screen before the dialog panel, the same order in which the constructor
        /// attaches them.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return BlackScreenPanelL3;
                yield return ReceivedChallengesDialogPanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_BlackScreen0;
                yield return Anchor_ReceivedChallengesSub1;
            }
        }

        /// <summary>
        /// Convenience overload that builds the two default panel logics, passing null to each
        /// panel's constructor.
        /// </summary>
        public ReceivedChallengesDialogSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new BlackScreenPanelL3.BlackScreenPanelL3Logic(null), new ReceivedChallengesDialogPanel.ReceivedChallengesDialogPanelLogic(null))
        {

        }

        public ReceivedChallengesDialogSceneLogic(ILogicRoot logicRoot, RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL3.IBlackScreenPanelL3 blackscreenpanell3, RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogPanel.IReceivedChallengesDialogPanel receivedchallengesdialogpanel)
            : base(logicRoot)
        {
            // The black screen anchor is created before its panel is attached, and only then is
            // the panel's z changed.
            this.Anchor_BlackScreen0 = logicRoot.CreateAnchor("Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0.000000f, 0.000000f), new Vector2(0.000000f, 0.000000f), null, 3.000000f);
            {
                this.BlackScreenPanelL3 = blackscreenpanell3;
                logicRoot.AttachPanelToAnchor(this.BlackScreenPanelL3, this.Anchor_BlackScreen0);
                // Keeps the panel's current x and y and replaces only z, here 0.0078125, so the
                // black screen sits at a different depth from the dialog panel, which gets z 0.
                this.BlackScreenPanelL3.Position = new Vector3(this.BlackScreenPanelL3.Position.x, this.BlackScreenPanelL3.Position.y, 0.007812500f);
            }

            // Unlike the black screen anchor, this one has a non-zero second offset vector of (0,
            // 70).
            this.Anchor_ReceivedChallengesSub1 = logicRoot.CreateAnchor("Anchor_ReceivedChallengesSub1", UIAnchor.Side.Center, new Vector2(0.000000f, 0.000000f), new Vector2(0.000000f, 70.000000f), null, 0.000000f);
            {
                this.ReceivedChallengesDialogPanel = receivedchallengesdialogpanel;
                logicRoot.AttachPanelToAnchor(this.ReceivedChallengesDialogPanel, this.Anchor_ReceivedChallengesSub1);
                this.ReceivedChallengesDialogPanel.Position = new Vector3(this.ReceivedChallengesDialogPanel.Position.x, this.ReceivedChallengesDialogPanel.Position.y, 0.000000f);
            }

            this.InitializeLogic();
        }

        private void InitializeLogic()
        {
        }

        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Calling this again adds another Hidden subscription and registers the click and count
        /// bindings again.
        /// </summary>
        public void SetData(IIncomingChallengeRequestsViewModel incomingChallengeRequestsViewModel, IUIContext uiContext)
        {
            mContext = uiContext;
            this.Hidden += this.OnAllPanelsHidden;

            mBindings.Click(ReceivedChallengesDialogPanel.CancelButton, this.OnCancelClicked);

            mBindings.Bind<int>(incomingChallengeRequestsViewModel.IncomingChallengeRequestCount, this.OnIncomingCountChanged);
            ReceivedChallengesDialogPanel.SetData(incomingChallengeRequestsViewModel, uiContext);
            // Runs last, once the click handler and count binding are registered and the inner
            // panel has received its data.
            mBindings.Initialize();
        }

        private IUserHistoryEntry mHistoryEntry;

        private IUIContext mContext;

        private void OnAllPanelsHidden()
        {
            if (mHistoryEntry != null)
                mHistoryEntry.Dispose();
        }

        /// <summary>
        /// The hide is decided from the current animation flag. For example, a count of 0 while the
        /// panel is idle hides the dialog. A count of 0 while a show or hide animation is running
        /// leaves it open. A count of 2 never hides it.
        /// </summary>
        private void OnIncomingCountChanged(int incomingChallengeCount)
        {
            var isAnimating = this.ReceivedChallengesDialogPanel.IsShowHideAnimating.Value;
            if (incomingChallengeCount <= 0 && !isAnimating)
                Hide();
        }

        private void OnCancelClicked()
        {
            Hide();
        }

        /// <summary>
        /// Bindings are released before the base scene is disposed.
        /// </summary>
        public override void Dispose()
        {
            if (mHistoryEntry != null)
                mHistoryEntry.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
