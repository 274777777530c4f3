/*
 * Creates the logic objects for an image panel that holds a single texture. The constructor passes
 * the resource path and asset bundle to the base and then calls CreateLogicInstances. That method
 * makes the root panel with a null parent, sets it as Panel, and adds the Texture child to both
 * LogicElementList and Children. The class has no SetData and no bindings, so callers work through
 * the Texture property directly.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.InfoImagePanel
{
	/// <summary>
	/// Represents the logic component for <c>MetaUI/Panels/InfoImagePanel</c> user interface.
	/// </summary>
	public class InfoImagePanelLogic : AParsedUserInterfaceBase, RENSAREN.Client.Interfaces.UserInterface.InfoImagePanel.IInfoImagePanel
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the InfoImagePanelLogic class.
		/// </summary>
		/// <param name="source">The AssetBundle.</param>
		public InfoImagePanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/InfoImagePanel", source)
		{
			// This call fills InfoImagePanel and Texture, which stay null until it runs.
			CreateLogicInstances();
		}

		#endregion

		#region Methods

		private void CreateLogicInstances()
		{
			LogicElementList = new List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
			this.InfoImagePanel = new LogicPanel(null, "/InfoImagePanel/InfoImagePanel");
			Panel = this.InfoImagePanel;
			// The texture is parented to the root panel, and its path sits directly under
			// InfoImagePanel.
			Texture = new LogicSimpleTexture(this.InfoImagePanel, "/InfoImagePanel/Texture");
			LogicElementList.Add(Texture);
			this.InfoImagePanel.Children.Add(Texture);
		}

		/// <summary>
		/// No initilization logic is necessary.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}

		#endregion

		#region IInfoImagePanel Implementation
		
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel InfoImagePanel { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSimpleTexture Texture { get; private set; }

		#endregion
	}
}
