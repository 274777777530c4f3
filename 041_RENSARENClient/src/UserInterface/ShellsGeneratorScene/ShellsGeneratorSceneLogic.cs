/*
 * Composes a scene from two panels, a black screen and a shells generator dialog. Each panel is
 * attached to its own centred anchor, created through the logic root. The constructor builds each
 * anchor, attaches its panel, and then sets the panel's z position to zero while keeping x and y.
 * It ends with InitializeLogic. Panels and Anchors both yield the black screen entry first, so a
 * caller pairing them by position gets each panel beside its own anchor.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL3;
using RENSAREN.Client.Interfaces.UserInterface.ShellsGeneratorDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.ShellsGeneratorScene;
using RENSAREN.Client.UserInterface.BlackScreenPanelL3;
using RENSAREN.Client.UserInterface.ShellsGeneratorDialogPanel;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ShellsGeneratorScene
{
    public class ShellsGeneratorSceneLogic : ABaseUserInterfaceScene, IShellsGeneratorScene
    {
        /// <summary>
        /// Optional history entry. Dispose checks it for null, so disposal works whether or not one
        /// is set.
        /// </summary>
        private IUserHistoryEntry mHistoryEntry;

        /// <summary>
        /// _Anchor_BlackScreen0
        /// </summary>
        private IAnchorWrapper mAnchorBlackScreen0;
        public IAnchorWrapper _Anchor_BlackScreen0
        {
            get { return this.mAnchorBlackScreen0; }
            private set { this.mAnchorBlackScreen0 = value; }
        }
        /// <summary>
        /// _Anchor_ShellsGeneratorDialog1
        /// </summary>
        private IAnchorWrapper mAnchorShellsGeneratorDialog1;
        public IAnchorWrapper _Anchor_ShellsGeneratorDialog1
        {
            get { return this.mAnchorShellsGeneratorDialog1; }
            private set { this.mAnchorShellsGeneratorDialog1 = value; }
        }

        /// <summary>
        /// BlackScreenPanelL3
        /// </summary>
        private IBlackScreenPanelL3 mBlackScreenPanelL3;
        public IBlackScreenPanelL3 BlackScreenPanelL3
        {
            get { return this.mBlackScreenPanelL3; }
            private set { this.mBlackScreenPanelL3 = value; }
        }
        /// <summary>
        /// ShellsGeneratorDialogPanel
        /// </summary>
        private IShellsGeneratorDialogPanel mShellsGeneratorDialogPanel;
        public IShellsGeneratorDialogPanel ShellsGeneratorDialogPanel
        {
            get { return this.mShellsGeneratorDialogPanel; }
            private set { this.mShellsGeneratorDialogPanel = value; }
        }

        /// <summary>
        /// Yields the two panels again on every enumeration, in the same order that Anchors yields
        /// their anchors.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return BlackScreenPanelL3;
                yield return ShellsGeneratorDialogPanel;
            }
        }
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return this._Anchor_BlackScreen0;
                yield return this._Anchor_ShellsGeneratorDialog1;
            }
        }


        /// <summary>
        /// Convenience constructor that creates both panel logics itself, passing null to each
        /// panel constructor. The second constructor accepts panels built elsewhere.
        /// </summary>
        public ShellsGeneratorSceneLogic(ILogicRoot logicRoot) : this(logicRoot, new BlackScreenPanelL3Logic(null), new ShellsGeneratorDialogPanelLogic(null))
        {
        }

        public ShellsGeneratorSceneLogic(ILogicRoot logicRoot, IBlackScreenPanelL3 blackscreenpanell3, IShellsGeneratorDialogPanel shellsgeneratordialogpanel) : base(logicRoot)
        {
            // The anchor has to exist before AttachPanelToAnchor can place the panel under it.
            // Both anchors use the centre side, and the dialog's anchor differs only in its second
            // vector, (0, 10) instead of (0, 0).
            this._Anchor_BlackScreen0 = logicRoot.CreateAnchor("_Anchor_BlackScreen0", UIAnchor.Side.Center, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, 0f), null, 0);
            this.BlackScreenPanelL3 = blackscreenpanell3;
            logicRoot.AttachPanelToAnchor(this.BlackScreenPanelL3, this._Anchor_BlackScreen0);
            // Runs after attaching. Only z is overwritten with 0, and the panel's current x and y
            // are carried over unchanged.
            this.BlackScreenPanelL3.Position = new Vector3((this.BlackScreenPanelL3.Position.x), (this.BlackScreenPanelL3.Position.y), 0f);
            this._Anchor_ShellsGeneratorDialog1 = logicRoot.CreateAnchor("_Anchor_ShellsGeneratorDialog1", UIAnchor.Side.Center, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, 10f), null, 0);
            this.ShellsGeneratorDialogPanel = shellsgeneratordialogpanel;
            logicRoot.AttachPanelToAnchor(this.ShellsGeneratorDialogPanel, this._Anchor_ShellsGeneratorDialog1);
            this.ShellsGeneratorDialogPanel.Position = new Vector3((this.ShellsGeneratorDialogPanel.Position.x), (this.ShellsGeneratorDialogPanel.Position.y), 0f);
            // Called last, once both anchors and panels are assigned. It is currently empty.
            this.InitializeLogic();
        }

        private void InitializeLogic()
        {
        }

        private void CloseAction()
        {
            this.Hide();
        }

        /// <summary>
        /// Disposes the history entry first, if present, and then lets the base class release the
        /// scene.
        /// </summary>
        public override void Dispose()
        {
            if (this.mHistoryEntry != null)
                this.mHistoryEntry.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Mouse handler that forwards to CloseAction, so a click and a direct close both end in
        /// Hide.
        /// </summary>
        private void OnCloseClicked(ILogicElement sender, MouseActionEventArgs args)
        {
            this.CloseAction();
        }
    }
}
