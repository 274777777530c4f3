/*
 * Builds a scene that holds one TestComic_02 panel on a single anchor at the center, with zero
 * offsets. The constructor creates the anchor, stores the panel, attaches it to the anchor and
 * resets its depth. Only after that does it run InitializeLogic. Panels and Anchors each give the
 * base scene exactly that one member.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TestComic_02;
using RENSAREN.Client.Interfaces.UserInterface.TestComic_02_Scene;
using RENSAREN.Client.UserInterface.TestComic_02;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.UserInterface.TestComic_02_Scene
{
    public class TestComic_02_SceneLogic : ABaseUserInterfaceScene, ITestComic_02_Scene
    {
        #region fields
        #endregion

        #region logicMembers
        public IAnchorWrapper Anchor_Center0 { get; private set; }
        public ITestComic_02 TestComic02 { get; private set; }
        #endregion

        #region ctor Parameters
        /// <summary>
        /// Each getter is an iterator that yields one item, so it reads the property when it is
        /// enumerated rather than when the scene is built.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels { get { yield return TestComic02; } }
        public override IEnumerable<IAnchorWrapper> Anchors { get { yield return Anchor_Center0; } }
        #endregion

        #region ctor
        /// <summary>
        /// Builds its own panel by passing null to a new TestComic_02Logic, then runs the full
        /// constructor below.
        /// </summary>
        public TestComic_02_SceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new TestComic_02Logic(null))
        {} 
        /// <summary>
        /// testcomic02 must not be null, since the Position read below would throw.
        /// </summary>
        public TestComic_02_SceneLogic(ILogicRoot logicRoot, ITestComic_02 testcomic02)
            : base(logicRoot)
        {
            Anchor_Center0 = logicRoot.CreateAnchor("Anchor_Center0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f));
            TestComic02 = testcomic02;
            logicRoot.AttachPanelToAnchor(TestComic02, Anchor_Center0);
            // Keeps x and y and sets only z to 0, after the panel is already on its anchor.
            TestComic02.Position = new Vector3(TestComic02.Position.x, TestComic02.Position.y, 0f);

            InitializeLogic( );
        }
        #endregion

        #region logicMethods
        private void InitializeLogic( )
        {
        }
        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
        {
            #region InjectedCode
            #endregion
        }
        #endregion
    }
}
