/*
 * Wraps the move-camera tutorial arrow prefab, which holds two alternative continue sprites.
 * CreateLogicInstances first creates the root panel and sets it as Panel. It then creates each
 * sprite as a child of that panel and registers it in both LogicElementList and the panel's
 * Children. SetData asks the shared helper to set the state of the two sprites.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowMoveCameraPanel;
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;

namespace RENSAREN.Client.UserInterface.TutorialArrowMoveCameraPanel {
    public class TutorialArrowMoveCameraPanelLogic 
        : AParsedUserInterfaceBase, ITutorialArrowMoveCameraPanel
    {
        #region Elements

        public ILogicPanel TutorialArrowMoveCameraPanel {
            get; private set;
        }


        public ILogicSprite ClickToContinue {
            get; private set;
        }


        public ILogicSprite TapToContinue {
            get; private set;
        }

        #endregion

        #region Construction
        public TutorialArrowMoveCameraPanelLogic( AssetBundle source ) : base("UserInterface/CombatUI/Panels/TutorialArrowMoveCameraPanel", source) {

            CreateLogicInstances();
        }
        #endregion


        #region Load Hierarchy

        void CreateLogicInstances() {
            // The list is created before the sprites are added, and each call starts from a fresh,
            // empty list.
            LogicElementList = new List<ILogicElement>();

            TutorialArrowMoveCameraPanel = new LogicPanel(null, "/TutorialArrowMoveCameraPanel/TutorialArrowMoveCameraPanel");
            Panel = TutorialArrowMoveCameraPanel;

            // Each sprite goes into both collections. Leaving out either Add would drop it from
            // the flat element list or from the panel hierarchy.
            ClickToContinue = new LogicSprite(TutorialArrowMoveCameraPanel, "/TutorialArrowMoveCameraPanel/ClickToContinue");
            LogicElementList.Add(ClickToContinue);
            TutorialArrowMoveCameraPanel.Children.Add(ClickToContinue);

            TapToContinue = new LogicSprite(TutorialArrowMoveCameraPanel, "/TutorialArrowMoveCameraPanel/TapToContinue");
            LogicElementList.Add(TapToContinue);
            TutorialArrowMoveCameraPanel.Children.Add(TapToContinue);
        }


        protected override void InitializeLogicClass() {
        }

        /// <summary>
        /// Takes no arguments. It always passes true, with TapToContinue before ClickToContinue, to
        /// SetContinueGraphicState.
        /// </summary>
        public void SetData() {
            Utilities.Helper.SetContinueGraphicState(true, TapToContinue, ClickToContinue);
        }
    }
    #endregion
}
