/*
 * Creates the logic side of a panel that holds no interactive elements. The base class receives
 * the layout path and asset bundle, and the constructor registers one logic panel as the root
 * Panel. InitializeLogicClass is left empty.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.PlayerBarBackgroundPanel;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.PlayerBarBackgroundPanel
{
	public class PlayerBarBackgroundPanelLogic : AParsedUserInterfaceBase, IPlayerBarBackgroundPanel
	{

		#region Constructors

		public PlayerBarBackgroundPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/PlayerBarBackgroundPanel", source)
		{
			CreateLogicInstances();
		}

		#endregion

		#region LogicElementAccess

		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();

			PlayerBarBackgroundPanel = new LogicPanel(null, @"/PlayerBarBackgroundPanel/PlayerBarBackgroundPanel");
			// Panel tells the base class which element is the root; LogicElementList stays empty
			// because this panel has no children.
			Panel = PlayerBarBackgroundPanel;
		}

		public ILogicPanel PlayerBarBackgroundPanel { get; private set; }

		#endregion

		#region AParsedUserInterfaceBase

		protected override void InitializeLogicClass()
		{

		}

		#endregion
	}
}
