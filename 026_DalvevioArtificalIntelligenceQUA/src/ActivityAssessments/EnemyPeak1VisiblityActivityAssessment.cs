/*
 * Scores a candidate cell by how many known enemies are hidden from it yet in sight from at least
 * one of its eight surrounding cells, divided by the number of known enemies, so the result runs
 * from 0 to 1.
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
    /// The share of the known enemies hidden from the cell but in sight after one step to a neighbouring cell, so the agent can peek out and back into hiding.
    /// </summary>
    public class EnemyPeak1VisiblityActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            var enemies = context.KnownEnemySnapshots;
            // No known enemies gives 0, which also keeps the division below from dividing by zero.
            if (enemies.Count == 0)
            {
                return 0f;
            }
            // The cell and every neighbour look from the agent's own root height, while each enemy
            // is checked at the default height.
            var height = EntityHeight.FromEntityRoot(context.AIAgent.Entity);
            var lineOfSight = context.Gameworld.LineOfSightEvaluator;
            var neighbours = new List<LosEntity>();
            for (int x = -1; x <= 1; x++)
            {
                for (int y = -1; y <= 1; y++)
                {
                    // The offset x = 0, y = 0 is the cell itself and is skipped, leaving exactly
                    // eight neighbours.
                    if (x != 0 || y != 0)
                    {
                        neighbours.Add(new LosEntity(new IntVector2D(position.X + x, position.Y + y), height));
                    }
                }
            }
            var seer = new LosEntity(position, height);
            // Example: with 4 known enemies, one visible from the cell, one hidden but seen from a
            // neighbour and two hidden from all nine cells, only the second counts, giving 1 / 4 =
            // 0.25.
            return enemies.Count(a =>
            {
                var enemy = LosEntity.FromPositionWithDefaultHeight(a.LogicalPosition);
                return !lineOfSight.Evaluate(seer, enemy) && neighbours.Any(n => lineOfSight.Evaluate(n, enemy));
            }) / (float)enemies.Count;
        }
    }
}
