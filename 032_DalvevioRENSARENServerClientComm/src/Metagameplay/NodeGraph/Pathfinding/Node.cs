/*
 * Immutable search record for one graph node during reachability search. It holds the wrapped
 * graph node, the connection it was reached through, its step count and its accumulated costs.
 * Following ConnectionToNode back through a result list rebuilds the path, and EstimatedTotalCost
 * sets the order in which the open list hands out nodes.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding
{
  public struct Node : IEquatable<Node>
  {
    private readonly IGraphNode mNode;
    private readonly IGraphNodeConnection mConnectionToNode;
    /// <summary>
    /// The calculator always passes 0 here, so EstimatedTotalCost equals PathWeight and the search
    /// runs as plain Dijkstra.
    /// </summary>
    public readonly float WeightEstimate;
    public readonly float PathWeight;
    /// <summary>
    /// PathWeight and MovementCost both sum the per-move costs from the start, while CostDelta
    /// holds only the last move's cost.
    /// </summary>
    public readonly float MovementCost;
    public readonly float CostDelta;
    public readonly int MovementSteps;

    public static Node CreateStartNode(IGraphNode startCell)
    {
      return new Node(startCell, 0);
    }

    /// <summary>
    /// Only the graph node and the step count are required. The start node uses the defaults for
    /// everything else: no connection and zero costs.
    /// </summary>
    public Node(IGraphNode node, int movementSteps, IGraphNodeConnection connectionToNode = null, float weightEstimate = 0, float pathWeight = 0, float movementCost = 0, float costDelta = 0)
      : this()
    {
      mNode = node;
      MovementSteps = movementSteps;
      mConnectionToNode = connectionToNode;
      WeightEstimate = weightEstimate;
      PathWeight = pathWeight;
      MovementCost = movementCost;
      CostDelta = costDelta;
    }

    /// <summary>
    /// Hidden nodes are recorded but never expanded. Example: with range 99, a MovementCost of 98.5
    /// may expand but 99.5 may not.
    /// </summary>
    public bool CanExpandNode(int movementRange)
    {
      return !mNode.IsHidden && MovementCost + WeightEstimate <= movementRange;
    }

    public float EstimatedTotalCost
    {
      get
      {
        return WeightEstimate + PathWeight;
      }
    }

    public string Id
    {
      get
      {
        return mNode.Id;
      }
    }

    public List<IGraphNodeConnection> Links
    {
      get
      {
        return mNode.Connections;
      }
    }

    public IGraphNodeConnection ConnectionToNode
    {
      get
      {
        return mConnectionToNode;
      }
    }

    /// <summary>
    /// Id is compared along with the costs, matching what GetHashCode hashes.
    /// </summary>
    public bool Equals(Node other)
    {
      return string.Equals(mNode?.Id, other.mNode?.Id) && WeightEstimate.Equals(other.WeightEstimate) && PathWeight.Equals(other.PathWeight) && MovementCost.Equals(other.MovementCost) && MovementSteps == other.MovementSteps && CostDelta.Equals(other.CostDelta);
    }

    public override bool Equals(object obj)
    {
      if (obj is Node node)
      {
        return Equals(node);
      }
      return base.Equals(obj);
    }

    /// <summary>
    /// Mixes the same fields that Equals compares, so equal nodes hash alike. The unchecked block
    /// lets the multiply-by-397 steps wrap on overflow instead of throwing.
    /// </summary>
    public override int GetHashCode()
    {
      unchecked
      {
        var hashCode = Id.GetHashCode();
        hashCode = (hashCode * 397) ^ WeightEstimate.GetHashCode();
        hashCode = (hashCode * 397) ^ PathWeight.GetHashCode();
        hashCode = (hashCode * 397) ^ MovementCost.GetHashCode();
        hashCode = (hashCode * 397) ^ CostDelta.GetHashCode();
        hashCode = (hashCode * 397) ^ MovementSteps;
        return hashCode;
      }
    }

    public static bool operator ==(Node a, Node b)
    {
      return a.Equals(b);
    }

    public static bool operator !=(Node a, Node b)
    {
      return !(a == b);
    }

    public override string ToString()
    {
      return $"{nameof(Node)} (estimate: {WeightEstimate}, movementRangeCost: {MovementCost}, pathCost: {PathWeight}, costForThisNode: {CostDelta}, steps: {MovementSteps})";
    }
  }
}
