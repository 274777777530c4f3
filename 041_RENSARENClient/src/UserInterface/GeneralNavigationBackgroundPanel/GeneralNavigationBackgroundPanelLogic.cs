/*
 * Wraps one navigation background panel for the UI logic layer. The constructor passes a resource
 * path and the given asset bundle to the base class. It then builds one LogicPanel with no parent
 * and makes it the base Panel. LogicElementList is left empty and InitializeLogicClass does
 * nothing.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.GeneralNavigationBackgroundPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.GeneralNavigationBackgroundPanel
{
	public class GeneralNavigationBackgroundPanelLogic : AParsedUserInterfaceBase, IGeneralNavigationBackgroundPanel
	{
		public ILogicPanel GeneralNavigationBackgroundPanel { get; private set; }
		
		public GeneralNavigationBackgroundPanelLogic (AssetBundle source)
			: base("UserInterface/MetaUI/Panels/GeneralNavigationBackgroundPanel", source)
		{
			CreateLogicInstances();
		}
		
		private void CreateLogicInstances ()
		{
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			
			// The panel is not added to LogicElementList; it is exposed only through this property
			// and the base Panel.
			GeneralNavigationBackgroundPanel = new LogicPanel(null, "/GeneralNavigationBackgroundPanel/GeneralNavigationBackgroundPanel");
			Panel = GeneralNavigationBackgroundPanel;
			
		}

		protected override void InitializeLogicClass()
		{
		}


	}
}
