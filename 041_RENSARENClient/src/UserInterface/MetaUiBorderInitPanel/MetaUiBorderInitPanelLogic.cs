#pragma warning disable
namespace RENSAREN.Client.UserInterface.MetaUiBorderInitPanel
{
	using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
	using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
	using RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderInitPanel;
	using System.Collections.Generic;
	using UnityEngine;

/// <summary>
/// LogicClass for generated user interface
/// </summary>
	public class MetaUiBorderInitPanelLogic : AParsedUserInterfaceBase, IMetaUiBorderInitPanel
	{
		private ILogicPanel _MetaUiBorderInitPanel;

		public ILogicPanel MetaUiBorderInitPanel
		{
			get => _MetaUiBorderInitPanel; 
			private set { _MetaUiBorderInitPanel = value; }
		} 

		/// <summary>
		/// Constructor of MetaUiBorderInitPanelLogic
		/// </summary>
		/// <param name="source">Source file as AssetBundle</param>
		public MetaUiBorderInitPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/MetaUiBorderInitPanel", source)
		{
			// Called from the constructor so the root Panel is set before the base class uses it.
			CreateLogicInstances();
		}

		/// <summary>
		/// Create all instances of all logic elements
		/// </summary>
		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();

			// The root panel has no parent and is not put in LogicElementList, leaving that list
			// empty for this panel.
			MetaUiBorderInitPanel = new LogicPanel(null, "/MetaUiBorderInitPanel/MetaUiBorderInitPanel");
			Panel = MetaUiBorderInitPanel;
		}

		/// <summary>
		/// Will get called during initialization.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}
	}
}
#pragma warning restore
