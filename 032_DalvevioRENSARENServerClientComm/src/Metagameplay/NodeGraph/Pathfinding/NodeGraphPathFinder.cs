/*
 * Answers path queries on the node graph. At construction and on RecalculateReachability, it runs
 * the reachability calculator once from every graph node with default parameters and a range of
 * 99, caching each result by start node. Queries that pass the default parameter instance are
 * answered from that cache, while any other parameters start a fresh search from the entity's
 * current node. Paths are rebuilt by walking each result node's ConnectionToNode back to its
 * origin until reaching the start node, which has no connection.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding
{
  public class NodeGraphPathFinder : INodeGraphPathFinder
  {
    private readonly INodeGraphReachabilityCalculator mNodeGraphReachabilityCalculator;
    private readonly INodeGraphSystem mNodeGraphSystem;

    public INodeGraphReachabilityCalculator NodeGraphReachabilityCalculator
    {
      get
      {
        return mNodeGraphReachabilityCalculator;
      }
    }

    private readonly Dictionary<IGraphNode, NodeList> mReachableNodesPerNode = new Dictionary<IGraphNode, NodeList>();

    public NodeGraphPathFinder(INodeGraphSystem nodeGraphSystem, INodeGraphReachabilityCalculator nodeGraphReachabilityCalculator)
    {
      mNodeGraphReachabilityCalculator = nodeGraphReachabilityCalculator;
      mNodeGraphSystem = nodeGraphSystem;
      PrecalculateReachability();
    }

    public GraphNodePath FindPath(Entity entity, IGraphNode start, IGraphNode end, IGraphNodePathingParameters pathingParameters)
    {
      // Only the exact default instance uses the cache; another object with equal settings still
      // starts a fresh search.
      if (pathingParameters == DefaultGraphNodePathingParameters.Instance)
      {
        return GetPrecalculatedPath(start, end);
      }

      var reachabilty = mNodeGraphReachabilityCalculator.GetReachabilty(entity, pathingParameters);
      // This is a reference comparison: the calculator returns the shared instance when the entity
      // has no graph position or its node is unknown.
      if (reachabilty == NodeList.Empty)
      {
        return GraphNodePath.EmptyPath;
      }

      if (!reachabilty.ContainsNodeFor(end))
      {
        return GraphNodePath.EmptyPath;
      }

      var destinationNode = reachabilty.Values.First(a => a.Id == end.Id);
      var path = new List<IGraphNode>(destinationNode.MovementSteps);

      var currentNode = destinationNode;

      // Walking back from the destination collects the nodes in reverse order, and the start node
      // is never added because it has no connection. Example: A to B to C gives [C, B].
      while (currentNode.ConnectionToNode != null)
      {
        path.Add(currentNode.ConnectionToNode.Node);
        if (!reachabilty.ContainsNodeFor(currentNode.ConnectionToNode.Origin))
        {
          //Invalid path jump.
          return GraphNodePath.EmptyPath;
        }
        currentNode = reachabilty[currentNode.ConnectionToNode.Origin];
      }

      if (path.Count == 0)
      {
        return GraphNodePath.EmptyPath;
      }

      // Only the last collected node, the first step after the start, is returned, so the result
      // holds just the next move; in the example above that is B.
      var newPath = new List<IGraphNode>
      {
        path.Last()
      };

      return new GraphNodePath(newPath)
      {
        Partial = true,
        Valid = true,
        GraphNodeTarget = end
      };
    }

    public int NodeDistance(IGraphNode a, IGraphNode b)
    {
      if (a == null || b == null)
      {
        return -1;
      }

      if (a == b)
      {
        return 0;
      }

      // Distance is the number of moves on the cached default-parameter path, so A to B to C gives
      // 2. A result of -1 means a null node or no path.
      var path = GetPrecalculatedPath(a, b);
      if (path.IsEmpty() || !path.Valid)
      {
        return -1;
      }

      return path.Count();
    }

    public void RecalculateReachability()
    {
      mReachableNodesPerNode.Clear();
      PrecalculateReachability();
    }

    private void PrecalculateReachability()
    {
      foreach (var graphNode in mNodeGraphSystem.NodeGraph.GraphNodes)
      {
        mReachableNodesPerNode[graphNode] = mNodeGraphReachabilityCalculator.ApplyDijkstra(graphNode, 99, DefaultGraphNodePathingParameters.Instance);
      }
    }

    private GraphNodePath GetPrecalculatedPath(IGraphNode start, IGraphNode end)
    {
      // Identical start and end give the empty path, which is why NodeDistance checks for equality
      // itself and returns 0.
      if (start == null
       || end == null
       || start == end
       || !mReachableNodesPerNode.ContainsKey(start))
      {
        return GraphNodePath.EmptyPath;
      }

      var reachabilty = mReachableNodesPerNode[start];

      if (!reachabilty.ContainsNodeFor(end))
      {
        return GraphNodePath.EmptyPath;
      }

      var destinationNode = reachabilty.Values.First(a => a.Id == end.Id);
      var path = new List<IGraphNode>(destinationNode.MovementSteps);

      var currentNode = destinationNode;

      while (currentNode.ConnectionToNode != null)
      {
        path.Add(currentNode.ConnectionToNode.Node);
        if (!reachabilty.ContainsNodeFor(currentNode.ConnectionToNode.Origin))
        {
          //Invalid path jump.
          return GraphNodePath.EmptyPath;
        }
        currentNode = reachabilty[currentNode.ConnectionToNode.Origin];
      }

      path.Reverse();
      return new GraphNodePath(path)
      {
        Partial = false,
        Valid = true,
        GraphNodeTarget = end
      };
    }
  }
}
