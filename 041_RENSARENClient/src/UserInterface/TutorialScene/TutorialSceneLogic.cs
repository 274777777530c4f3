/*
 * Builds a tutorial scene from two panels, a black screen and a tutorial window, each attached to
 * its own center anchor created on the logic root. Panels and Anchors both list the black-screen
 * item before the tutorial-window one. Chained constructors let a caller pass its own panels, fall
 * back to new default panels, or also hand in a tutorial dialog view model.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.TutorialScene;
using RENSAREN.Client.Interfaces.UserInterface.TutorialWindowPanel;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.UserInterface.BlackScreenPanel;
using RENSAREN.Client.UserInterface.TutorialWindowPanel;

namespace RENSAREN.Client.UserInterface.TutorialScene
{
    public class TutorialSceneLogic : ABaseUserInterfaceScene, ITutorialScene
    {
        public IAnchorWrapper _Anchor_BlackScreen0 { get; private set; }

        public IAnchorWrapper _Anchor_TutorialWindow1 { get; private set; }

        public IBlackScreenPanel BlackScreenPanel { get; private set; }

        public ITutorialWindowPanel TutorialWindowPanel { get; private set; }

        /// <summary>
        /// Yields the current property values, so a panel replaced later is the one reported.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return BlackScreenPanel;
                yield return TutorialWindowPanel;
            }
        }

        public override System.Collections.Generic.IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return _Anchor_BlackScreen0;
                yield return _Anchor_TutorialWindow1;
            }
        }

        /// <summary>
        /// Default panels are created with a null source.
        /// </summary>
        public TutorialSceneLogic(ILogicRoot logicRoot) : this(
            logicRoot,
            new BlackScreenPanelLogic(null),
            new TutorialWindowPanelLogic(null))
        {}

        public TutorialSceneLogic(
            ILogicRoot logicRoot, 
            IBlackScreenPanel blackscreenpanel, 
            ITutorialWindowPanel tutorialwindowpanel) : base (logicRoot)
        {
            // Differs from the tutorial window anchor only in the second vector, whose y is 0 here
            // and 260 there.
            _Anchor_BlackScreen0 = logicRoot.CreateAnchor(
                "_Anchor_BlackScreen0",
                UIAnchor.Side.Center,
                new UnityEngine.Vector2(0f, 0f),
                new UnityEngine.Vector2(0f, 0f),
                null,
                0f);
            BlackScreenPanel = blackscreenpanel;
            logicRoot.AttachPanelToAnchor(BlackScreenPanel, _Anchor_BlackScreen0);
            // Read after attaching, so x and y keep whatever the attach produced while z is forced
            // to 0.
            BlackScreenPanel.Position = new UnityEngine.Vector3(
                BlackScreenPanel.Position.x,
                BlackScreenPanel.Position.y,
                0f);

            _Anchor_TutorialWindow1 = logicRoot.CreateAnchor(
                "_Anchor_TutorialWindow1",
                UIAnchor.Side.Center,
                new UnityEngine.Vector2(0f, 0f),
                new UnityEngine.Vector2(0f, 260f),
                null,
                0f);
            TutorialWindowPanel = tutorialwindowpanel;
            logicRoot.AttachPanelToAnchor(TutorialWindowPanel, _Anchor_TutorialWindow1);
            // Same z reset as the black screen panel, applied after attaching to its anchor.
            TutorialWindowPanel.Position = new UnityEngine.Vector3(
                TutorialWindowPanel.Position.x,
                TutorialWindowPanel.Position.y,
                0f);

            // The body is empty, so this call runs last with no effect.
            InitializeLogic();
        }

        public TutorialSceneLogic(
            ILogicRoot logicRoot,
            ITutorialDialogViewModel tutorial) : this(logicRoot)
        {
            // Runs after this(logicRoot) has built and attached the panels. Passing Dispose gives
            // the window a callback that disposes the whole scene.
            TutorialWindowPanel.SetData(tutorial, Dispose);
        }

        private void InitializeLogic()
        {
        }
    }
}
