/*
 * Builds a league-tier screen from a black-screen panel and a league-tier panel, each attached to
 * its own centred anchor with depth set to zero. The constructor taking a close callback and UI
 * context first runs the whole construction chain with default panels, then stores both values.
 * SetData later passes them to the league-tier panel, so a close reports back with this scene.
 */
namespace RENSAREN.Client.UserInterface.LeagueTierScene
{
    using System;
    using System.Collections.Generic;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.Wrapper;
    using Dalvevio.Unity.NGUI.Internal;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL4;
    using RENSAREN.Client.Interfaces.UserInterface.LeagueTierPanel;
    using RENSAREN.Client.Interfaces.UserInterface.LeagueTierScene;
    using RENSAREN.Client.Interfaces.ViewModels.Leagues;
    using RENSAREN.Client.UserInterface.BlackScreenPanelL4;
    using RENSAREN.Client.UserInterface.LeagueTierPanel;
    using UnityEngine;

    public class LeagueTierSceneLogic : ABaseUserInterfaceScene, ILeagueTierScene, IActionInProgressScene
    {
        public IAnchorWrapper _Anchor_BlackScreen0 { get; private set; }
        public IAnchorWrapper _Anchor_LeagueTier1 { get; private set; }
        public IBlackScreenPanelL4 BlackScreenPanelL4 { get; private set; }
        public ILeagueTierPanel LeagueTierPanel { get; private set; }

        private readonly Action<ILeagueTierScene> mCloseCallback;
        private readonly IUIContext mUiContext;

        /// <summary>
        /// Yields the panels in the same order that Anchors yields their anchors, black screen
        /// first, matching the order in which each panel was attached to its anchor.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return BlackScreenPanelL4;
                yield return LeagueTierPanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return _Anchor_BlackScreen0;
                yield return _Anchor_LeagueTier1;
            }
        }

        /// <summary>
        /// Creates both panels itself, passing null to each panel constructor, then continues in
        /// the constructor that takes the panels.
        /// </summary>
        public LeagueTierSceneLogic(ILogicRoot logicRoot) : this(logicRoot, new BlackScreenPanelL4Logic(null), new LeagueTierPanelLogic(null))
        {
        }

        public LeagueTierSceneLogic(ILogicRoot logicRoot, IBlackScreenPanelL4 blackscreenpanell4, ILeagueTierPanel leaguetierpanel) : base(logicRoot)
        {
            _Anchor_BlackScreen0 = logicRoot.CreateAnchor("_Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
            BlackScreenPanelL4 = blackscreenpanell4;
            logicRoot.AttachPanelToAnchor(BlackScreenPanelL4, _Anchor_BlackScreen0);
            // Keeps the panel's x and y but sets z to 0 after attachment; the league-tier panel
            // below gets the same treatment.
            BlackScreenPanelL4.Position = new Vector3(BlackScreenPanelL4.Position.x, BlackScreenPanelL4.Position.y, 0f);
            _Anchor_LeagueTier1 = logicRoot.CreateAnchor("_Anchor_LeagueTier1", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
            LeagueTierPanel = leaguetierpanel;
            logicRoot.AttachPanelToAnchor(LeagueTierPanel, _Anchor_LeagueTier1);
            LeagueTierPanel.Position = new Vector3(LeagueTierPanel.Position.x, LeagueTierPanel.Position.y, 0f);
            InitializeLogic();
        }

        /// <summary>
        /// Runs this(logicRoot) first, so anchors and default panels exist before these readonly
        /// fields are set; through any other constructor they stay null.
        /// </summary>
        public LeagueTierSceneLogic(ILogicRoot logicRoot, Action<ILeagueTierScene> closeCallback, IUIContext uiContext) : this(logicRoot)
        {
            mCloseCallback = closeCallback;
            mUiContext = uiContext;
        }

        private void InitializeLogic()
        {
        }

        public void SetData(ILeagueSignupViewModel leagueSignup)
        {
            // The lambda reads mCloseCallback only when the panel invokes it, and passes this
            // scene to the owner.
            LeagueTierPanel.SetData(leagueSignup, () => mCloseCallback(this), mUiContext);
        }

        public void SetData(string title)
        {
            // Forwards only a title; no close callback or UI context goes to the panel on this
            // path.
            LeagueTierPanel.SetData(title);
        }
    }
}
