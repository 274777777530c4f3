/*
 * Wraps a node entity of the metagame node graph: it caches the entity's template reference and
 * graph node component, and looks up its other components again on each access. Edges are
 * GraphNodeConnection objects added through AddConnection. Entities standing on the node are
 * tracked in OccupyingEntities through AddOccupation and ClearOccupation. Lock, hidden and
 * won-battle state are read from marker components on every call, so they follow later changes to
 * the entity.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph {

	public class GraphNode : IGraphNode {

		public int TemplateId { get; }
		public List<IGraphNodeConnection> Connections { get; } = new List<IGraphNodeConnection>();
		public List<Entity> OccupyingEntities { get; } = new List<Entity>();

		/// <summary>
		/// A missing TemplateReferenceComponent gives TemplateId 0. GraphNodeComponent is fetched
		/// only once, here, so Id, GroupId and ToString read this cached value rather than the
		/// entity's current component.
		/// </summary>
		public GraphNode(Entity nodeEntity) {
			Entity = nodeEntity;
			TemplateId = nodeEntity.GetComponent<TemplateReferenceComponent>()?.Reference ?? 0;
			GraphNodeComponent = nodeEntity.GetComponent<GraphNodeComponent>();
		}

		public Entity Entity { get; }

		public string Id {
			get { return GraphNodeComponent.Id; }
		}

		public int GroupId {
			get { return GraphNodeComponent.GroupId; }
		}

		/// <summary>
		/// BattleLevelComponents, StoryBattles, PresenceComponent and BreadCrumbComponent query the
		/// entity each time they are read. StoryBattles also builds a new list on every access.
		/// </summary>
		public IEnumerable<GenericBattleComponent> BattleLevelComponents {
			get { return Entity.GetComponents<GenericBattleComponent>(); }
		}

		/// <summary>
		/// Builds a new list on every access, so adding to it does not change Connections.
		/// </summary>
		public List<IGraphNode> ConnectedGraphNodes {
			get { return Connections.Select(a => a.Node).ToList(); }
		}

		public GraphNodeComponent GraphNodeComponent { get; }

		public List<StoryBattleComponent> StoryBattles {
			get { return Entity.GetComponents<StoryBattleComponent>().ToList(); }
		}

		public PresenceComponent PresenceComponent {
			get { return Entity.GetComponent<PresenceComponent>(); }
		}

		public BreadCrumbComponent BreadCrumbComponent {
			get { return Entity.GetComponent<BreadCrumbComponent>(); }
		}

		public bool IsHidden => Entity.HasComponent<NodeHiddenComponent>();
		public bool IsFinishedBattleMap => !Entity.HasComponent<NodeNotWonBattleCompoment>();

		public bool Occupied {
			get { return OccupyingEntities.Any(); }
		}

		/// <summary>
		/// False when the node has no lock component. Otherwise it is true if any passed ID is in
		/// LockedFactions: locked {2, 5} with arguments (1, 5) gives true, and no arguments gives
		/// false.
		/// </summary>
		public bool IsLockedForAny(params int[] factionIDs) {
			NodeLockComponent nodeLockComponent;
			if (!Entity.TryGetComponent(out nodeLockComponent)) {
				return false;
			}
			return nodeLockComponent.LockedFactions.Intersect(factionIDs).Any();
		}

		/// <summary>
		/// Skipped if an existing connection already uses this link component or already leads to
		/// this node, so each neighbour is reached by at most one connection. New connections start
		/// from this node with weight 1.
		/// </summary>
		public void AddConnection(GraphNodeLinkComponent nodeLinkComponent, IGraphNode graphNode) {
			if (!Connections.Any(a => a.GraphNodeLinkComponent == nodeLinkComponent || a.Node == graphNode)) {
				var graphNodeConnection = new GraphNodeConnection(this, nodeLinkComponent, graphNode, 1f);
				Connections.Add(graphNodeConnection);
			}
		}

		/// <summary>
		/// Keeps the list free of duplicates. ClearOccupation removes the entity and does nothing
		/// if it is absent.
		/// </summary>
		public void AddOccupation(Entity entity) {
			if (!OccupyingEntities.Contains(entity)) {
				OccupyingEntities.Add(entity);
			}
		}

		public void ClearOccupation(Entity entity) {
			OccupyingEntities.Remove(entity);
		}

		/// <summary>
		/// Appends each story battle level name followed by a slash, giving for example "GraphNode
		/// [a] Btl[L1/L2/] Cn[2] Oc[0]". GetType reports the runtime type's name.
		/// </summary>
		public override string ToString() {
			var storyBattleStr = "";
			foreach (StoryBattleComponent storyBattleComponent in StoryBattles) {
				storyBattleStr += storyBattleComponent.LevelName + "/";
			}
			return
				$"{GetType().Name} [{GraphNodeComponent.Id}] Btl[{storyBattleStr}] Cn[{Connections.Count}] Oc[{OccupyingEntities.Count}]";
		}

	}

}
