/*
 * Builds a tutorial scene that shows one player-profile arrow panel on a single top-side anchor.
 * Construction follows a fixed order: create the anchor from the logic root, store the panel,
 * attach it, then reset its z position to zero. Panels and Anchors each yield that one stored
 * element. SetData does nothing, so data passed in by a dynamic window caller never reaches the
 * panel.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowPlayerProfileScene;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowPlayerProfile;
using RENSAREN.Client.UserInterface.TutorialArrowPlayerProfile;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.UserInterface.TutorialArrowPlayerProfileScene
{
    public class TutorialArrowPlayerProfileSceneLogic : ABaseUserInterfaceScene, ITutorialArrowPlayerProfileScene, IDynamicWindowScene
    {
        private IAnchorWrapper anchor_TutorialArrowPlayerProfile0;
        public IAnchorWrapper Anchor_TutorialArrowPlayerProfile0
        {
            get{return anchor_TutorialArrowPlayerProfile0;}
            private set{anchor_TutorialArrowPlayerProfile0 = value;}
        }

        private ITutorialArrowPlayerProfile tutorialArrowPlayerProfile;
        public ITutorialArrowPlayerProfile TutorialArrowPlayerProfile
        {
            get{return tutorialArrowPlayerProfile;}
            private set{tutorialArrowPlayerProfile = value;}
        }

        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return this.TutorialArrowPlayerProfile;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return this.Anchor_TutorialArrowPlayerProfile0;
            }
        }

        /// <summary>
        /// Creates a default TutorialArrowPlayerProfileLogic with a null asset bundle and delegates
        /// to the constructor that takes the panel as a parameter.
        /// </summary>
        public TutorialArrowPlayerProfileSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new TutorialArrowPlayerProfileLogic(null))
        {
        }

        public TutorialArrowPlayerProfileSceneLogic(ILogicRoot logicRoot, ITutorialArrowPlayerProfile tutorialarrowplayerprofile)
            : base(logicRoot)
        {
            // Unlike the move-camera scene, this anchor uses Side.Top and a second vector of (0,
            // -115); the other arguments match.
            this.Anchor_TutorialArrowPlayerProfile0 = logicRoot.CreateAnchor("Anchor_TutorialArrowPlayerProfile0", UIAnchor.Side.Top, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, -115f), null, 0f);
            this.TutorialArrowPlayerProfile = tutorialarrowplayerprofile;
            logicRoot.AttachPanelToAnchor(this.TutorialArrowPlayerProfile, Anchor_TutorialArrowPlayerProfile0);
            // Done after attaching, so a zero z is what remains; x and y are read back and kept.
            this.TutorialArrowPlayerProfile.Position = new UnityEngine.Vector3(this.TutorialArrowPlayerProfile.Position.x, this.TutorialArrowPlayerProfile.Position.y, 0f);
            this.InitializeLogic();
        }

        private void InitializeLogic()
        {
        }

        /// <summary>
        /// Empty: the trigger element, content and context are all ignored, and unlike the
        /// move-camera scene nothing is forwarded to the panel.
        /// </summary>
        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
        {
        }
    }
}
