/*
 * Builds the logic for a panel made only of its root element. The constructor passes the asset
 * path and bundle to the base, then creates a root panel with no parent and sets it as the
 * inherited Panel.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL5;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.BlackScreenPanelL5
{
	public class BlackScreenPanelL5Logic : AParsedUserInterfaceBase, IBlackScreenPanelL5
	{
		public ILogicPanel BlackScreenPanelL5 { get; private set; }
		
		public BlackScreenPanelL5Logic(AssetBundle source) : base("UserInterface/MetaUI/Panels/BlackScreenPanelL5", source)
		{
			CreateLogicInstances();
		}
		
		private void CreateLogicInstances()		
		{
			// The list stays empty, since the root is not added to it and there are no children.
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			BlackScreenPanelL5 = new LogicPanel(null, "/BlackScreenPanelL5/BlackScreenPanelL5");
			Panel = BlackScreenPanelL5;
		}
		
		protected override void InitializeLogicClass()
		{
			
		}
		
	}
}
