/*
 * Extends the checkbox wrapper with a text colour, read through the connector viewed as a
 * radio-button connector.
 */
using System.Runtime.CompilerServices;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
	public class LogicRadioButton : ALogicCheckbox, ILogicRadioButton
	{
		/// <summary>
		/// Cast from the inherited connector on each access; if the connector lacks the
		/// radio-button interface the result is null and TextColor throws.
		/// </summary>
		private IRadioButtonLogicConnectionComponent ConnectionComponent
		{ get { return this.ConnectorComponent as IRadioButtonLogicConnectionComponent; } }

		public LogicRadioButton(ILogicElement parent, string path) : base(parent, path)
		{ }

		public Color TextColor
		{
			get { return ConnectionComponent.Text.Color; }
			set { ConnectionComponent.Text.Color = value; }
		}
	}
}
