/*
 * Builds a thank-you scene from two panels, a black screen and the dialog itself. Each panel hangs
 * on its own centered anchor with zero offsets. The constructor attaches both panels to their
 * anchors. SetData then hands the dialog its content and a close action that also disposes the
 * scene. Panels and Anchors list the two parts in the same order, black screen first.
 */
namespace RENSAREN.Client.UserInterface.ThankYouDialogScene
{
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.Wrapper;
    using Dalvevio.Unity.NGUI.Internal;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL2;
    using RENSAREN.Client.UserInterface.BlackScreenPanelL2;
    using RENSAREN.Client.Interfaces.UserInterface.ThankYouDialogPanel;
    using RENSAREN.Client.UserInterface.ThankYouDialogPanel;
    using RENSAREN.Client.Interfaces.UserInterface.ThankYouDialogScene;
    using System.Collections.Generic;
    using UnityEngine;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
    using RENSAREN.Client.Interfaces.UserInterface;
    using System;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
    using RENSAREN.Core.Compability.Interfaces.Timing;

    public class ThankYouDialogSceneLogic : ABaseUserInterfaceScene, IThankYouDialogScene
    {
        public IAnchorWrapper _Anchor_BlackScreen0 { get; private set; }
        public IAnchorWrapper _Anchor_ThankYouDialog1 { get; private set; }

        public IBlackScreenPanelL2 BlackScreenPanelL2 { get; private set; }
        public IThankYouDialogPanel ThankYouDialogPanel { get; private set; }

        /// <summary>
        /// This is an iterator, so each enumeration yields the current panel references again,
        /// black screen first, matching the order of Anchors.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return this.BlackScreenPanelL2;
                yield return this.ThankYouDialogPanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return this._Anchor_BlackScreen0;
                yield return this._Anchor_ThankYouDialog1;
            }
        }

        /// <summary>
        /// This constructor builds both panel logics itself, passing null to each panel
        /// constructor, then chains to the main constructor below.
        /// </summary>
        public ThankYouDialogSceneLogic(ILogicRoot logicRoot)
                :this(logicRoot, new BlackScreenPanelL2Logic(null), new ThankYouDialogPanelLogic(null))
        {
        }
        
        /// <summary>
        /// The panels can be passed in from outside. Each anchor is created before its panel, and
        /// each panel is attached to its anchor before its position is adjusted, so the adjustment
        /// starts from the attached position.
        /// </summary>
        public ThankYouDialogSceneLogic(ILogicRoot logicRoot, IBlackScreenPanelL2 blackscreenpanell2, IThankYouDialogPanel thankyoudialogpanel)
                : base(logicRoot)
        {
            this._Anchor_BlackScreen0 = logicRoot.CreateAnchor("_Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f), null, 0f);

            this.BlackScreenPanelL2 = blackscreenpanell2;
            logicRoot.AttachPanelToAnchor(this.BlackScreenPanelL2, this._Anchor_BlackScreen0);
            // Keeps the x and y from attachment and only forces z to 0, so a position of (12, -4,
            // 30) becomes (12, -4, 0).
            this.BlackScreenPanelL2.Position = new Vector3(this.BlackScreenPanelL2.Position.x, this.BlackScreenPanelL2.Position.y, 0f);

            this._Anchor_ThankYouDialog1 = logicRoot.CreateAnchor("_Anchor_ThankYouDialog1", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f), null, 0f);

            this.ThankYouDialogPanel = thankyoudialogpanel;
            logicRoot.AttachPanelToAnchor(this.ThankYouDialogPanel, this._Anchor_ThankYouDialog1);
            // The dialog gets the same z reset as the black screen.
            this.ThankYouDialogPanel.Position = new Vector3(this.ThankYouDialogPanel.Position.x, this.ThankYouDialogPanel.Position.y, 0f);

            this.InitializeLogic();
        }


        private void InitializeLogic()
        {


        }

        public void SetData(IContentViewModel content, Action closeCallback, IUpdateDispatcher updateDispatcher)
        {
            // closeCallback + Dispose forms a multicast delegate: when the dialog invokes it,
            // closeCallback runs first and then this scene's Dispose. If closeCallback is null,
            // the combination is just Dispose, so closing still disposes the scene.
            ThankYouDialogPanel.SetData(content, closeCallback + Dispose, updateDispatcher);
        }
    }
}
