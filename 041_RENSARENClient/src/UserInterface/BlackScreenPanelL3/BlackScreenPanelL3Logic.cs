/*
 * Builds the logic for a panel made only of its root element. The constructor passes the asset
 * path and bundle to the base, then creates a root panel with no parent and sets it as the
 * inherited Panel.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL3;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.BlackScreenPanelL3
{
	public class BlackScreenPanelL3Logic : AParsedUserInterfaceBase, IBlackScreenPanelL3
	{
		public ILogicPanel BlackScreenPanelL3 { get; private set; }
		
		public BlackScreenPanelL3Logic(AssetBundle source) : base("UserInterface/MetaUI/Panels/BlackScreenPanelL3", source)
		{
			CreateLogicInstances();
		}
		
		private void CreateLogicInstances()		
		{
			// The list stays empty, since the root is not added to it and there are no children.
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			BlackScreenPanelL3 = new LogicPanel(null, "/BlackScreenPanelL3/BlackScreenPanelL3");
			Panel = BlackScreenPanelL3;
		}
		
		protected override void InitializeLogicClass()
		{
			
		}
		
	}
}
