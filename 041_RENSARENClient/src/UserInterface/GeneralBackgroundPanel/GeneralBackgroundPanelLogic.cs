/*
 * Wraps one background panel for the UI logic layer. The constructor passes a resource path and
 * the given asset bundle to the base class. It then builds one LogicPanel with no parent and makes
 * it the base Panel, leaving LogicElementList empty and the initialization hook blank.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.GeneralBackgroundPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.GeneralBackgroundPanel
{
	public class GeneralBackgroundPanelLogic : AParsedUserInterfaceBase, IGeneralBackgroundPanel
	{
		public ILogicPanel GeneralBackgroundPanel { get; private set; }
		
		public GeneralBackgroundPanelLogic (AssetBundle source)
			: base("UserInterface/MetaUI/Panels/GeneralBackgroundPanel", source)
		{
			CreateLogicInstances();
		}
		
		private void CreateLogicInstances ()
		{
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			
			// This panel is not added to LogicElementList, so the list stays empty and the panel
			// is reached only through this property and Panel.
			GeneralBackgroundPanel = new LogicPanel(null, "/GeneralBackgroundPanel/GeneralBackgroundPanel");
			Panel = GeneralBackgroundPanel;
			
		}

		protected override void InitializeLogicClass()
		{
		}


	}
}
