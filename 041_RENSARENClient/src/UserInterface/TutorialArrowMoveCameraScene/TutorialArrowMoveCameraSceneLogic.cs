/*
 * Builds a tutorial scene that holds a single move-camera arrow panel pinned to one centred
 * anchor. The constructor runs in a fixed order: it creates the anchor through the logic root,
 * stores the panel, attaches the panel to the anchor, and then forces the panel's z position to
 * zero. Both properties are therefore set once construction returns. Panels and Anchors each
 * report exactly that one element, and SetData forwards to the panel while discarding all three of
 * its arguments.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowMoveCameraScene;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowMoveCameraPanel;
using RENSAREN.Client.UserInterface.TutorialArrowMoveCameraPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.UserInterface.TutorialArrowMoveCameraScene
{
    public class TutorialArrowMoveCameraSceneLogic : ABaseUserInterfaceScene, ITutorialArrowMoveCameraScene, IDynamicWindowScene
    {
        private IAnchorWrapper anchor_TutorialArrowMoveCamera0;
        public IAnchorWrapper Anchor_TutorialArrowMoveCamera0
        {
            get{return anchor_TutorialArrowMoveCamera0;}
            private set{anchor_TutorialArrowMoveCamera0 = value;}
        }

        private ITutorialArrowMoveCameraPanel tutorialArrowMoveCameraPanel;
        public ITutorialArrowMoveCameraPanel TutorialArrowMoveCameraPanel
        {
            get{return tutorialArrowMoveCameraPanel;}
            private set{tutorialArrowMoveCameraPanel = value;}
        }

        /// <summary>
        /// Iterator getter that reads the property again on each enumeration, so it always yields
        /// exactly one element: whatever panel is current at that moment.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return this.TutorialArrowMoveCameraPanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return this.Anchor_TutorialArrowMoveCamera0;
            }
        }

        /// <summary>
        /// Convenience constructor that builds its own TutorialArrowMoveCameraPanelLogic with a
        /// null argument and chains to the two-argument constructor; use that overload to inject a
        /// different panel.
        /// </summary>
        public TutorialArrowMoveCameraSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new TutorialArrowMoveCameraPanelLogic(null))
        {
        }

        public TutorialArrowMoveCameraSceneLogic(ILogicRoot logicRoot, ITutorialArrowMoveCameraPanel tutorialarrowmovecamerapanel)
            : base(logicRoot)
        {
            // The anchor's name matches its property name, its side is Center, and both vector
            // arguments are zero.
            this.Anchor_TutorialArrowMoveCamera0 = logicRoot.CreateAnchor("Anchor_TutorialArrowMoveCamera0", UIAnchor.Side.Center, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, 0f), null, 0f);
            this.TutorialArrowMoveCameraPanel = tutorialarrowmovecamerapanel;
            logicRoot.AttachPanelToAnchor(this.TutorialArrowMoveCameraPanel, Anchor_TutorialArrowMoveCamera0);
            // Runs after attaching, so any z value the panel holds at this point is replaced by 0
            // while x and y are kept.
            this.TutorialArrowMoveCameraPanel.Position = new UnityEngine.Vector3(this.TutorialArrowMoveCameraPanel.Position.x, this.TutorialArrowMoveCameraPanel.Position.y, 0f);
            this.InitializeLogic();
        }

        private void InitializeLogic()
        {
        }

        /// <summary>
        /// The trigger element, content and UI context are not passed on; only the panel's
        /// parameterless SetData is called.
        /// </summary>
        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
        {
            this.TutorialArrowMoveCameraPanel.SetData();
        }
    }
}
