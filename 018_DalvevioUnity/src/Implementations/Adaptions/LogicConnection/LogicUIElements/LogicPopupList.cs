/*
 * Exposes a popup list whose items live in the connector's Elements collection under string keys,
 * while text, sprites, colours, padding, animation and position pass straight through to the
 * connector. The connector tracks the selection as a key, and GetSelectedItem resolves that key
 * through Get<T>. Selection events fire only when InvokeOnSelectionChanged is called, carrying the
 * string it is given.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
	public class LogicPopupList : ALogicElement, ILogicPopupList
	{
		private IPopUpListLogicConnectionComponent ConnectorComponent
		{ get { return base.ConnectorComponent as IPopUpListLogicConnectionComponent; } }

		public LogicPopupList(ILogicElement parent, string path) : base(parent, path)
		{ }

		/// <summary>
		/// Writes through the Elements indexer, so under dictionary semantics a repeated key
		/// replaces the earlier value instead of adding a second entry.
		/// </summary>
		public void Add(string key, object value)
		{
			ConnectorComponent.Elements[key] = value;
		}

		public void Remove(string key)
		{
			ConnectorComponent.Elements.Remove(key);
		}

		public object Get(string key)
		{
			return ConnectorComponent.Elements[key];
		}

		/// <summary>
		/// The as cast turns a value of another type into null rather than throwing; for example a
		/// string stored under "a" read as Get&lt;List&lt;int&gt;&gt;("a") returns null. A stored
		/// null also returns null.
		/// </summary>
		public T Get<T>(string key) where T : class
		{
			var value = ConnectorComponent.Elements[key];
			return (value != null) ? value as T : default(T);
		}

		public string Text
		{
			get { return ConnectorComponent.Text.Value; }
			set { ConnectorComponent.Text.Value = value; }
		}

		public string Background
		{
			get { return ConnectorComponent.Background; }
			set { ConnectorComponent.Background = value; }
		}

		public string Highlight
		{
			get { return ConnectorComponent.Highlight; }
			set { ConnectorComponent.Highlight = value; }
		}

		public Vector2 Padding
		{
			get { return ConnectorComponent.Padding; }
			set { ConnectorComponent.Padding = value; }
		}

		public bool IsAnimated
		{
			get { return ConnectorComponent.IsAnimated; }
			set { ConnectorComponent.IsAnimated = value; }
		}

		public Color TextColor
		{
			get { return ConnectorComponent.TextColor; }
			set { ConnectorComponent.TextColor = value; }
		}

		public Color BackgroundColor
		{
			get { return ConnectorComponent.BackgroundColor; }
			set { ConnectorComponent.BackgroundColor = value; }
		}

		public Color HighlightColor
		{
			get { return ConnectorComponent.HighlightColor; }
			set { ConnectorComponent.HighlightColor = value; }
		}

		/// <summary>
		/// Read-only here; opening and closing are handled by the connector.
		/// </summary>
		public bool IsOpen
		{
			get { return ConnectorComponent.IsOpen; }
		}

		public Position ListPosition
		{
			get { return ConnectorComponent.Position; }
			set { ConnectorComponent.Position = value; }
		}

		/// <summary>
		/// Backing delegate for OnSelectionChanged; add and remove lock on this instance.
		/// </summary>
		private EventHandler<SelectionChangedEventArgs> mOnSelectionChangedDelegate;

		public event EventHandler<SelectionChangedEventArgs> OnSelectionChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mOnSelectionChangedDelegate += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { mOnSelectionChangedDelegate -= value; }
		}

		public void InvokeOnSelectionChanged(string selection)
		{
			if (mOnSelectionChangedDelegate != null)
			{
				mOnSelectionChangedDelegate(this, new SelectionChangedEventArgs(selection));
			}
		}

		/// <summary>
		/// A null or empty selection key returns null without touching Elements, so an unselected
		/// list never reaches the lookup.
		/// </summary>
		public T GetSelectedItem<T>() where T : class
		{
			var key = ConnectorComponent.Selection;
			return string.IsNullOrEmpty(key) ? null : Get<T>(key);
		}

		protected override IEnumerable<IBaseContentComponent> BaseContentComponents
		{
			get
			{
				yield return ConnectorComponent.Text;
				yield return ConnectorComponent.SlicedSprite;
			}
		}

		/// <summary>
		/// Clears subscribers after the base teardown, so later invokes are no-ops.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			mOnSelectionChangedDelegate = null;
		}
	}
}
