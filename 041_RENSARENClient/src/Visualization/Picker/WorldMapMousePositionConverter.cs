/*
 * Maps a screen position to a world-map node by raycasting through the current Unity EventSystem
 * and keeping the hit objects that carry a NodeVisualComponent. The first such node's id is looked
 * up in the node graph system. When no node was hit or the id is unknown, a not-on-grid position
 * flagged as not over the GUI is returned. Otherwise the result carries the graph node and a null
 * visual counterpart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.Unity.UnityUI.WorldMap;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RENSAREN.Client.Visualization.Picker
{
	public class WorldMapMousePositionConverter : IMousePositionConverter
	{
		private INodeGraphSystem mNodeGraphSystem;

		private IVisualEntityRegistry mVisualEntityRegistry;

		public WorldMapMousePositionConverter(INodeGraphSystem nodeGraphSystem, IVisualEntityRegistry visualEntityRegistry)
		{
			mVisualEntityRegistry = visualEntityRegistry;
			mNodeGraphSystem = nodeGraphSystem;
		}

		public PointerPosition Convert(Vector2D screenPosition, bool isUIBlocking = true)
		{
			PointerEventData pointerEventData = new PointerEventData(EventSystem.current)
			{
				pointerId = -1,
				position = VectorExtensions.ToVector2(screenPosition)
			};
			List<RaycastResult> results = new List<RaycastResult>();
			EventSystem.current.RaycastAll(pointerEventData, results);
			// NotNull drops hit objects without a NodeVisualComponent.
			List<NodeVisualComponent> source = results.Select((RaycastResult a) => a.gameObject.GetComponent<NodeVisualComponent>()).NotNull().ToList();
			// Overlapping nodes only produce a warning listing their ids; the first raycast result
			// is used anyway.
			if (source.Count > 1)
			{
				Debug.LogWarning($"WorldMapMousePositionConverter.Convert(): More than one Node with one click!? Affected Nodes: {string.Join(",", (from a in source
					select a.NodeID).ToArray())}");
			}
			NodeVisualComponent nodeVisualComponent = source.FirstOrDefault();
			if (nodeVisualComponent == null)
			{
				return PointerPosition.IsNotOnGrid(screenPosition, OverGuiCheckResult.NotOverGui);
			}
			IGraphNode graphNodeFromId = mNodeGraphSystem.GetGraphNodeFromId(nodeVisualComponent.NodeID);
			if (graphNodeFromId == null)
			{
				return PointerPosition.IsNotOnGrid(screenPosition, OverGuiCheckResult.NotOverGui);
			}
			IVisualMetaAgentEntity visualCounterpart = null;
			return PointerPosition.Create(screenPosition, graphNodeFromId, visualCounterpart);
		}
	}
}
