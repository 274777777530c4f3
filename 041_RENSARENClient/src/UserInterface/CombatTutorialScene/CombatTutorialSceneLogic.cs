/*
 * Builds a combat tutorial scene from a CombatTutorialWindowPanel, anchored to the top side, and
 * an InfoOverlayBlackScreenPanel, anchored to the center. The constructor works through each panel
 * in turn: it creates the anchor, stores the panel, attaches it, then resets only the z position.
 * Panels and Anchors yield the stored objects in the same order, window first. A third constructor
 * builds the default scene and then hands the tutorial data and this scene's Dispose to the window
 * panel.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface.CombatTutorialScene;
using RENSAREN.Client.Interfaces.UserInterface.CombatTutorialWindowPanel;
using RENSAREN.Client.UserInterface.CombatTutorialWindowPanel;
using RENSAREN.Client.Interfaces.UserInterface.InfoOverlayBlackScreenPanel;
using RENSAREN.Client.UserInterface.InfoOverlayBlackScreenPanel;
using RENSAREN.Client.Interfaces.ViewModels.Common;

namespace RENSAREN.Client.UserInterface.CombatTutorialScene
{
    public class CombatTutorialSceneLogic
        : ABaseUserInterfaceScene, ICombatTutorialScene
    {

        /// <summary>
        /// Order matters for pairing with Anchors: the window panel and its anchor are first, the
        /// black screen and its anchor second.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return CombatTutorialWindowPanel;
                yield return InfoOverlayBlackScreenPanel;

            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return _Anchor_CombatTutorialWindow0;
                yield return _Anchor_BlackScreen1;

            }
        }

        /// <summary>
        /// Supplies new panel logic objects, each constructed with null; the constructor taking
        /// tutorial data chains through here.
        /// </summary>
        public CombatTutorialSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new CombatTutorialWindowPanelLogic(null), new InfoOverlayBlackScreenPanelLogic(null))
        {
        }

        public CombatTutorialSceneLogic(
            ILogicRoot logicRoot, ICombatTutorialWindowPanel combattutorialwindowpanel, IInfoOverlayBlackScreenPanel infooverlayblackscreenpanel)
            : base(logicRoot)
        {
            #region Create Anchors
            // The window anchor uses the top side with a non-zero second vector, unlike the
            // centered black-screen anchor created below.
            _Anchor_CombatTutorialWindow0 =
                logicRoot.CreateAnchor("_Anchor_CombatTutorialWindow0", UIAnchor.Side.Top, new Vector2(0,0), new Vector2(0,-180), null, 0);
            CombatTutorialWindowPanel = combattutorialwindowpanel;
            logicRoot.AttachPanelToAnchor(CombatTutorialWindowPanel, _Anchor_CombatTutorialWindow0);
            // Kept after attaching so x and y are read after attachment; z is forced to 0 for this
            // panel.
            CombatTutorialWindowPanel.Position = new Vector3(CombatTutorialWindowPanel.Position.x, CombatTutorialWindowPanel.Position.y, 0f); 
            
            // Created second, matching its position in Anchors; its centered anchor takes zero
            // vectors and a zero last argument.
            _Anchor_BlackScreen1 =
                logicRoot.CreateAnchor("_Anchor_BlackScreen1", UIAnchor.Side.Center, new Vector2(0,0), new Vector2(0,0), null, 0);
            InfoOverlayBlackScreenPanel = infooverlayblackscreenpanel;
            logicRoot.AttachPanelToAnchor(InfoOverlayBlackScreenPanel, _Anchor_BlackScreen1);
            InfoOverlayBlackScreenPanel.Position = new Vector3(InfoOverlayBlackScreenPanel.Position.x, InfoOverlayBlackScreenPanel.Position.y, 0f); 
            #endregion
            // Runs only after both anchors and panels are assigned.
            InitializeLogic();
        }
        /// <summary>
        /// Chains to the one-argument constructor first, so the window panel already exists and is
        /// attached before SetData is called.
        /// </summary>
        public CombatTutorialSceneLogic(
            ILogicRoot logicRoot, ITutorialDialogViewModel tutorial)
            : this(logicRoot)
        {
            // Passes the tutorial view model together with this scene's Dispose method as a
            // delegate, letting the window panel dispose the scene through that callback.
            CombatTutorialWindowPanel.SetData(tutorial, Dispose);
        }

        private void InitializeLogic()
        {
        }
        #region Generated Code for RENSAREN.UI.Scenes.CombatTutorialScene.CombatTutorialSceneLogic

        #region Anchors

        /// <summary>
        /// Anchor for CombatTutorialWindow.
        /// </summary>
        public IAnchorWrapper _Anchor_CombatTutorialWindow0 { get; private set; }

        /// <summary>
        /// Anchor for BlackScreen.
        /// </summary>
        public IAnchorWrapper _Anchor_BlackScreen1 { get; private set; }
        #endregion
        #region Configuration
        
        #endregion
        #region Panels

        /// <summary>
        /// Get access to the automatically instantiated panel CombatTutorialWindowPanel.
        /// </summary>
        public ICombatTutorialWindowPanel CombatTutorialWindowPanel { get; private set; }

        /// <summary>
        /// Get access to the automatically instantiated panel InfoOverlayBlackScreenPanel.
        /// </summary>
        public IInfoOverlayBlackScreenPanel InfoOverlayBlackScreenPanel { get; private set; }
        #endregion
        #region Binding
        #endregion
        #region State Machines
        #endregion
        #region Dropdown Box

        #endregion

        #endregion


    }
}
