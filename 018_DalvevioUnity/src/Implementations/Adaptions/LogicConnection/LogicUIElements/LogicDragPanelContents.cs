/*
 * Adapts a drag-panel contents element to the logic layer. It exposes no content components and
 * forwards an assigned draggable panel to its connector.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
	// ReSharper disable once ClassNeverInstantiated.Global
	public class LogicDragPanelContents : ALogicElement, ILogicDragPanelContents
	{
		/// <summary>
		/// A new empty array, so this element contributes no content components to the base class.
		/// </summary>
		protected override IEnumerable<IBaseContentComponent> BaseContentComponents => new IBaseContentComponent[0];

		/// <summary>
		/// Hides the base connector with a narrower type through an as-cast, which yields null if
		/// the connector lacks that interface.
		/// </summary>
		private new IDragPanelContentsConnectionComponent ConnectorComponent => base.ConnectorComponent as IDragPanelContentsConnectionComponent;

		public LogicDragPanelContents(ILogicElement parent, string path) : base(parent, path)
		{
		}

		public ILogicDraggablePanel DraggablePanel
		{
			// Write-only; passes the panel's NGUIElement, not the logic wrapper, into the
			// connector.
			set { ConnectorComponent.DraggablePanel = value.NGUIElement; }
		}
	}
}
