/*
 * Collects the outcome of an area-of-effect simulation: agent ids grouped by distance, and
 * affected grid positions grouped by an integer key. Agents are added one at a time and kept
 * unique across all buckets. Positions are replaced in one step by AddAffectedTiles.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Collections;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect
{
  public class AreaOfEffectSimulationResult
  {
    /// <summary>
    /// Each call scans every bucket before inserting, so its cost grows with the total number of
    /// stored agents. A repeated id is dropped even when given a new distance, so the first
    /// distance recorded wins.
    /// </summary>
    public void AddAffectedAgent(int distance, int agentId)
    {
      if (mAffectedAgents.ContainsKey(distance))
      {
        // An agent is listed at most once across all distance buckets.
        if (!mAffectedAgents.SelectMany(a => a.Value).Any(v => v == agentId))
          mAffectedAgents[distance].Add(agentId);
      }
      else
      {
        if (!mAffectedAgents.SelectMany(a => a.Value).Any(v => v == agentId))
        {
          List<int> newAffectAgent = new List<int> { agentId };
          mAffectedAgents.Add(distance, newAffectAgent);
        }
      }
    }

    public void AddAffectedTiles(IDictionary<int, ICollection<IntVector2D>> tiles)
    {
      // Stores the caller's dictionary itself in place of the default one, so later edits by the
      // caller show through AffectedPositionsPerIteration.
      mAffectedPositions = tiles;
    }

    private readonly IDictionary<int, ICollection<int>> mAffectedAgents = new Dictionary<int, ICollection<int>>(new AotCompatibleComparer<int>());
    private IDictionary<int, ICollection<IntVector2D>> mAffectedPositions = new DefaultableDictionary<int, ICollection<IntVector2D>>(new List<IntVector2D>());

    public IDictionary<int, ICollection<int>> AffectedAgentsPerIteration { get { return mAffectedAgents; } }

    public IDictionary<int, ICollection<IntVector2D>> AffectedPositionsPerIteration { get { return mAffectedPositions; } }
  }
}
