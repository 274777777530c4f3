namespace RENSAREN.Client.UserInterface.MetaUiBorderPanel
{
	using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
	using RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderPanel;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// LogicClass for generated user interface: the border that frames the loading and ready scenes.
	/// </summary>
	public class MetaUiBorderPanelLogic : AParsedUserInterfaceBase, IMetaUiBorderPanel
	{
		public ILogicPanel MetaUiBorderPanel { get; private set; }

		/// <summary>
		/// Constructor of MetaUiBorderPanelLogic
		/// </summary>
		/// <param name="source">Source file as AssetBundle</param>
		public MetaUiBorderPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/MetaUiBorderPanel", source)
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

			// The root panel has no parent and is not put in LogicElementList.
			MetaUiBorderPanel = new LogicPanel(null, "/MetaUiBorderPanel/MetaUiBorderPanel");
			Panel = MetaUiBorderPanel;
		}

		/// <summary>
		/// Will get called during initialization.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}
	}
}
