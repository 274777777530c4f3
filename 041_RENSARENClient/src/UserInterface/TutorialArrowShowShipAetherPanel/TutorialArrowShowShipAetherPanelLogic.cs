/*
 * Describes a ship aether tutorial arrow panel taken from its combat UI panel resource path. After
 * the base constructor receives the path and bundle, the panel creates one logic panel and stores
 * it both in its own property and in the inherited Panel. It registers no further logic elements
 * and leaves the class-specific initialization hook empty.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.TutorialArrowShowShipAetherPanel
{
    using global::Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using global::Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using global::Dalvevio.Unity.Interfaces.LogicConnection;
    using global::Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using global::Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using global::Dalvevio.Unity.Interfaces.Wrapper;
    using global::Dalvevio.Unity.NGUI.Internal;
    using global::RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowShipAetherPanel;
    using global::RENSAREN.Client.Interfaces.UserInterface;
    using global::RENSAREN.Core.Compability.Interfaces.Trigger;
    using global::UnityEngine;

    public class TutorialArrowShowShipAetherPanelLogic : AParsedUserInterfaceBase, ITutorialArrowShowShipAetherPanel
    {
        private ILogicPanel _TutorialArrowShowShipAetherPanel;
        public ILogicPanel TutorialArrowShowShipAetherPanel
        {
            get { return _TutorialArrowShowShipAetherPanel; }
            private set { _TutorialArrowShowShipAetherPanel = value; }
        }
        /// <summary>
        /// The body runs only after the base constructor finishes, following C# construction order,
        /// and then fills in the logic instances.
        /// </summary>
        public TutorialArrowShowShipAetherPanelLogic( AssetBundle source ) : base( "UserInterface/CombatUI/Panels/TutorialArrowShowShipAetherPanel", source )
        {
            CreateLogicInstances();
        }
        
		private void CreateLogicInstances()
		{
			// An empty list means the panel itself is the only logic object this class creates.
			LogicElementList = new List<ILogicElement>();
			
			TutorialArrowShowShipAetherPanel = new LogicPanel( null, "/TutorialArrowShowShipAetherPanel/TutorialArrowShowShipAetherPanel" );
			// Both Panel and TutorialArrowShowShipAetherPanel reference this one instance.
			Panel = TutorialArrowShowShipAetherPanel;
		}
		
		/// <summary>
		/// Empty because there are no elements to wire up.
		/// </summary>
		protected override void InitializeLogicClass()
		{}       
    }
}
