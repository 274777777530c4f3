/*
 * Links the logical node graph to the Unity scene objects that draw it on the world map.
 * InitializeWorldMap finds the node, road and route components in the scene. It wraps each road
 * with the two graph nodes it joins, sets road visibility from those nodes, and registers
 * predefined routes with the graph system. Later calls turn node IDs into world or screen
 * positions and road vertex paths, and UpdateRoads refreshes visibility when nodes change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence.Routes;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.Unity.NGUI;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
	public class VisualNodeManager : IVisualNodeManager
	{
		/// <summary>
		/// Pairs one road GameObject with exactly two graph nodes. The constructor throws
		/// InvalidOperationException for any other count, which lets GetRoadVerticesFromTo compare
		/// against GraphNodes[0].
		/// </summary>
		private class NodeRoad : IDisposable
		{
			private GameObject mGameObject;

			private readonly LineRenderer mLineRenderer;

			private readonly NodeVisualRoadComponent mNodeVisualRoadComponent;

			public bool Visible
			{
				get
				{
					return mLineRenderer.enabled;
				}
				set
				{
					mLineRenderer.enabled = value;
				}
			}

			public Vector3[] Vertices
			{
				get
				{
					return mNodeVisualRoadComponent.Vertices.Select((Transform a) => a.position).ToArray();
				}
			}

			public IGraphNode[] GraphNodes { get; private set; }

			public NodeRoad(GameObject visualRoadGO, params IGraphNode[] graphNodes)
			{
				mGameObject = visualRoadGO;
				GraphNodes = graphNodes;
				mNodeVisualRoadComponent = mGameObject.GetComponent<NodeVisualRoadComponent>();
				mLineRenderer = mGameObject.GetComponent<LineRenderer>();
				if (GraphNodes.Length != 2)
				{
					throw new InvalidOperationException(string.Format("{0}.{1}(): Received {2} GraphNodes, but was expecting 2!", "NodeRoad", "NodeRoad", GraphNodes.Length));
				}
			}

			/// <summary>
			/// The reference is cleared after destroying, so a second Dispose does nothing.
			/// </summary>
			public void Dispose()
			{
				if (mGameObject != null)
				{
					UnityEngine.Object.Destroy(mGameObject);
					mGameObject = null;
				}
			}
		}

		private readonly INodeGraphSystem mNodeGraphSystem;

		private GameObject mNodeRootGameObject;

		private UnityEngine.Camera mWorldMapCamera;

		private GameObject mWorldAgentRootGameObject;

		/// <summary>
		/// Assigned only by InitializeWorldMap. The node lookups below enumerate it, so they need
		/// that call first.
		/// </summary>
		private NodeComponent[] mNodeComponents;

		private NodeRouteComponent[] mNodeRouteComponents;

		private NodeVisualRoadManagerComponent mNodeVisualRoadManagerComponent;

		private NodeRoad[] mNodeRoads;

		public GameObject NodeVisualRootGameObject
		{
			get
			{
				return mNodeRootGameObject;
			}
		}

		public GameObject WorldAgentRootGameObject
		{
			get
			{
				return mWorldAgentRootGameObject;
			}
		}

		public VisualNodeManager(INodeGraphSystem nodeGraphSystem)
		{
			mNodeGraphSystem = nodeGraphSystem;
			// Starts empty, so UpdateRoads does nothing and GetRoadVerticesFromTo returns an empty
			// array until roads are loaded.
			mNodeRoads = new NodeRoad[0];
		}

		public void UpdateRoads(IGraphNode graphNode)
		{
			// Refreshes only the roads that have graphNode at one of their two ends.
			UpdateRoadsInternal(mNodeRoads.Where((NodeRoad a) => a.GraphNodes.Contains(graphNode)).ToArray());
		}

		public void UpdateRoads()
		{
			UpdateRoadsInternal(mNodeRoads);
		}

		public Vector3[] GetRoadVerticesFromTo(string fromID, string toID)
		{
			IGraphNode fromGraphNode = mNodeGraphSystem.GetGraphNodeFromId(fromID);
			IGraphNode toGraphNode = mNodeGraphSystem.GetGraphNodeFromId(toID);
			// An unknown ID on either side yields an empty array, never null.
			if (fromGraphNode == null || toGraphNode == null)
			{
				return new Vector3[0];
			}
			NodeRoad nodeRoad = mNodeRoads.FirstOrDefault((NodeRoad a) => a.GraphNodes.Contains(fromGraphNode) && a.GraphNodes.Contains(toGraphNode));
			if (nodeRoad == null)
			{
				return new Vector3[0];
			}
			Vector3[] result = nodeRoad.Vertices;
			// Roads match in either direction. Example: a road stored as (A, B) and queried from B
			// to A matches. toGraphNode A equals GraphNodes[0], so the stored vertex order is
			// reversed.
			if (toGraphNode == nodeRoad.GraphNodes[0])
			{
				result = result.Reverse().ToArray();
			}
			return result;
		}

		private void UpdateRoadsInternal(NodeRoad[] nodeRoads)
		{
			foreach (NodeRoad nodeRoad in nodeRoads)
			{
				// A road is hidden when either end is hidden or is null, for example when an ID
				// failed to resolve in LoadRoads.
				bool agentHidden = nodeRoad.GraphNodes.Any((IGraphNode b) => b == null || b.IsHidden);
				nodeRoad.Visible = !agentHidden;
			}
		}

		private void LoadRoads()
		{
			if (mNodeVisualRoadManagerComponent == null)
			{
				return;
			}
			List<NodeRoad> roads = new List<NodeRoad>();
			for (int i = 0; i < mNodeVisualRoadManagerComponent.RoadsTransform.childCount; i++)
			{
				GameObject gameObject = mNodeVisualRoadManagerComponent.RoadsTransform.GetChild(i).gameObject;
				NodeVisualRoadComponent roadComponent = gameObject.GetComponentInChildren<NodeVisualRoadComponent>();
				if (!(roadComponent == null))
				{
					// Each node component's Id is resolved through the graph system, and a null
					// result is kept as a null end. A count other than two makes the NodeRoad
					// constructor throw.
					roads.Add(new NodeRoad(gameObject, (from a in roadComponent.NodeComponents
						select mNodeGraphSystem.GetGraphNodeFromId(a.Id)).ToArray()));
				}
			}
			mNodeRoads = roads.ToArray();
		}

		public Vector3 NodeIdToWorldMapCameraScreenPosition(string nodeId)
		{
			NodeComponent nodeComponent = mNodeComponents.FirstOrDefault((NodeComponent a) => a.NodeDefinition.Id == nodeId);
			if (nodeComponent == null)
			{
				return Vector3.zero;
			}
			Vector3 result = mWorldMapCamera.WorldToScreenPoint(nodeComponent.transform.position);
			// Depth is zeroed to give a flat screen position. An unknown ID returns Vector3.zero,
			// which cannot be told apart from a node at the screen's bottom-left corner.
			result.z = 0f;
			return result;
		}

		public Vector3 NodeIdToWorldPosition(string nodeId)
		{
			NodeComponent nodeComponent = mNodeComponents.FirstOrDefault((NodeComponent a) => a.NodeDefinition.Id == nodeId);
			if (nodeComponent == null)
			{
				return Vector3.zero;
			}
			return nodeComponent.transform.position;
		}

		public void EnableVisualNodes(bool enable)
		{
			if (mNodeRootGameObject != null)
			{
				mNodeRootGameObject.SetActive(enable);
			}
		}

		public bool HasNodePlacement(string graphNodeId)
		{
			return mNodeComponents.Any((NodeComponent a) => a.NodeDefinition.Id == graphNodeId);
		}

		public NodeComponent GetNodeComponent(string graphNodeId)
		{
			return mNodeComponents.FirstOrDefault((NodeComponent a) => a.NodeDefinition.Id == graphNodeId);
		}

		public void InitializeWorldMap(GameObject nodeRoot, GameObject agentRoot, UnityEngine.Camera worldMapCamera)
		{
			mWorldMapCamera = worldMapCamera;
			mNodeRootGameObject = nodeRoot;
			mWorldAgentRootGameObject = agentRoot;
			mNodeVisualRoadManagerComponent = UnityEngine.Object.FindObjectOfType<NodeVisualRoadManagerComponent>();
			mNodeComponents = UnityEngine.Object.FindObjectsOfType<NodeComponent>();
			// Roads must be loaded first so that UpdateRoads sees the newly resolved graph nodes.
			LoadRoads();
			UpdateRoads();
			mNodeRouteComponents = UnityEngine.Object.FindObjectsOfType<NodeRouteComponent>();
			LoadAndRegisterPredefinedRoutes();
		}

		public void InitializeBattleMap()
		{
			// Both roots reference the same new GameObject. No scene search happens, so node
			// lookups and roads keep their previous state.
			GameObject gameObject = mWorldAgentRootGameObject = new GameObject("InactiveNodeManagerRoot");
			mNodeRootGameObject = gameObject;
		}

		private void LoadAndRegisterPredefinedRoutes()
		{
			// The flag lives on the graph system, so repeated InitializeWorldMap calls don't add
			// the routes twice.
			if (mNodeGraphSystem.PredefinedRoutesInitialized)
			{
				return;
			}
			// Components with no nodes or with the INVALID_ROUTE template are skipped. Each
			// remaining component becomes a route whose ID is its template and whose nodes follow
			// the component's order.
			foreach (var route in (from a in mNodeRouteComponents
				where a.Nodes.Any() && a.Template != MetaMapRouteIDs.INVALID_ROUTE
				select new
				{
					a.Template,
					NodeIDs = a.Nodes.Select((NodeComponent b) => b.Id)
				}).ToList())
			{
				IGraphNodeRouteBuilder graphNodeRouteBuilder = mNodeGraphSystem.GetGraphNodeRouteBuilder();
				graphNodeRouteBuilder.WithID(route.Template);
				route.NodeIDs.Apply(delegate(string a)
				{
					graphNodeRouteBuilder.WithNode(a);
				});
				mNodeGraphSystem.AddGraphNodeRoute(graphNodeRouteBuilder.Build());
			}
			mNodeGraphSystem.SetPredefinedRoutesInitialized();
		}
	}
}
