/*
 * Scores a candidate cell by the fraction of known enemies from which the concealment system
 * reports the agent concealed at that cell.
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
    /// The share of the known enemies the agent would stay concealed from at the cell.
    /// </summary>
    public class ConcealedFromEnemiesActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            // Snapshots without an entity are dropped before counting, so they affect neither the
            // count of concealing enemies nor the total. With none left the score is 0, which
            // avoids a division by zero.
            var enemies = context.KnownEnemySnapshots.Where(a => a.Entity != null).ToList();
            if (enemies.Count == 0)
            {
                return 0f;
            }
            var concealment = context.Gameworld.ConcealmentSystem;
            // For example, being concealed from 1 of 3 enemies gives about 0.33.
            return enemies.Count(a => concealment.IsConcealedAtPosition(context.AIAgent.Entity, position, a.Entity)) / (float)enemies.Count;
        }
    }
}
