/*
 * Builds a combat settings scene from two panels, InfoOverlayBlackScreenPanel and
 * CombatSettingsDialogPanel, each attached to its own center anchor created through the logic
 * root. For each panel, the constructor creates the anchor, stores the panel, attaches it to the
 * anchor and then rewrites only the panel's z position, always in that order. Panels and Anchors
 * yield the stored objects in matching order. The one-argument constructor supplies fresh panel
 * logic objects; the longer constructor takes panels from the caller.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface.CombatSettingsScene;
using RENSAREN.Client.Interfaces.UserInterface.InfoOverlayBlackScreenPanel;
using RENSAREN.Client.UserInterface.InfoOverlayBlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.CombatSettingsDialogPanel;
using RENSAREN.Client.UserInterface.CombatSettingsDialogPanel;

namespace RENSAREN.Client.UserInterface.CombatSettingsScene
{
    public class CombatSettingsSceneLogic
        : ABaseUserInterfaceScene, ICombatSettingsScene
    {

        /// <summary>
        /// Yields the panels in the same order as Anchors yields their anchors, so the Nth panel
        /// pairs with the Nth anchor; as an iterator, each enumeration reads the current property
        /// values.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return InfoOverlayBlackScreenPanel;
                yield return CombatSettingsDialogPanel;

            }
        }

        /// <summary>
        /// The black-screen anchor comes first and the dialog anchor second, mirroring Panels.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return _Anchor_BlackScreen0;
                yield return _Anchor_CombatSettingsDialog1;

            }
        }

        /// <summary>
        /// Creates new panel logic objects, each constructed with null, and forwards them to the
        /// full constructor, so each scene instance gets its own panels.
        /// </summary>
        public CombatSettingsSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new InfoOverlayBlackScreenPanelLogic(null), new CombatSettingsDialogPanelLogic(null))
        {
        }

        /// <summary>
        /// Each panel is stored in its property before it is attached, so the attached panel and
        /// the exposed property are the same object.
        /// </summary>
        public CombatSettingsSceneLogic(
            ILogicRoot logicRoot, IInfoOverlayBlackScreenPanel infooverlayblackscreenpanel, ICombatSettingsDialogPanel combatsettingsdialogpanel)
            : base(logicRoot)
        {
            #region Create Anchors
            _Anchor_BlackScreen0 =
                logicRoot.CreateAnchor("_Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0,0), new Vector2(0,0), null, 0);
            InfoOverlayBlackScreenPanel = infooverlayblackscreenpanel;
            logicRoot.AttachPanelToAnchor(InfoOverlayBlackScreenPanel, _Anchor_BlackScreen0);
            // Runs after AttachPanelToAnchor, so the x and y kept are the values present after
            // attaching; only z is forced, here to 0.
            InfoOverlayBlackScreenPanel.Position = new Vector3(InfoOverlayBlackScreenPanel.Position.x, InfoOverlayBlackScreenPanel.Position.y, 0f); 
            
            // Repeats the black-screen steps with a non-zero second vector and last argument, and
            // the dialog's z is then set to a small negative value instead of 0.
            _Anchor_CombatSettingsDialog1 =
                logicRoot.CreateAnchor("_Anchor_CombatSettingsDialog1", UIAnchor.Side.Center, new Vector2(0,0), new Vector2(0,140), null, -0.9994812f);
            CombatSettingsDialogPanel = combatsettingsdialogpanel;
            logicRoot.AttachPanelToAnchor(CombatSettingsDialogPanel, _Anchor_CombatSettingsDialog1);
            CombatSettingsDialogPanel.Position = new Vector3(CombatSettingsDialogPanel.Position.x, CombatSettingsDialogPanel.Position.y, -0.002602816f); 
            #endregion
            // Called last, once both anchors and panels are set, so code added to InitializeLogic
            // can rely on every property being assigned.
            InitializeLogic();
        }

        private void InitializeLogic()
        {
        }
        #region Generated Code for RENSAREN.UI.Scenes.CombatSettingsScene.CombatSettingsSceneLogic

        #region Anchors

        /// <summary>
        /// Anchor for BlackScreen.
        /// </summary>
        public IAnchorWrapper _Anchor_BlackScreen0 { get; private set; }

        /// <summary>
        /// Anchor for CombatSettingsDialog.
        /// </summary>
        public IAnchorWrapper _Anchor_CombatSettingsDialog1 { get; private set; }
        #endregion
        #region Configuration
        
        #endregion
        #region Panels

        /// <summary>
        /// Get access to the automatically instantiated panel InfoOverlayBlackScreenPanel.
        /// </summary>
        public IInfoOverlayBlackScreenPanel InfoOverlayBlackScreenPanel { get; private set; }

        /// <summary>
        /// Get access to the automatically instantiated panel CombatSettingsDialogPanel.
        /// </summary>
        public ICombatSettingsDialogPanel CombatSettingsDialogPanel { get; private set; }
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
