/*
 * Forwards grid layout settings and membership changes to a grid connector component, fetched and
 * cast from the base class on each call. The single-item Add and Remove wrap their argument in a
 * one-element array, so every change reaches the connector through its collection methods.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
	public class LogicGrid : ALogicElement, ILogicGrid
	{
		public LogicGrid(ILogicElement parent, string path) : base(parent, path)
		{}

		private IGridConnectionComponent ConnectorComponent
		{ get { return base.ConnectorComponent as IGridConnectionComponent; } }

		public int MaxPerLine
		{
			get { return ConnectorComponent.MaxPerLine; }
			set { ConnectorComponent.MaxPerLine = value; }
		}

		public bool AdjustDepth
		{
			get { return ConnectorComponent.AdjustDepth; }
			set { ConnectorComponent.AdjustDepth = value; }
		}

		/// <summary>
		/// Layout is left wholly to the connector; nothing here tracks whether items changed since
		/// the last call.
		/// </summary>
		public void Reposition()
		{
			ConnectorComponent.Reposition();
		}

		public UIGrid UIGrid
		{
			get { return ConnectorComponent.UIGrid; }
		}

		public void Add(params IUserInterfaceBase[] panels)
		{
			ConnectorComponent.Add(panels);
		}
		
		public void Remove(IEnumerable<IUserInterfaceBase> uiElements)
		{
			ConnectorComponent.Remove(uiElements);
		}
		
		/// <summary>
		/// As the non-params overload, Add(x) with one argument binds here and still reaches the
		/// connector as an array of length one.
		/// </summary>
		public void Add(IUserInterfaceBase panel)
		{
			ConnectorComponent.Add(new[] { panel });
		}
		
		public void Remove(IUserInterfaceBase panel)
		{
			ConnectorComponent.Remove(new[] { panel });
		}

		protected override IEnumerable<IBaseContentComponent> BaseContentComponents
		{
			get { yield return null; }
		}
	}
}
