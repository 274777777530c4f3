/*
 * Wraps a checkbox-style connector component behind typed properties. Value, text, checkmark and
 * background each read and write the matching content component, and Size comes from the
 * background. The connector is fetched from the base class on every access and cast to the
 * checkbox interface, so a connector without that interface yields null and any member access
 * throws. Value changes are not raised automatically; whoever calls InvokeOnValueChanged decides
 * when subscribers hear of them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
	public abstract class ALogicCheckbox : ALocalizedLogicElement
	{
		private IBaseCheckBoxLogicConnectionComponent ConnectorComponent
		{ get { return base.ConnectorComponent as IBaseCheckBoxLogicConnectionComponent; } }

		/// <summary>
		/// Yields background, checkmark and text in that order, handed to the base class lazily,
		/// one per iteration.
		/// </summary>
		protected override IEnumerable<IBaseContentComponent> BaseContentComponents
		{
			get
			{
				yield return ConnectorComponent.Background;
				yield return ConnectorComponent.Checkmark;
				yield return ConnectorComponent.Text;
			}
		}

		protected ALogicCheckbox(ILogicElement parent, string path) : base(parent, path)
		{
		}

		public bool Value
		{
			get { return ConnectorComponent.Value; }
			set { ConnectorComponent.Value = value; }
		}

		public Vector2 Size
		{
			get { return ConnectorComponent.Background.Size; }
		}

		public string Text
		{
			get { return ConnectorComponent.Text.Value; }
			set { ConnectorComponent.Text.Value = value; }
		}

		public string Checkmark
		{
			get { return ConnectorComponent.Checkmark.Value; }
			set { ConnectorComponent.Checkmark.Value = value; }
		}

		public Color CheckmarkColor
		{
			get { return ConnectorComponent.Checkmark.Color; }
			set { ConnectorComponent.Checkmark.Color = value; }
		}

		public Color BackgroundColor
		{
			get { return ConnectorComponent.Background.Color; }
			set { ConnectorComponent.Background.Color = value; }
		}

		public string Background
		{
			get { return ConnectorComponent.Background.Value; }
			set { ConnectorComponent.Background.Value = value; }
		}

		/// <summary>
		/// Backing delegate for OnValueChanged; the synchronized accessors lock on this instance
		/// while combining or removing handlers.
		/// </summary>
		private EventHandler<ValueChangedEventArgs<bool>> mOnValueChangedDelegate;

		public event EventHandler<ValueChangedEventArgs<bool>> OnValueChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mOnValueChangedDelegate += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { mOnValueChangedDelegate -= value; }
		}

		/// <summary>
		/// Reports the value passed in, not a fresh read of Value, so callers must supply the state
		/// they want announced; with no subscribers nothing happens.
		/// </summary>
		public void InvokeOnValueChanged(bool value)
		{
			if (mOnValueChangedDelegate != null)
			{
				mOnValueChangedDelegate(this, new ValueChangedEventArgs<bool>(value));
			}
		}

		/// <summary>
		/// Drops every subscriber after the base teardown, so later InvokeOnValueChanged calls do
		/// nothing.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			mOnValueChangedDelegate = null;
		}
	}
}
