/*
 * Builds a scene with one tutorial arrow panel that points at a position in world space. The
 * constructor creates an anchor at the screen centre, attaches the panel to it and zeroes the
 * panel's z, and Panels and Anchors each yield that single item. When SetData receives an
 * Arrow3DData, the panel is moved to an anchor built from the data's 3D position and the scene is
 * shown. The GameObject behind that anchor is handed back by reference into mGameObject, and
 * Dispose destroys it.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Extensions;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowEnemyShipPanel;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowEnemyShipScene;
using RENSAREN.Client.UserInterface.TutorialArrowEnemyShipPanel;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TutorialArrowEnemyShipScene {
    public class TutorialArrowEnemyShipSceneLogic
        : ABaseUserInterfaceScene, ITutorialArrowEnemyShipScene, IDynamicWindowScene
    {
        #region Elements

        /// <summary>
        /// Filled through the ref parameter of Create3dPositionAnchor in SetData. It is null before
        /// the first SetData call and again after Dispose.
        /// </summary>
        GameObject mGameObject;

        public IAnchorWrapper Anchor_TutorialArrowEnemyShip0 {
            get; private set;
        }


        public ITutorialArrowEnemyShipPanel TutorialArrowEnemyShipPanel {
            get; private set;
        }

        #endregion


        #region Additional Information

        public override IEnumerable<IUserInterfaceBase> Panels {
            get {
                yield return TutorialArrowEnemyShipPanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors {
            get {
                yield return Anchor_TutorialArrowEnemyShip0;
            }
        }


        #endregion


        #region Construction

        /// <summary>
        /// Builds a default TutorialArrowEnemyShipPanelLogic with a null asset bundle.
        /// </summary>
        public TutorialArrowEnemyShipSceneLogic( ILogicRoot logicRoot ) : this(logicRoot, new TutorialArrowEnemyShipPanelLogic(null)) 
        {
        }

        public TutorialArrowEnemyShipSceneLogic( ILogicRoot logicRoot, ITutorialArrowEnemyShipPanel tutorialarrowenemyshippanel ) : base(logicRoot) {
            // This anchor is centred with zero offsets. It is only the panel's starting anchor,
            // since SetData attaches the panel elsewhere.
            Anchor_TutorialArrowEnemyShip0 = logicRoot.CreateAnchor("Anchor_TutorialArrowEnemyShip0", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0));
            
            
            TutorialArrowEnemyShipPanel = tutorialarrowenemyshippanel;
            logicRoot.AttachPanelToAnchor(TutorialArrowEnemyShipPanel, Anchor_TutorialArrowEnemyShip0);
            // Keeps the panel's x and y but forces z to 0 after attaching.
            TutorialArrowEnemyShipPanel.Position = new Vector3(TutorialArrowEnemyShipPanel.Position.x, TutorialArrowEnemyShipPanel.Position.y, 0);

            InitializeLogic();
        }

        

        #endregion


        #region Logic

        void InitializeLogic() {
        }

        #endregion


        #region IDynamicWindowScene methods

        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext) {
            // This is a direct cast, so content of any other type throws an InvalidCastException
            // before anything is attached.
            Arrow3DData arrow3DData = (Arrow3DData)content;

            // mGameObject goes in by ref so the helper can assign it, and Dispose then destroys
            // whatever was stored. Later SetData calls pass in the current value.
            TutorialArrowEnemyShipPanel.AttachToAnchor(Dalvevio.Unity.NGUI.Extensions.Utilities.Create3dPositionAnchor(arrow3DData.Position, ref mGameObject, mLogicRoot));
            Show();
        }        

        #endregion
        

        public override void Dispose() {
            base.Dispose();

            // The null check makes Dispose a no-op for the GameObject when SetData never ran.
            // Resetting to null stops a second Dispose from destroying it twice.
            if (mGameObject != null) {
                UnityEngine.Object.Destroy(mGameObject);
                mGameObject = null;
            }
        }
    }
}
