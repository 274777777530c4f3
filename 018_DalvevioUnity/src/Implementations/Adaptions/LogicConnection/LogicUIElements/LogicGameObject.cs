/*
 * Wraps a GameObject as a logic element with no content components. It reports the world-space
 * bounds of the NGUI widgets under that object, reached through its connector component.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
	// ReSharper disable once ClassNeverInstantiated.Global
	public class LogicGameObject : ALogicElement, ILogicGameObject
	{
		public LogicGameObject(ILogicElement parent, string path) : base(parent, path)
		{
		}

		private IGameObjectLogicConnectionComponent ConnectionComponent => ConnectorComponent as IGameObjectLogicConnectionComponent;

		protected override IEnumerable<IBaseContentComponent> BaseContentComponents
		{
			// yield break produces an empty sequence, so no content components are registered.
			get { yield break; }
		}

		public Bounds Bounds
		{
			// Recomputed on every read from the connected GameObject's transform; the as-cast
			// gives null if the connector lacks IGameObjectLogicConnectionComponent.
			get { return NGUIMath.CalculateAbsoluteWidgetBounds(ConnectionComponent.GameObject.transform); }
		}
	}
}
