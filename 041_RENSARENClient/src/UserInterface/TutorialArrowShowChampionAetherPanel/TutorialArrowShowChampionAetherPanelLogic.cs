/*
 * Describes a tutorial arrow panel loaded from the combat UI panel resource path. The constructor
 * passes that path and the asset bundle to the base class, then creates a single logic panel that
 * is stored both in this class's property and in the inherited Panel. No further logic elements
 * are registered, and the class-specific initialization hook is empty.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.TutorialArrowShowChampionAetherPanel
{
    using global::Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using global::Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using global::Dalvevio.Unity.Interfaces.LogicConnection;
    using global::Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using global::Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using global::Dalvevio.Unity.Interfaces.Wrapper;
    using global::Dalvevio.Unity.NGUI.Internal;
    using global::RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowChampionAetherPanel;
    using global::RENSAREN.Client.Interfaces.UserInterface;
    using global::RENSAREN.Core.Compability.Interfaces.Trigger;
    using global::UnityEngine;

    public class TutorialArrowShowChampionAetherPanelLogic : AParsedUserInterfaceBase, ITutorialArrowShowChampionAetherPanel
    {
        private ILogicPanel _TutorialArrowShowChampionAetherPanel;
        public ILogicPanel TutorialArrowShowChampionAetherPanel
        {
            get { return _TutorialArrowShowChampionAetherPanel; }
            private set { _TutorialArrowShowChampionAetherPanel = value; }
        }
        /// <summary>
        /// Under C# construction order, the body runs after the base constructor returns, so
        /// LogicElementList and Panel are set only after base setup finishes.
        /// </summary>
        public TutorialArrowShowChampionAetherPanelLogic( AssetBundle source ) : base( "UserInterface/CombatUI/Panels/TutorialArrowShowChampionAetherPanel", source )
        {
            CreateLogicInstances();
        }
        
		private void CreateLogicInstances()
		{
			// The list stays empty; this panel has no logic elements besides the panel itself.
			LogicElementList = new List<ILogicElement>();
			
			TutorialArrowShowChampionAetherPanel = new LogicPanel( null, "/TutorialArrowShowChampionAetherPanel/TutorialArrowShowChampionAetherPanel" );
			// Panel and the TutorialArrowShowChampionAetherPanel property reference the same
			// object, so either can be used to reach it.
			Panel = TutorialArrowShowChampionAetherPanel;
		}
		
		/// <summary>
		/// No class-specific initialization is needed for a panel without elements.
		/// </summary>
		protected override void InitializeLogicClass()
		{}       
    }
}
