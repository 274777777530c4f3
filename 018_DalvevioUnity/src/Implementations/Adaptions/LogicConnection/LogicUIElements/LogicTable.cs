/*
 * Forwards table layout and membership operations to a table connector component, fetched and cast
 * from the base class on each call. The table has no content components of its own, so
 * BaseContentComponents is empty, and disposal empties the table through the connector before the
 * base teardown.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
	public class LogicTable : ALogicElement, ILogicTable
	{
		public LogicTable(ILogicElement parent, string path) : base(parent, path)
		{}

		/// <summary>
		/// yield break gives an empty sequence rather than null, so callers can iterate without a
		/// null check.
		/// </summary>
		protected override IEnumerable<IBaseContentComponent> BaseContentComponents
		{
			get { yield break; }
		}

		private ITableConnectionComponent ConnectorComponent
		{
			get { return base.ConnectorComponent as ITableConnectionComponent; }
		}

		public void Reposition()
		{
			ConnectorComponent.Reposition();
		}

		public void AddSpacing()
		{
			ConnectorComponent.AddSpacing();
		}

		public void Add(IUserInterfaceBase panels)
		{
			ConnectorComponent.Add(panels);
		}

		public void SetElementVisibility(IUserInterfaceBase panel, bool isVisible)
		{
			ConnectorComponent.SetElementVisibility(panel, isVisible);
		}

		public void AddFirst(IUserInterfaceBase panel)
		{
			ConnectorComponent.AddFirst(panel);
		}

		public void MoveElementToEnd(IUserInterfaceBase panel)
		{
			ConnectorComponent.MoveElementToEnd(panel);
		}

		public void Remove(IUserInterfaceBase panels)
		{
			ConnectorComponent.Remove(panels);
		}

		public void ClearAllContent()
		{
			ConnectorComponent.ClearAllContent();
		}

		public void Add(params IUserInterfaceBase[] panels)
		{
			ConnectorComponent.Add(panels);
		}


		/// <summary>
		/// ClearAllContent runs first, before the base class tears this element down, so the clear
		/// goes through the same connector lookup as every other call.
		/// </summary>
		public override void Dispose()
		{
			ClearAllContent();
			base.Dispose();
		}
	}
}
