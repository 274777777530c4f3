/*
 * Builds the logic for a panel made only of its root element. The constructor passes the asset
 * path and bundle to the base, then creates a root panel with no parent and sets it as the
 * inherited Panel.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL4;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.BlackScreenPanelL4
{
	public class BlackScreenPanelL4Logic : AParsedUserInterfaceBase, IBlackScreenPanelL4
	{
		public ILogicPanel BlackScreenPanelL4 { get; private set; }
		
		public BlackScreenPanelL4Logic(AssetBundle source) : base("UserInterface/MetaUI/Panels/BlackScreenPanelL4", source)
		{
			CreateLogicInstances();
		}
		
		private void CreateLogicInstances()		
		{
			// The list stays empty, since the root is not added to it and there are no children.
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			BlackScreenPanelL4 = new LogicPanel(null, "/BlackScreenPanelL4/BlackScreenPanelL4");
			Panel = BlackScreenPanelL4;
		}
		
		protected override void InitializeLogicClass()
		{
			
		}
		
	}
}
