/*
 * Builds a UI scene that shows one panel on one screen anchor. The constructor creates the anchor,
 * attaches the given panel to it, resets the panel's z position to zero and then runs an
 * initialization hook that is empty. Panels and Anchors each yield that single panel or anchor as
 * a one-element iterator, so each enumeration reads the property's current value. SetData accepts
 * trigger data but ignores it.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.TutorialArrowShellCategoryScene
{
    using global::Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using global::Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using global::Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using global::Dalvevio.Unity.Interfaces.Wrapper;
    using global::Dalvevio.Unity.NGUI.Internal;
    using global::RENSAREN.Client.Interfaces.UserInterface;
    using global::RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShellCategoryPanel;
    using global::RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShellCategoryScene;
    using global::RENSAREN.Client.UserInterface.TutorialArrowShellCategoryPanel;
    using global::RENSAREN.Core.Compability.Interfaces.Trigger;
    using global::UnityEngine;

    public class TutorialArrowShellCategorySceneLogic : ABaseUserInterfaceScene, ITutorialArrowShellCategoryScene
    {
        private IAnchorWrapper _Anchor_TutorialArrowShowTurnSequence0;
        private ITutorialArrowShellCategoryPanel _TutorialArrowShellCategoryPanel;
    
        public IAnchorWrapper Anchor_TutorialArrowShowTurnSequence0
        {
            get { return _Anchor_TutorialArrowShowTurnSequence0; }
            private set { _Anchor_TutorialArrowShowTurnSequence0 = value; }
        }
    
        public ITutorialArrowShellCategoryPanel TutorialArrowShellCategoryPanel
        {
            get { return _TutorialArrowShellCategoryPanel; }
            private set { _TutorialArrowShellCategoryPanel = value; }
        }
    
        /// <summary>
        /// An iterator block runs only when enumerated, so it yields whatever the property holds at
        /// that moment. This scene has exactly one panel.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return TutorialArrowShellCategoryPanel;
            }
        }
        
        /// <summary>
        /// Yields the single anchor created in the constructor, lazily like Panels.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_TutorialArrowShowTurnSequence0;
            }
        }
    
        /// <summary>
        /// The convenience constructor builds a default panel with a null asset bundle and chains
        /// to the two-argument constructor, so both paths go through the same anchor setup.
        /// </summary>
        public TutorialArrowShellCategorySceneLogic( ILogicRoot logicRoot ) : this( logicRoot, new TutorialArrowShellCategoryPanelLogic( null ) )
        {}
        
        public TutorialArrowShellCategorySceneLogic( ILogicRoot logicRoot, ITutorialArrowShellCategoryPanel tutorialarrowshellcategorypanel ) : base( logicRoot )
        {
            // The anchor must be created first because the attach call below needs it. It is
            // placed on the bottom side with vectors (0, 0) and (138, 170).
            Anchor_TutorialArrowShowTurnSequence0 = logicRoot.CreateAnchor( "Anchor_TutorialArrowShowTurnSequence0", UIAnchor.Side.Bottom, new Vector2( 0.0f, 0.0f ), new Vector2( 138.0f, 170.0f ) );
            TutorialArrowShellCategoryPanel = tutorialarrowshellcategorypanel;
            logicRoot.AttachPanelToAnchor( TutorialArrowShellCategoryPanel, Anchor_TutorialArrowShowTurnSequence0 );
            // The z reset runs after attachment, so x and y keep whatever attachment produced and
            // only depth is forced to zero; for example, (10, 20, 5) becomes (10, 20, 0).
            TutorialArrowShellCategoryPanel.Position = new Vector3( TutorialArrowShellCategoryPanel.Position.x, TutorialArrowShellCategoryPanel.Position.y, 0.0f );
            // Called last, once the anchor and panel are in place; it currently does nothing.
            InitializeLogic();
        }
        
        private void InitializeLogic()
        {}
        
        /// <summary>
        /// All three arguments are ignored, so calling this has no effect on the scene.
        /// </summary>
        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
        {    
        }
    }
}
