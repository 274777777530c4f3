/*
 * Holds search nodes keyed by their cell's Key, so each cell has at most one node in the list.
 * GetNextNode picks the node with the lowest EstimatedTotalCost, and AddOrReplaceWithCheaperNode
 * keeps the cheaper of two nodes for the same cell.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.ServerClientCommons.Pathfinding
{
    public class NodeList
    {
        private readonly IDictionary<int, Node> mNodes = new Dictionary<int, Node>(new AotCompatibleComparer<int>()); 

        public int Count
        {
            get { return mNodes.Count; }
        }

        public IEnumerable<Node> Values
        {
            get { return mNodes.Values; }
        }

        public void Add(Node node)
        {
            // Dictionary.Add throws ArgumentException if a node for the same cell is already
            // present; AddOrReplaceWithCheaperNode handles that case instead.
            mNodes.Add(node.Key, node);            
        }

        public void Remove(Node node)
        {
            mNodes.Remove(node.Key);
        }

        public bool ContainsKey(int key)
        {
            return mNodes.ContainsKey(key);
        }

        public bool Contains(Node node)
        {
            return ContainsKey(node.Key);
        }

        public bool ContainsNodeFor(IGridCell cell)
        {
            return ContainsKey(cell.Key);
        }

        public Node this[IGridCell cell]
        {
            get
            {
                // Throws KeyNotFoundException when the list has no node for the cell;
                // ContainsNodeFor can check first.
                return mNodes[cell.Key];
            }
        }

        public Node GetNextNode()
        {
            Node nextNode = null;
            // Linear scan over every node. It returns null when the list is empty, and on equal
            // totals keeps the node met first in dictionary enumeration order.
            foreach (var maybeNextNode in mNodes.Values)
            {
                if (nextNode == null || nextNode.EstimatedTotalCost > maybeNextNode.EstimatedTotalCost)
                    nextNode = maybeNextNode;                
            }
            return nextNode;
        }

        public void AddOrReplaceWithCheaperNode(Node node)
        {
            if(mNodes.ContainsKey(node.Key))
            {
                var presentNode = mNodes[node.Key];
                // Compares PathCost rather than EstimatedTotalCost. Only a strictly lower cost
                // replaces the stored node; on a tie the node already present stays.
                if(node.PathCost < presentNode.PathCost)
                    mNodes[node.Key] = node;
            } else
            {
                Add(node);
            }
        }
    }
}
