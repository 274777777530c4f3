/*
 * Builds a scene that places one ship-aether tutorial arrow panel on an anchor at the BottomLeft
 * side. The constructor runs in a fixed order: it creates the anchor, stores the panel, attaches
 * the panel to the anchor, and then zeroes the panel's z position. The Panels and Anchors
 * enumerations hand just those two objects back to the base scene. SetData and InitializeLogic
 * have empty bodies, so the scene holds no state beyond its anchor and panel.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowShipAetherPanel;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowShipAetherScene;
using RENSAREN.Client.UserInterface.TutorialArrowShowShipAetherPanel;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TutorialArrowShowShipAetherScene
{
    public class TutorialArrowShowShipAetherSceneLogic : ABaseUserInterfaceScene, ITutorialArrowShowShipAetherScene
    {
        #region Anchors

        public IAnchorWrapper Anchor_TutorialArrowShell010
        {
            get; private set;
        }

        #endregion


        #region Panels

        public ITutorialArrowShowShipAetherPanel TutorialArrowShowShipAetherPanel
        {
            get; private set;
        }

        #endregion

        #region UI Construction

        /// <summary>
        /// Yields lazily on each enumeration, so it reports whatever the property holds at that
        /// moment, including null if read before the constructor assigns it.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return TutorialArrowShowShipAetherPanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_TutorialArrowShell010;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Chains to the two-argument constructor with a freshly built panel logic given a null
        /// asset bundle, so each scene built this way gets its own panel instance.
        /// </summary>
        public TutorialArrowShowShipAetherSceneLogic(ILogicRoot logicRoot) : this(logicRoot, new TutorialArrowShowShipAetherPanelLogic(null)) { }

        public TutorialArrowShowShipAetherSceneLogic(ILogicRoot logicRoot, ITutorialArrowShowShipAetherPanel tutorialarrowshowshipaetherpanel) : base(logicRoot)
        {
            // The anchor must exist before AttachPanelToAnchor below; it is created on the
            // BottomLeft side with the vectors (0, 0) and (57, 160) passed through unchanged.
            Anchor_TutorialArrowShell010 = logicRoot.CreateAnchor("Anchor_TutorialArrowShell010", UIAnchor.Side.BottomLeft, new Vector2(0.0f, 0.0f), new Vector2(57.0f, 160.0f));
            TutorialArrowShowShipAetherPanel = tutorialarrowshowshipaetherpanel;
            logicRoot.AttachPanelToAnchor(TutorialArrowShowShipAetherPanel, Anchor_TutorialArrowShell010);
            // Position is a Vector3 struct property, so the getter returns a copy; z is changed on
            // that copy and only takes effect once the whole vector is written back, turning (x,
            // y, 5) into (x, y, 0).
            Vector3 TutorialArrowShowShipAetherPanelPosition = TutorialArrowShowShipAetherPanel.Position;
            TutorialArrowShowShipAetherPanelPosition.z = 0.0000f;
            TutorialArrowShowShipAetherPanel.Position = TutorialArrowShowShipAetherPanelPosition;

            InitializeLogic();
        }

        private void InitializeLogic()
        {
        }

        /// <summary>
        /// All three arguments are ignored, so calling this leaves the scene unchanged.
        /// </summary>
        public void SetData(
            ITriggerableElement triggerableElement,
            object content,
            IUIContext uiContext)
        { }

        #endregion
    }
}
