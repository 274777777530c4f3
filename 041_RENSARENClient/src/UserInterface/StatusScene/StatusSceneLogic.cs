/*
 * Assembles the status scene on a logic root: three anchors, each holding one panel (black screen,
 * status, status sub). Panels and anchors are exposed in the same order. The one-argument
 * constructor supplies default panel instances. The four-argument constructor also stores a
 * destroy callback and passes the matchmaking view model and UI context to the status panel.
 * Dispose runs base disposal first, then the callback.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.StatusScene;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL2;
using RENSAREN.Client.Interfaces.UserInterface.StatusPanel;
using RENSAREN.Client.Interfaces.UserInterface.StatusSubPanel;
using RENSAREN.Client.UserInterface.BlackScreenPanelL2;
using RENSAREN.Client.UserInterface.StatusPanel;
using RENSAREN.Client.UserInterface.StatusSubPanel;

namespace RENSAREN.Client.UserInterface.StatusScene
{
    public class StatusSceneLogic : ABaseUserInterfaceScene, IStatusScene
    {
        private readonly Action<IStatusScene> mOnDestroy;

        public IAnchorWrapper Anchor_BlackScreen0 { get; private set; }
        public IAnchorWrapper Anchor_Status1 { get; private set; }
        public IAnchorWrapper Anchor_StatusSub2 { get; private set; }

        public IBlackScreenPanelL2
          BlackScreenPanelL2 { get; private set; }

        public IStatusPanel StatusPanel { get; private set; }

        public IStatusSubPanel StatusSubPanel { get; private set; }

        /// <summary>
        /// The order here matches Anchors: the black screen, status and status sub panels pair with
        /// their anchors position by position.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        { 
            get
            {
                yield return BlackScreenPanelL2;
                yield return StatusPanel;
                yield return StatusSubPanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_BlackScreen0;
                yield return Anchor_Status1;
                yield return Anchor_StatusSub2;
            } 
        }

        /// <summary>
        /// Creates the three default panel logic objects with a null asset bundle and hands them to
        /// the full constructor.
        /// </summary>
        public StatusSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new BlackScreenPanelL2Logic(null), new StatusPanelLogic(null), new StatusSubPanelLogic(null))
        {
        }

        public StatusSceneLogic(
          ILogicRoot logicRoot,
          IBlackScreenPanelL2 blackscreenpanell2,
          IStatusPanel statuspanel,
          IStatusSubPanel statussubpanel) : base(logicRoot)
        {
            // Each panel follows the same steps: create its anchor, attach the panel, then reset
            // its z position while keeping x and y.
            Anchor_BlackScreen0 = logicRoot.CreateAnchor(nameof(Anchor_BlackScreen0), UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f), null, 3f);
            BlackScreenPanelL2 = blackscreenpanell2;
            logicRoot.AttachPanelToAnchor(BlackScreenPanelL2, Anchor_BlackScreen0);
            BlackScreenPanelL2.Position = new Vector3(BlackScreenPanelL2.Position.x, BlackScreenPanelL2.Position.y, 0.0f);
            // Both status anchors sit on the top side; the sub panel's offset of (74, -60) places
            // it 60 units below the status panel's (68, 0).
            Anchor_Status1 = logicRoot.CreateAnchor(nameof(Anchor_Status1), UIAnchor.Side.Top, new Vector2(0.0f, 0.0f), new Vector2(68f, 0.0f), null, 3f);
            this.StatusPanel = statuspanel;
            logicRoot.AttachPanelToAnchor(this.StatusPanel, Anchor_Status1);
            this.StatusPanel.Position = new Vector3(this.StatusPanel.Position.x, this.StatusPanel.Position.y, 0.0f);
            Anchor_StatusSub2 = logicRoot.CreateAnchor(nameof(Anchor_StatusSub2), UIAnchor.Side.Top, new Vector2(0.0f, 0.0f), new Vector2(74f, -60f), null, 0.0f);
            this.StatusSubPanel = statussubpanel;
            logicRoot.AttachPanelToAnchor(this.StatusSubPanel, Anchor_StatusSub2);
            // The sub panel alone gets a nonzero z of -0.0078125, which equals -1/128.
            this.StatusSubPanel.Position = new Vector3(this.StatusSubPanel.Position.x, this.StatusSubPanel.Position.y, -0.0078125f);

            
            this.InitializeLogic();
        }

        /// <summary>
        /// mOnDestroy is set only here; the other constructors leave it null, so Dispose then
        /// skips it.
        /// </summary>
        public StatusSceneLogic(
            ILogicRoot logicRoot,
            IMatchMakingViewModel matchMakingViewModel,
            Action<IStatusScene> onDestroy,
            IUIContext uiContext) : this(logicRoot)
        {
            mOnDestroy = onDestroy;
            // Runs after the chained constructor has built and attached the panels, so StatusPanel
            // is already set here.
            StatusPanel.SetData(matchMakingViewModel, uiContext);
        }

        private void InitializeLogic()
        {
        }

        /// <summary>
        /// The destroy callback receives this scene only after base disposal has finished.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (mOnDestroy != null) mOnDestroy(this);
        }
    }
}
