/*
 * Builds a scene that shows the main-goal tutorial arrow at a fixed spot anchored to the top of
 * the screen. The constructor creates the anchor, attaches the panel and zeroes its z. Panels and
 * Anchors each yield that one panel and anchor. SetData does nothing, so unlike a data-driven
 * arrow scene, the position set in the constructor never changes and the scene is not shown from
 * here.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowMainGoal;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowMainGoalScene;
using RENSAREN.Client.UserInterface.TutorialArrowMainGoal;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TutorialArrowMainGoalScene {
    public class TutorialArrowMainGoalSceneLogic
        : ABaseUserInterfaceScene, ITutorialArrowMainGoalScene, IDynamicWindowScene
    {
        #region Elements

        public IAnchorWrapper Anchor_TutorialArrowMainGoal0 {
            get; private set;
        }


        public ITutorialArrowMainGoal TutorialArrowMainGoal {
            get; private set;
        }

        #endregion


        #region Additional Information

        /// <summary>
        /// Yields exactly one panel, the one attached in the constructor.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels {
            get {
                yield return TutorialArrowMainGoal;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors {
            get {
                yield return Anchor_TutorialArrowMainGoal0;
            }
        }


        #endregion


        #region Construction

        /// <summary>
        /// Builds a default TutorialArrowMainGoalLogic with a null asset bundle.
        /// </summary>
        public TutorialArrowMainGoalSceneLogic( ILogicRoot logicRoot ) : this(logicRoot, new TutorialArrowMainGoalLogic(null)) 
        {
        }

        public TutorialArrowMainGoalSceneLogic( ILogicRoot logicRoot, ITutorialArrowMainGoal tutorialarrowmaingoal ) : base(logicRoot) {
            // The anchor uses the top side with a fixed non-zero second vector. This is the only
            // placement the arrow gets, because nothing later moves it.
            Anchor_TutorialArrowMainGoal0 = logicRoot.CreateAnchor("Anchor_TutorialArrowMainGoal0", UIAnchor.Side.Top, new Vector2(0, 0), new Vector2(-397, -115));
            
            
            TutorialArrowMainGoal = tutorialarrowmaingoal;
            logicRoot.AttachPanelToAnchor(TutorialArrowMainGoal, Anchor_TutorialArrowMainGoal0);
            // Keeps x and y but forces z to 0 after attaching.
            TutorialArrowMainGoal.Position = new Vector3(TutorialArrowMainGoal.Position.x, TutorialArrowMainGoal.Position.y, 0);

            InitializeLogic();
        }

        #endregion


        #region Logic

        void InitializeLogic() {
        }

        #endregion


        #region IDynamicWindowScene methods

        /// <summary>
        /// Ignores all three arguments and does not call Show.
        /// </summary>
        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext) {
        }

        #endregion
        
    }
}
