/*
 * Presents a popup menu whose entries are stored in the connector's Elements collection under
 * string keys, with appearance, padding, animation and MenuPosition passed straight to the
 * connector. Its members match LogicPopupList, with MenuPosition in place of ListPosition. The
 * connector holds the selected key, GetSelectedItem turns it into an item via Get<T>, and
 * selection events fire only when InvokeOnSelectionChanged is called.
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
	public class LogicPopupMenu : ALogicElement, ILogicPopupMenu
	{
		public LogicPopupMenu(ILogicElement parent, string path) : base(parent, path)
		{ }

		private IPopUpMenuLogicConnectionComponent ConnectorComponent
		{ get { return base.ConnectorComponent as IPopUpMenuLogicConnectionComponent; } }

		/// <summary>
		/// Backing delegate; the synchronized accessors lock on this instance while handlers are
		/// combined or removed.
		/// </summary>
		private EventHandler<SelectionChangedEventArgs> mOnSelectionChangedDelegate;

		public event EventHandler<SelectionChangedEventArgs> OnSelectionChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mOnSelectionChangedDelegate += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { mOnSelectionChangedDelegate -= value; }
		}

		/// <summary>
		/// Builds the event arguments from the string passed in; if nobody subscribed the call does
		/// nothing.
		/// </summary>
		public void InvokeOnSelectionChanged(string selection)
		{
			if (mOnSelectionChangedDelegate != null)
			{
				mOnSelectionChangedDelegate(this, new SelectionChangedEventArgs(selection));
			}
		}

		/// <summary>
		/// Assignment through the indexer means that, with dictionary semantics, adding an existing
		/// key overwrites its value.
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
		/// Only a getter; the open state is owned by the connector.
		/// </summary>
		public bool IsOpen
		{
			get { return ConnectorComponent.IsOpen; }
		}

		public Position MenuPosition
		{
			get { return ConnectorComponent.Position; }
			set { ConnectorComponent.Position = value; }
		}

		/// <summary>
		/// Returns null both for a stored null and for a value that is not a T, because the as cast
		/// yields null on a type mismatch; for example an int stored under "x" read as
		/// Get&lt;string&gt;("x") gives null.
		/// </summary>
		public T Get<T>(string key) where T : class
		{
			var value = ConnectorComponent.Elements[key];
			return (value != null) ? value as T : default(T);
		}

		/// <summary>
		/// Null or empty selection short-circuits to null before any Elements lookup.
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
		/// Subscribers are released after the base teardown, so later invokes reach no one.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			mOnSelectionChangedDelegate = null;
		}
	}
}
