/*
 * Builds the logic-side model of a single-panel user interface loaded from a fixed resource path
 * in the given asset bundle. The model holds only the root panel, with no child elements, and the
 * panel is exposed both as its own property and as the inherited Panel.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowUpcoming;

namespace RENSAREN.Client.UserInterface.TutorialArrowUpcoming
{
	public class TutorialArrowUpcomingLogic : AParsedUserInterfaceBase, ITutorialArrowUpcoming
	{
		public ILogicPanel TutorialArrowUpcoming { get; private set; }

		public TutorialArrowUpcomingLogic(UnityEngine.AssetBundle source)
			: base("UserInterface/CombatUI/Panels/TutorialArrowUpcoming", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances() 
		{
		    // The list stays empty because this panel has no child elements to register.
		    LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            this.TutorialArrowUpcoming = new LogicPanel(null, "/TutorialArrowUpcoming/TutorialArrowUpcoming");

      		// Panel and the TutorialArrowUpcoming property refer to the same LogicPanel instance.
      		Panel = TutorialArrowUpcoming;
		}

		protected override void InitializeLogicClass()
		{}
	}
}
