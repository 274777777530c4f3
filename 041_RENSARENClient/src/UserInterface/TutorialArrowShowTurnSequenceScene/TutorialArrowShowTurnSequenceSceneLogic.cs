/*
 * Builds a scene that places one turn-sequence tutorial arrow panel on an anchor at the Bottom
 * side. The constructor creates the anchor, stores the panel, attaches the panel to that anchor,
 * and then zeroes the panel's z position, in that order, since the attach step needs both objects.
 * The Panels and Anchors enumerations give the base scene exactly these two objects.
 * InitializeLogic and SetData do nothing.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowTurnSequencePanel;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowTurnSequenceScene;
using RENSAREN.Client.UserInterface.TutorialArrowShowTurnSequencePanel;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TutorialArrowShowTurnSequenceScene
{
    public class TutorialArrowShowTurnSequenceSceneLogic : ABaseUserInterfaceScene, ITutorialArrowShowTurnSequenceScene
    {
        #region Anchors

        public IAnchorWrapper Anchor_TutorialArrowShowTurnSequence0
        {
            get; private set;
        }

        #endregion


        #region Panels

        public ITutorialArrowShowTurnSequencePanel TutorialArrowShowTurnSequencePanel
        {
            get; private set;
        }

        #endregion

        #region UI Construction

        /// <summary>
        /// Evaluated lazily on every enumeration, so it returns the property's current value, which
        /// is null before the constructor has assigned it.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return TutorialArrowShowTurnSequencePanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_TutorialArrowShowTurnSequence0;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Supplies a new panel logic built with a null asset bundle, so each scene created through
        /// this overload owns a separate panel.
        /// </summary>
        public TutorialArrowShowTurnSequenceSceneLogic(ILogicRoot logicRoot) : this(logicRoot, new TutorialArrowShowTurnSequencePanelLogic(null)) { }

        public TutorialArrowShowTurnSequenceSceneLogic(ILogicRoot logicRoot, ITutorialArrowShowTurnSequencePanel tutorialarrowshowturnsequencepanel) : base(logicRoot)
        {
            // Created before the attach call below, which needs it; Side.Bottom is used with (0,
            // 0) and (-252, 114), the second vector holding the only nonzero values.
            Anchor_TutorialArrowShowTurnSequence0 = logicRoot.CreateAnchor("Anchor_TutorialArrowShowTurnSequence0", UIAnchor.Side.Bottom, new Vector2(0.0f, 0.0f), new Vector2(-252.0f, 114.0f));
            TutorialArrowShowTurnSequencePanel = tutorialarrowshowturnsequencepanel;
            logicRoot.AttachPanelToAnchor(TutorialArrowShowTurnSequencePanel, Anchor_TutorialArrowShowTurnSequence0);
            // Vector3 is a struct, so the property returns a copy; setting z alone would be lost
            // unless the full vector is assigned back, so (x, y, 3) ends up as (x, y, 0).
            Vector3 TutorialArrowShowTurnSequencePanelPosition = TutorialArrowShowTurnSequencePanel.Position;
            TutorialArrowShowTurnSequencePanelPosition.z = 0.0000f;
            TutorialArrowShowTurnSequencePanel.Position = TutorialArrowShowTurnSequencePanelPosition;

            InitializeLogic();
        }

        private void InitializeLogic()
        {
        }

        /// <summary>
        /// Ignores every argument, so calling it has no effect on the scene.
        /// </summary>
        public void SetData(
            ITriggerableElement triggerableElement,
            object content,
            IUIContext uiContext)
        { }

        #endregion
    }
}
