/*
 * Computes which grid cells and agents an area shape covers, grouped by integer distance, without
 * applying anything. The shape first yields cells per distance. A position-to-agent map built from
 * every agent's blocked cells then turns those cells into agents that the target filter accepts.
 * RectangleShape is one shape: it buckets the cells of a clipped rectangle by floored distance
 * from the anchor.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation;
using System;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
	public class AreaOfEffectSimulator : IAreaOfEffectSimulator
	{
		/// <summary>
		/// Supplies agents, their position components and id-to-agent resolution.
		/// </summary>
		private readonly IEntitySystem mEntitySystem;
		/// <summary>
		/// Passed to the shape so that it can drop cells outside the grid.
		/// </summary>
		private readonly IRuntimeGrid mRuntimeGrid;

		public AreaOfEffectSimulator(IEntitySystem entitySystem, IRuntimeGrid runtimeGrid)
		{
			mEntitySystem = entitySystem;
			mRuntimeGrid = runtimeGrid;
		}

		/// <summary>
		/// Records every covered cell, including empty ones, before adding agents, so the result
		/// lists tiles even when no agent is hit.
		/// </summary>
		public AreaOfEffectSimulationResult SimulateAreaOfEffect(IAreaShape shape,
			IntVector2D originGridPosition,
			IPositionComponent sourceGridPosition,
			ITargetFilter targetFilter,
			IIdentifiableComposite sourceAgent)
		{
			var res = new AreaOfEffectSimulationResult();
			// Materialized once, because the lookup below walks the whole list.
			var allAgents = mEntitySystem.GetAllAgents().ToList();

			var areaPositions = GetAffectedPositionsOfShapeAround(shape, sourceGridPosition, originGridPosition,
				mRuntimeGrid);
			res.AddAffectedTiles(areaPositions);

			// Throws InvalidOperationException if two agents block the same cell, so the
			// simulation fails rather than choosing one of them.
			var agentPositions = GetPositionToAgentLookup(allAgents);

			foreach (var affectedPositionsPerDistance in areaPositions)
			{
				AddAffectedAgents(affectedPositionsPerDistance.Value, agentPositions, res,
					affectedPositionsPerDistance.Key, targetFilter, sourceAgent);
			}

			return res;
		}

		private static IDictionary<int, ICollection<IntVector2D>> GetAffectedPositionsOfShapeAround(IAreaShape shape,
			IPositionComponent sourceGridPosition,
			IntVector2D originGridPosition,
			IRuntimeGrid runtimeGrid)
		{
			return shape.GetAffectedPositionsAround(sourceGridPosition.GridPosition, originGridPosition, runtimeGrid);
		}

		/// <summary>
		/// Skips cells with no agent. It then asks the filter about each occupant relative to the
		/// source, and records accepted agents under this bucket's distance.
		/// </summary>
		private void AddAffectedAgents(IEnumerable<IntVector2D> positions,
			IDictionary<IntVector2D, Agent> positionToAgentLookup,
			AreaOfEffectSimulationResult res,
			int dist,
			ITargetFilter targetFilter,
			IIdentifiableComposite source)
		{
			foreach (var position in positions)
			{
				if (!positionToAgentLookup.ContainsKey(position))
					continue;

				var agentAtPosition = positionToAgentLookup[position];
				// Narrows the source id from ulong to int to index the entity system.
				if (targetFilter.IsAffected(mEntitySystem, mEntitySystem[(int) source.Id], agentAtPosition))
					res.AddAffectedAgent(dist, agentAtPosition.Id);
			}
		}

		/// <summary>
		/// Uses AotCompatibleComparer for IntVector2D keys.
		/// </summary>
		private IDictionary<IntVector2D, Agent> GetPositionToAgentLookup(IEnumerable<Agent> allAgents)
		{
			var res = new Dictionary<IntVector2D, Agent>(new AotCompatibleComparer<IntVector2D>());
			foreach (var agent in allAgents)
			{
				var positions = mEntitySystem.GetComponent<IPositionComponent>(agent).BlockedGridPositions;
				// Copied into a local so that the lambda captures this iteration's agent.
				var localCopyOfAgent = agent;
				positions.Apply(pos => AddValueToDictionary(localCopyOfAgent, pos, res));
			}

			return res;
		}

		/// <summary>
		/// Rejects a second agent on a cell already in the map, and names the existing occupant in
		/// the message.
		/// </summary>
		private static void AddValueToDictionary(Agent localCopyOfAgent, IntVector2D pos,
			Dictionary<IntVector2D, Agent> res)
		{
			if (res.ContainsKey(pos))
				throw new InvalidOperationException(string.Format("Position {0} already occupied by agent {1}", pos,
					res[pos].Id));
			res.Add(pos, localCopyOfAgent);
		}
	}

	/// <summary>
	/// An axis-aligned rectangle of half-widths RadiusX and RadiusY around the anchor. For example,
	/// RadiusX 2 and RadiusY 1 cover a 5×3 block before clipping to the grid.
	/// </summary>
	public class RectangleShape : IAreaShape, IJsonSerializableObject
    {
        public int RadiusX { get; set; }
        public int RadiusY { get; set; }
		public IDictionary<int, ICollection<IntVector2D>> GetAffectedPositionsAround(IntVector2D sourceGridPosition,
			IntVector2D anchorGridPosition, IRuntimeGrid runtimeGrid)
		{
			var positions = new Dictionary<int, ICollection<IntVector2D>>(new AotCompatibleComparer<int>());
			// An anchor of (-1, -1) yields an empty result rather than any cells.
			if (anchorGridPosition.X == -1 && anchorGridPosition.Y == -1)
				return positions;

			// Both bounds are inclusive, so the block is (2·RadiusX+1) by (2·RadiusY+1) cells.
			for (int x = anchorGridPosition.X - RadiusX; x <= anchorGridPosition.X + RadiusX; x++)
			{
				for (int y = anchorGridPosition.Y - RadiusY; y <= anchorGridPosition.Y + RadiusY; y++)
				{
					var pos = new IntVector2D(x, y);
					// Cells off the grid are dropped and never reach the result.
					if (!runtimeGrid.IsPositionOnGrid(pos))
					{
						continue;
					}

					// Floors the length of the offset to an integer bucket, so a length of 2.9
					// lands in bucket 2 together with cells at exactly 2.
					var distanceToCenter = (int) Math.Floor((anchorGridPosition - pos).Abs());
					AddPositionToResult(positions, pos, distanceToCenter);
				}
			}

			return positions;
		}

		/// <summary>
		/// Creates a bucket list the first time a distance is seen, then appends to it.
		/// </summary>
		private static void AddPositionToResult(IDictionary<int, ICollection<IntVector2D>> positions, IntVector2D pos,
			int dist)
		{
			if (positions.ContainsKey(dist))
				positions[dist].Add(pos);
			else
				positions.Add(dist, new List<IntVector2D> {pos});
		}

		/// <summary>
		/// Exposes both radii for JSON serialization. The keys must equal the property names.
		/// </summary>
		public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
            {
                {"RadiusX", new SerializableMember(this, "RadiusX")},
                {"RadiusY", new SerializableMember(this, "RadiusY")}
            };
        }
	}
}
