/*
 * Describes the navigation background panel as logic elements loaded from a fixed resource path in
 * the given asset bundle. The constructor creates a root panel with a background sprite and a
 * shadow sprite beneath it. Each element is registered both in LogicElementList and in the root
 * panel's Children.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.NavigationBackgroundPanel;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.NavigationBackgroundPanel {
	public class NavigationBackgroundPanelLogic : AParsedUserInterfaceBase, INavigationBackgroundPanel {
		public ILogicPanel NavigationBackgroundPanel { get; private set; }
		public ILogicSprite Background { get; private set; }
		public ILogicSprite Shadow { get; private set; }
		
		public NavigationBackgroundPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/NavigationBackgroundPanel", source) {
			CreateLogicInstances();
		}

		private void CreateLogicInstances() {
			LogicElementList = new List<ILogicElement>();

			// The root panel has no parent, and the children's paths sit under its name.
			NavigationBackgroundPanel = new LogicPanel(null, "/NavigationBackgroundPanel/NavigationBackgroundPanel");
			LogicElementList.Add(NavigationBackgroundPanel);

			Background = new LogicSprite(NavigationBackgroundPanel, "/NavigationBackgroundPanel/Background");
			LogicElementList.Add(Background);
			NavigationBackgroundPanel.Children.Add(Background);

			Shadow = new LogicSprite(NavigationBackgroundPanel, "/NavigationBackgroundPanel/Shadow");
			LogicElementList.Add(Shadow);
			NavigationBackgroundPanel.Children.Add(Shadow);
		}

		/// <summary>
		/// Nothing beyond element creation is needed here.
		/// </summary>
		override protected void InitializeLogicClass() {
		}
	}
}
