/*
 * Runs a Dijkstra-style search over the node graph and returns every node reached from a start,
 * each with the cheapest known route to it. Nodes move from the open list into the closed list,
 * lowest path weight first. Each closed node that may expand offers its neighbours through the
 * links the pathing parameters allow. A neighbour replaces an open entry only when its path weight
 * is lower.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding
{
  public class NodeGraphReachabilityCalculator : INodeGraphReachabilityCalculator
  {
    private const int COMPLETE_RANGE = 99;

    /// <summary>
    /// One open list is reused and cleared at the start of every search, so searches on one
    /// instance must not run interleaved.
    /// </summary>
    private readonly NodeList mOpenList;
    private INodeGraphSystem mNodeGraphSystem;

    public NodeGraphReachabilityCalculator(INodeGraphSystem nodeGraphSystem)
    {
      mNodeGraphSystem = nodeGraphSystem;
      mOpenList = new NodeList();
    }

    public NodeList ApplyDijkstra(IGraphNode startNode, int range, IGraphNodePathingParameters pathingParameters)
    {
      mOpenList.Clear();
      var closedList = new NodeList();
      mOpenList.Add(Node.CreateStartNode(startNode));

      do
      {
        var p = mOpenList.RemoveNextNode();
        closedList.Add(p);

        if (p.CanExpandNode(range))
        {
          ExpandNodes(p, mOpenList, closedList, range, pathingParameters);
        }
      } while (mOpenList.Count > 0);

      // The start node always enters the closed list, so the result is never empty.
      return closedList;
    }

    public NodeList GetReachabilty(Entity entity, IGraphNodePathingParameters parameters)
    {
      if (!entity.TryGetComponent(out NodeGraphPositionComponent nodeGraphPositionComponent))
      {
        return NodeList.Empty;
      }
      var graphNode = mNodeGraphSystem.GetGraphNodeFromId(nodeGraphPositionComponent.NodeId);
      if (graphNode == null)
      {
        return NodeList.Empty;
      }
      return ApplyDijkstra(graphNode, COMPLETE_RANGE, parameters);
    }

    private void ExpandNodes(Node node, NodeList openList, NodeList closedList, int range, IGraphNodePathingParameters pathingParameters)
    {
      foreach (var link in node.Links)
      {
        if (!closedList.ContainsNodeFor(link.Node) && pathingParameters.IsLinkFreeForMovement(link))
        {
          var cellForNewConnection = CreateNodeForCell(node, link, pathingParameters);
          // Ceiling rounds fractional costs up: with range 99, a total of 98.2 passes but 99.1
          // does not.
          if (Math.Ceiling(cellForNewConnection.MovementCost) <= range)
          {
            openList.AddOrReplaceWithCheaperNode(cellForNewConnection);
          }
        }
      }
    }

    private Node CreateNodeForCell(Node parentNode, IGraphNodeConnection connection, IGraphNodePathingParameters pathingParameters)
    {
      var costForThisNode = pathingParameters.GetMovementCost(parentNode, connection);
      var movementCostHere = costForThisNode;

      // Example: a parent at weight 2 after 3 steps, with a move cost of 1.5, gives steps 4,
      // PathWeight 3.5, MovementCost 3.5 and CostDelta 1.5.
      return new Node(connection.Node, parentNode.MovementSteps + 1,
          connection, 0, movementCostHere + parentNode.PathWeight,
          costForThisNode + parentNode.MovementCost, costForThisNode);
    }
  }
}
