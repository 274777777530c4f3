/*
 * Builds the logic for a panel made only of its root element. The constructor passes the asset
 * path and bundle to the base, then creates a parentless root panel and sets it as the inherited
 * Panel. It has no buttons, bindings or animations.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPlayerProfilePanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.BlackScreenPlayerProfilePanel
{
	public class BlackScreenPlayerProfilePanelLogic : AParsedUserInterfaceBase, IBlackScreenPlayerProfilePanel
	{
		public ILogicPanel BlackScreenPlayerProfilePanel { get; private set; }
		
		public BlackScreenPlayerProfilePanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/BlackScreenPlayerProfilePanel", source)
		{
			CreateLogicInstances();
		}
		
		private void CreateLogicInstances()		
		{
			// The list stays empty, since the root is not added to it and there are no children.
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			BlackScreenPlayerProfilePanel = new LogicPanel(null, "/BlackScreenPlayerProfilePanel/BlackScreenPlayerProfilePanel");
			Panel = BlackScreenPlayerProfilePanel;
		}
		
		protected override void InitializeLogicClass()
		{
			
		}
		
	}
}
