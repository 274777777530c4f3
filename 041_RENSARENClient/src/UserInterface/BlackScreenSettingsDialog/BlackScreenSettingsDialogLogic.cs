/*
 * Builds the logic for a dialog made only of its root element. The constructor passes the asset
 * path and bundle to the base, then creates a parentless root panel and sets it as the inherited
 * Panel. It has no buttons, bindings or animations.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenSettingsDialog;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.BlackScreenSettingsDialog
{
	public class BlackScreenSettingsDialogLogic : AParsedUserInterfaceBase, IBlackScreenSettingsDialog
	{
		public ILogicPanel BlackScreenSettingsDialog { get; private set; }
		
		public BlackScreenSettingsDialogLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/BlackScreenSettingsDialog", source)
		{
			CreateLogicInstances();
		}
		
		private void CreateLogicInstances()		
		{
			// The list stays empty, since the root is not added to it and there are no children.
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			BlackScreenSettingsDialog = new LogicPanel(null, "/BlackScreenSettingsDialog/BlackScreenSettingsDialog");
			Panel = BlackScreenSettingsDialog;
		}
		
		protected override void InitializeLogicClass()
		{
			
		}
		
	}
}
