/*
 * Builds a scene that holds one comic panel on one centred anchor. The one-argument constructor
 * supplies a default TestComic_01Logic built with a null source and forwards to the two-argument
 * constructor. That constructor creates the anchor, stores the panel, attaches the panel to the
 * anchor and then resets the panel's depth. Panels and Anchors each report just those two objects
 * to the base scene.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TestComic_01;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.Client.Interfaces.UserInterface.TestComic_01_Scene;
using RENSAREN.Client.UserInterface.TestComic_01;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TestComic_01_Scene
{
    public class TestComic_01_SceneLogic : ABaseUserInterfaceScene, ITestComic_01_Scene
    {
        private IAnchorWrapper _anchor_Center0;
        private ITestComic_01 _testComic011;

        /// <summary>
        /// Erzeugungsmethode bei Verwendung interner Logikimplementation
        /// </summary>
        public TestComic_01_SceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new TestComic_01Logic(null))
        {
        }

        /// <summary>
        /// Erzeugungsmethode bei Verwendung externer Logikimplementationen
        /// </summary>
        public TestComic_01_SceneLogic(ILogicRoot logicRoot, ITestComic_01 testcomic01)
            : base(logicRoot)
        {
            // The anchor is created first because the attach call below needs it as its target;
            // both offset vectors are zero and the side is Center.
            Anchor_Center0 = logicRoot.CreateAnchor("Anchor_Center0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);

            this.TestComic01 = testcomic01;

            logicRoot.AttachPanelToAnchor(TestComic01, Anchor_Center0);
            // Rebuilds the position from the current x and y so that only z changes, to 0; it runs
            // after attaching, so it reads the position as it stands at that point.
            TestComic01.Position = new Vector3(TestComic01.Position.x, TestComic01.Position.y, 0f);

            InitializeLogic();
        }

        private void InitializeLogic()
        {
        }

        public IAnchorWrapper Anchor_Center0
        {
            get { return _anchor_Center0; }
            private set { _anchor_Center0 = value; }
        }

        public ITestComic_01 TestComic01
        {
            get { return _testComic011; }
            private set { _testComic011 = value; }
        }

        public override IEnumerable<IUserInterfaceBase> Panels
        {
            // The iterator yields one panel and stops, so the base scene always sees a sequence of
            // exactly one element, read when enumerated rather than when constructed.
            get { yield return TestComic01; }
        }
        
        /// <summary>
        /// Like Panels, this yields the single anchor created in the constructor.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get { yield return Anchor_Center0; }
        }

        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
        {
        }
    }
}
