/*
 * Represents search states as immutable Node values and stores them in NodeList, a per-cell store
 * paired with a priority queue. Each Node carries its cell, the link used to enter it, a heuristic
 * estimate, an accumulated search weight, an accumulated movement cost, the cost of its last step
 * and its step count. NodeList holds at most one node per cell id and orders nodes by weight plus
 * estimate. RemoveNextNode yields the most promising node, and AddOrReplaceWithCheaperNode lowers
 * a cell's entry when a cheaper route appears.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Priority_Queue;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
    public struct Node : IEquatable<Node>
    {

        private readonly IRuntimeGridCell mCell;
        private readonly IRuntimeGridLink mLinkToCell;
        public readonly float WeightEstimate;
        public readonly float PathWeight;
        public readonly float MovementCost;
        public readonly float CostDelta;
        public readonly int MovementSteps;
        public readonly IntVector2D Position;

        public static Node CreateStartNode(IRuntimeGridCell startCell, float weightEstimate)
        {
            return new Node(startCell, 0, null, weightEstimate);
        }

        public Node(
            IRuntimeGridCell cell,
            int movementSteps,
            IRuntimeGridLink linkToCell = null,
            float weightEstimate = 0,
            float pathWeight = 0,
            float movementCost = 0,
            float costDelta = 0)
            : this()
        {
            mCell = cell;
            MovementSteps = movementSteps;
            mLinkToCell = linkToCell;
            Position = cell.Position;
            WeightEstimate = weightEstimate;
            PathWeight = pathWeight;
            MovementCost = movementCost;
            CostDelta = costDelta;
        }

        /// <summary>
        /// A node may be expanded while its movement cost plus its estimate to the goal stays
        /// within range. For example, cost 3 and estimate 2 pass for range 5 but fail for 4.9. With
        /// an estimate of 0 the test reduces to the movement cost alone.
        /// </summary>
        public bool CanExpandNode(float movementRange)
        {
            return MovementCost + WeightEstimate <= movementRange;
        }

        /// <summary>
        /// Priority key for the queue: the weight accumulated so far plus the estimate.
        /// </summary>
        public float EstimatedTotalCost => WeightEstimate + PathWeight;
        
        public int Id => mCell.Id;
        
        public List<IRuntimeGridLink> Links => mCell.Links.All;
        
        public IRuntimeGridLink LinkToCell => mLinkToCell;
        
        /// <summary>
        /// Equality and hashing use the position and the numeric fields only, not the cell or the
        /// link. Two nodes reached by different links with identical costs therefore compare equal,
        /// and Pathfinder's parent dictionary keys on this value equality.
        /// </summary>
        public bool Equals(Node other)
        {
            return WeightEstimate == other.WeightEstimate && PathWeight == other.PathWeight && MovementCost == other.MovementCost && MovementSteps == other.MovementSteps && CostDelta == other.CostDelta && Position == other.Position;
        }

        public override bool Equals(object obj)
        {
            if (obj is Node) return Equals((Node) obj);
            return false;
        }

        public override int GetHashCode()
        {
            var hashCode = Position.GetHashCode();
            hashCode = (hashCode * 397) ^ WeightEstimate.GetHashCode();
            hashCode = (hashCode * 397) ^ PathWeight.GetHashCode();
            hashCode = (hashCode * 397) ^ MovementCost.GetHashCode();
            hashCode = (hashCode * 397) ^ CostDelta.GetHashCode();
            hashCode = (hashCode * 397) ^ MovementSteps;
            return hashCode;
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
            return $"{nameof(Node)} (position: {Position}, estimate: {WeightEstimate}, movementRangeCost: {MovementCost}, pathCost: {PathWeight}, costForThisNode: {CostDelta}, steps: {MovementSteps})";
        }
    }

    /// <summary>
    /// Per-cell node store for one search; mNodes and mPriority are kept in step, with one queue
    /// entry per stored node.
    /// </summary>
    public class NodeList
    {
        /// <summary>
        /// Shared instance returned when there is nothing to report.
        /// </summary>
        public static readonly NodeList Empty = new NodeList();

        private readonly Dictionary<int, Node> mNodes = new Dictionary<int, Node>(20, IntEqualityComparer.Instance);
        /// <summary>
        /// Keeps each id's queue entry so its priority can be updated in place. Entries are not
        /// removed on dequeue and are overwritten if the id is added again.
        /// </summary>
        private readonly Dictionary<int, Entry> mEntryLookup = new Dictionary<int, Entry>();
        /// <summary>
        /// The queue has a fixed capacity of 10000 entries.
        /// </summary>
        private readonly FastPriorityQueue<Entry> mPriority = new FastPriorityQueue<Entry>(10000);

        public int Count => mNodes.Count;
        public ICollection<Node> Values => mNodes.Values;

        public Node this[IGridCell cell] => mNodes[cell.Id];

        /// <summary>
        /// Dictionary.Add throws if the cell id is already present, so callers that may meet a cell
        /// twice use AddOrReplaceWithCheaperNode instead.
        /// </summary>
        public void Add(ref Node node)
        {
            mNodes.Add(node.Id, node);
            var entry = new Entry(node.Id, node.EstimatedTotalCost);
            mEntryLookup[node.Id] = entry;
            mPriority.Enqueue(entry, node.EstimatedTotalCost);
        }

        public void Add(Node node)
        {
            Add(ref node);
        }

        public bool ContainsNodeFor(IGridCell cell)
        {
            return mNodes.ContainsKey(cell.Id);
        }

        /// <summary>
        /// Takes the entry with the lowest EstimatedTotalCost and drops its node from the store. On
        /// an empty list it returns default(Node), which has no cell.
        /// </summary>
        public Node RemoveNextNode()
        {
            if (mPriority.Count > 0)
            {
                var entry = mPriority.Dequeue();
                var node = mNodes[entry.Id];
                mNodes.Remove(entry.Id);
                return node;
            }
            return default(Node);
        }

        public void Clear()
        {
            mNodes.Clear();
            mPriority.Clear();
            mEntryLookup.Clear();
        }

        /// <summary>
        /// Returns true when the node was added or replaced. A stored node is replaced only by a
        /// strictly lower PathWeight: with an existing 5, a new 4 replaces it and a new 5 does not.
        /// On replacement, the queue entry moves to the new EstimatedTotalCost.
        /// </summary>
        public bool AddOrReplaceWithCheaperNode(ref Node node)
        {
            if (mNodes.TryGetValue(node.Id, out var oldNode))
            {
                if (node.PathWeight < oldNode.PathWeight)
                {
                    mNodes[node.Id] = node;
                    mPriority.UpdatePriority(mEntryLookup[node.Id], node.EstimatedTotalCost);
                    return true;
                }
            }
            else
            {
                Add(ref node);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Queue node that carries only the cell id; the node itself is looked up in mNodes on
        /// dequeue.
        /// </summary>
        private class Entry : FastPriorityQueueNode, IEquatable<Entry>
        {
            public readonly int Id;

            public Entry(int id, float estimatedTotalCost)
            {
                Id = id;
                Priority = estimatedTotalCost;
            }

            public bool Equals(Entry other)
            {
                return Id == other.Id && Priority.Equals(other.Priority);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                return obj is Entry && Equals((Entry) obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    return (Id * 397) ^ Priority.GetHashCode();
                }
            }
        }
    }
}
