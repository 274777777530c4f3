/*
 * An ordered sequence of graph nodes, read and consumed from the front with Peek and Pop, plus
 * flags for validity, partiality and the target node. The list passed in is held rather than
 * copied, so Pop shortens that list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph.Pathfinding
{
  public class GraphNodePath : IEnumerable<IGraphNode>
  {
    /// <summary>
    /// Shared instance returned for every failed search; its list is empty, so Pop and Peek on it
    /// return null.
    /// </summary>
    public static GraphNodePath EmptyPath = new GraphNodePath { Valid = false };

    private readonly List<IGraphNode> mGraphNodes;

    public IGraphNode GraphNodeTarget { get; set; }
    public bool Valid { get; set; }
    public bool Partial { get; set; } = true;

    public GraphNodePath() : this(new List<IGraphNode>())
    {
    }

    public GraphNodePath(List<IGraphNode> pathList)
    {
      mGraphNodes = pathList;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public IEnumerator<IGraphNode> GetEnumerator()
    {
      return mGraphNodes.GetEnumerator();
    }

    public IGraphNode Pop()
    {
      if (!mGraphNodes.Any())
      {
        return null;
      }
      var graphNode = mGraphNodes.First();
      mGraphNodes.Remove(graphNode);
      return graphNode;
    }

    public IGraphNode Peek()
    {
      if (!mGraphNodes.Any())
      {
        return null;
      }
      return mGraphNodes.First();
    }
  }
}
