using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding;
using global::RENSAREN.Core.Compatibility.Utilities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior
{
	/// <summary>
	/// Patrols a predefined route back and forth, persisting the next waypoint and direction on the
	/// component so the patrol resumes from the same point after a savegame load.
	/// </summary>
	public class AIMetaAgentGuardBehavior : AnAIMetaBehavior
	{
		private readonly AIMetaAgentGuardBehaviorComponent mAIMetaAgentGuardBehaviorComponent;
		private CustomGraphNodePathingParameters mCustomGraphNodePathingParameters;
		private IGraphNodeRoute mGraphNodeRoute;

		protected override IGraphNodePathingParameters GraphNodePathingParameters
		{
			get
			{
				// Built lazily because AIMetaGameplayAgent.Entity is only read on first use;
				// guards may not path through mission nodes.
				return mCustomGraphNodePathingParameters ??
				       (mCustomGraphNodePathingParameters = new CustomGraphNodePathingParameters(AIMetaGameplayAgent.Entity)
				       	{
				       		CanMoveOnMissions = false
				       	});
			}
		}

		public AIMetaAgentGuardBehavior(AIMetaAgentGuardBehaviorComponent aiMetaAgentGuardBehaviorComponent)
		{
			mAIMetaAgentGuardBehaviorComponent = aiMetaAgentGuardBehaviorComponent;
		}

		protected override void OnInit()
		{
			var routeId = mAIMetaAgentGuardBehaviorComponent.PredefinedRouteID;
			// May yield null for an unknown route id; CreateAction then ends every turn.
			mGraphNodeRoute = GameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeRoute(routeId);
		}

		protected override IAISkillAction CreateAction(IPlayerTracking playerTracking)
		{
			var entity = AIMetaGameplayAgent.Entity;
			if (mGraphNodeRoute == null || mGraphNodeRoute.GraphNodes.IsEmpty())
			{
				return EndTurn(entity);
			}

			var targetGraphNode = GetCurrentGraphNode();

			if (string.IsNullOrEmpty(mAIMetaAgentGuardBehaviorComponent.NextGraphNodeWayPointID))
			{
				// With no waypoint yet, the patrol starts at the route end matching the current
				// direction: the last node when reversed, otherwise the first.
				var firstGraphNode = mAIMetaAgentGuardBehaviorComponent.InReverse ? mGraphNodeRoute.GraphNodes.Last() : mGraphNodeRoute.GraphNodes.First();
				
				SetNextGraphNodeWayPointID(firstGraphNode.Id);
			}
		
			// While an existing path still leads to the waypoint, keep following it instead of
			// re-pathing every turn.
			if (HasPath() && PathLeadsTo(mAIMetaAgentGuardBehaviorComponent.NextGraphNodeWayPointID))
			{
				var lastGraphNode = mAIMetaAgentGuardBehaviorComponent.InReverse ? mGraphNodeRoute.GraphNodes.Last() : mGraphNodeRoute.GraphNodes.First();
				// Flips direction when the path's first step is the waypoint and that waypoint is
				// the route's start node for the current direction.
				if (GraphNodePath.First().Id.Equals(mAIMetaAgentGuardBehaviorComponent.NextGraphNodeWayPointID) && lastGraphNode.Id.Equals(mAIMetaAgentGuardBehaviorComponent.NextGraphNodeWayPointID))
				{
					//the node has changed to the first node, meaning that we have reached the end of the route, so we change the route direction to be the opposite.
					mAIMetaAgentGuardBehaviorComponent.InReverse = !mAIMetaAgentGuardBehaviorComponent.InReverse;
				}
				return MoveToNextNode(entity);
			}

			//we are currently not following a path
			var nextTarget = GetGraphNodeFromID(mAIMetaAgentGuardBehaviorComponent.NextGraphNodeWayPointID);

			if (nextTarget == null)
			{
				//we don't have a next target so we just return end turn.
				return EndTurn(entity);
			}

			// Arrival is detected by reference equality between the waypoint node and the current
			// node.
			if (nextTarget == targetGraphNode)
			{
				//we have reached the target so we fetch the next one, in whatever direction we are going in the route
				IGraphNode nextNode = null;
				var routeTarget = false;
				
				// Walks the route in travel order; the node right after the current waypoint
				// becomes the next target. If the waypoint is not on the route, nothing is found
				// and the direction flips.
				foreach (var graphNode in mAIMetaAgentGuardBehaviorComponent.InReverse ? mGraphNodeRoute.GraphNodes.ReverseCopy() : mGraphNodeRoute.GraphNodes)
				{
					if (graphNode == nextTarget)
					{
						routeTarget = true;
					}
					else if (routeTarget)
					{
						nextNode = graphNode;
						break;
					}
				}
				
				// Reaching a route end costs one turn: direction flips and the next call walks
				// back. On a route of [A,B,C] standing on C, the next waypoint becomes B.
				if (nextNode == null)
				{
					//we have reached the last node of the route, so we reverse and return end turn .
					mAIMetaAgentGuardBehaviorComponent.InReverse = !mAIMetaAgentGuardBehaviorComponent.InReverse;
					return EndTurn(entity);
				}

				nextTarget = nextNode;
				SetNextGraphNodeWayPointID(nextNode.Id);
			}

			//we are at the end and need to find a new target
			if (!GetPathTo(nextTarget))
			{
				// An unreachable waypoint keeps the agent idle but leaves the waypoint set, so the
				// next turn tries again.
				return EndTurn(entity);
			}

			return MoveToNextNode(entity);
		}
		
		private void SetNextGraphNodeWayPointID(string nextGraphNodeWayPointId)
		{
			mAIMetaAgentGuardBehaviorComponent.NextGraphNodeWayPointID = nextGraphNodeWayPointId;
		}
	}

}
