/*
 * Averages, over every known enemy position, the cover penalty that the cover system computes from
 * that position to the candidate cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Rates a cell by the cover it gives against the known enemies: the average chance-to-hit penalty their shots would suffer.
    /// </summary>
    public class CoverAgainstEnemiesActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            // Only positions are read, so every enemy snapshot counts as an observer whether or
            // not it carries an entity.
            var observers = context.KnownEnemySnapshots.Select(a => a.LogicalPosition).ToList();
            // Average throws on an empty sequence, so the empty case returns 0 first.
            if (observers.Count == 0)
            {
                return 0f;
            }
            var coverSystem = context.Gameworld.CoverSystem;
            // For example, penalties of 0.5 and 0 average to 0.25, so full cover against one enemy
            // is diluted by open ground against another.
            return observers.Average(o => coverSystem.DetermineCover(o, position, context.AIAgent.Entity).CTHPenalty);
        }
    }
}
