/*
 * Adapts a scrollbar connector: background and foreground sprites and colours map onto two content
 * components, numeric state (value, bar size, alpha) passes through, and the underlying
 * UIScrollBar is exposed directly. Both events are forwarded to the connector instead of being
 * stored here, so handlers live on the connector and this class clears none of them on disposal.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
	public class LogicScrollbar : ALogicElement, ILogicScrollbar
	{
		private IScrollBarLogicConnectionComponent ConnectorComponent
		{ get { return base.ConnectorComponent as IScrollBarLogicConnectionComponent; } }

		public LogicScrollbar(ILogicElement parent, string path) : base(parent, path)
		{}

		public string Background
		{
			get { return ConnectorComponent.Background.Value; }
			set { ConnectorComponent.Background.Value = value; }
		}

		public UnityEngine.Color BackgroundColor
		{
			get { return ConnectorComponent.Background.Color; }
			set { ConnectorComponent.Background.Color = value; }
		}

		public string Foreground
		{
			get { return ConnectorComponent.Foreground.Value; }
			set { ConnectorComponent.Foreground.Value = value; }
		}

		public UnityEngine.Color ForegroundColor
		{
			get { return ConnectorComponent.Foreground.Color; }
			set { ConnectorComponent.Foreground.Color = value; }
		}

		/// <summary>
		/// Subscribing attaches the handler to the connector's own event; it keeps receiving
		/// changes until removed through this event or the connector.
		/// </summary>
		public event Action<float> OnScrollBarChange
		{
			add { ConnectorComponent.OnScrollBarChange += value; }
			remove { ConnectorComponent.OnScrollBarChange -= value; }
		}


		public event Action OnDragFinished
		{
			add { ConnectorComponent.OnDragFinished += value; }
			remove { ConnectorComponent.OnDragFinished -= value; }
		}

		public float Value
		{
			get { return ConnectorComponent.Value; }
			set { ConnectorComponent.Value = value; }
		}

		public float BarSize
		{
			get { return ConnectorComponent.BarSize; }
			set { ConnectorComponent.BarSize = value; }
		}

		public float Alpha
		{
			get { return ConnectorComponent.Alpha; }
			set { ConnectorComponent.Alpha = value; }
		}

		public UIScrollBar NGUIElement
		{
			get { return ConnectorComponent.NGUIElement; }
		}

		/// <summary>
		/// The delayed move is delegated entirely; when it takes effect is decided by the
		/// connector.
		/// </summary>
		public void MoveScrollbarDelayed(float value)
		{
			ConnectorComponent.MoveScrollbarDelayed(value);
		}

		/// <summary>
		/// Background is yielded before foreground.
		/// </summary>
		protected override IEnumerable<IBaseContentComponent> BaseContentComponents
		{
			get
			{
				yield return ConnectorComponent.Background;
				yield return ConnectorComponent.Foreground;
			}
		}
	}
}
