/*
 * Keyed collection of search nodes, one per graph node ID, used as both the open list and the
 * closed list. Add throws on a duplicate ID, while AddOrReplaceWithCheaperNode keeps whichever
 * entry has the strictly lower path weight.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding
{
  public class NodeList
  {
    public static readonly NodeList Empty = new NodeList();

    public int Count
    {
      get
      {
        return mNodes.Count;
      }
    }
    public ICollection<Node> Values
    {
      get
      {
        return mNodes.Values;
      }
    }

    private readonly Dictionary<string, Node> mNodes = new Dictionary<string, Node>(40);

    public Node this[IGraphNode node]
    {
      get
      {
        return mNodes[node.Id];
      }
    }

    public void Add(Node node)
    {
      mNodes.Add(node.Id, node);
    }

    public bool ContainsNodeFor(IGraphNode node)
    {
      return mNodes.ContainsKey(node.Id);
    }

    /// <summary>
    /// Scans linearly for the lowest EstimatedTotalCost, and on a tie keeps the entry enumerated
    /// first. An empty list returns a default Node and removes nothing.
    /// </summary>
    public Node RemoveNextNode()
    {
      var removeId = new Node();
      var found = false;
      foreach (var node in mNodes)
      {
        if (found)
        {
          if (removeId.EstimatedTotalCost <= node.Value.EstimatedTotalCost)
          {
            continue;
          }
        }
        removeId = node.Value;
        found = true;
      }

      if (found)
      {
        mNodes.Remove(removeId.Id);
      }
      return removeId;
    }

    public void Clear()
    {
      mNodes.Clear();
    }

    public bool AddOrReplaceWithCheaperNode(Node node)
    {
      if (mNodes.TryGetValue(node.Id, out var previousNode))
      {
        // With an equal weight, the existing entry stays and the method returns false.
        if (node.PathWeight < previousNode.PathWeight)
        {
          mNodes[node.Id] = node;
          return true;
        }
      }
      else
      {
        Add(node);
        return true;
      }
      return false;
    }
  }
}
