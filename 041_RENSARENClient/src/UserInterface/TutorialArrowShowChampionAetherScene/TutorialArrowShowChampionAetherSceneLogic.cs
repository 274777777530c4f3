/*
 * Builds a UI scene that shows one champion aether arrow panel on a single screen anchor. The
 * constructor creates the anchor, attaches the given panel, keeps its x and y while forcing z to
 * zero, and then calls an empty initialization hook. Panels and Anchors each yield the single
 * panel or anchor through iterators, so they reflect the property values at enumeration time.
 * SetData takes trigger data and does nothing with it.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.TutorialArrowShowChampionAetherScene
{
    using global::Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using global::Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using global::Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using global::Dalvevio.Unity.Interfaces.Wrapper;
    using global::Dalvevio.Unity.NGUI.Internal;
    using global::RENSAREN.Client.Interfaces.UserInterface;
    using global::RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowChampionAetherPanel;
    using global::RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowChampionAetherScene;
    using global::RENSAREN.Client.UserInterface.TutorialArrowShowChampionAetherPanel;
    using global::RENSAREN.Core.Compability.Interfaces.Trigger;
    using global::UnityEngine;

    public class TutorialArrowShowChampionAetherSceneLogic : ABaseUserInterfaceScene, ITutorialArrowShowChampionAetherScene
    {
        private IAnchorWrapper _Anchor_TutorialArrowShowChampionAether0;
        private ITutorialArrowShowChampionAetherPanel _TutorialArrowShowChampionAetherPanel;
    
        public IAnchorWrapper Anchor_TutorialArrowShowChampionAether0
        {
            get { return _Anchor_TutorialArrowShowChampionAether0; }
            private set { _Anchor_TutorialArrowShowChampionAether0 = value; }
        }
    
        public ITutorialArrowShowChampionAetherPanel TutorialArrowShowChampionAetherPanel
        {
            get { return _TutorialArrowShowChampionAetherPanel; }
            private set { _TutorialArrowShowChampionAetherPanel = value; }
        }
    
        /// <summary>
        /// A one-element iterator evaluated on enumeration, so it yields the panel property's value
        /// at that time.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return TutorialArrowShowChampionAetherPanel;
            }
        }
        
        /// <summary>
        /// Yields the single anchor built in the constructor; like Panels, it is evaluated lazily.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_TutorialArrowShowChampionAether0;
            }
        }
    
        /// <summary>
        /// Supplies a default panel built with a null asset bundle and delegates to the
        /// two-argument constructor, so all setup lives in one place.
        /// </summary>
        public TutorialArrowShowChampionAetherSceneLogic( ILogicRoot logicRoot ) : this( logicRoot, new TutorialArrowShowChampionAetherPanelLogic( null ) )
        {}
        
        public TutorialArrowShowChampionAetherSceneLogic( ILogicRoot logicRoot, ITutorialArrowShowChampionAetherPanel tutorialarrowshowchampionaetherpanel ) : base( logicRoot )
        {
            // The anchor must exist before the panel is attached to it. It sits on the
            // bottom-right side with vectors (0, 0) and (-38, 123).
            Anchor_TutorialArrowShowChampionAether0 = logicRoot.CreateAnchor( "Anchor_TutorialArrowShowChampionAether0", UIAnchor.Side.BottomRight, new Vector2( 0.0f, 0.0f ), new Vector2( -38.0f, 123.0f ) );
            TutorialArrowShowChampionAetherPanel = tutorialarrowshowchampionaetherpanel;
            // The panel property is assigned just above, so the attach call receives the caller's
            // panel rather than a null field.
            logicRoot.AttachPanelToAnchor( TutorialArrowShowChampionAetherPanel, Anchor_TutorialArrowShowChampionAether0 );
            // Runs after attachment so only depth is overridden; for example, a position of (-5,
            // 40, 3) becomes (-5, 40, 0).
            TutorialArrowShowChampionAetherPanel.Position = new Vector3( TutorialArrowShowChampionAetherPanel.Position.x, TutorialArrowShowChampionAetherPanel.Position.y, 0.0f );
            // Must stay last so any future logic sees a fully attached panel; it is empty now.
            InitializeLogic();
        }
        
        private void InitializeLogic()
        {}
        
        /// <summary>
        /// Accepts the trigger element, content and UI context but ignores all of them.
        /// </summary>
        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
        {    
        }
    }
}
