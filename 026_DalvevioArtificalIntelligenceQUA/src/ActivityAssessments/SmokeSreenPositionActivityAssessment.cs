/*
 * Scores a smoke throw position by how many threat-facing cells its cloud would newly cover, plus
 * how much of its area is not already smoked. Positions beyond ThrowRange from the agent score 0.
 * The threatened cells and the smoked cells around the agent are each computed once per assessment
 * cache and reused for every candidate.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    public class SmokeSreenPositionActivityAssessment : AnActivityAssessment
    {
        #region Constants

        /// <summary>
        /// Radius of the circular area counted as covered by a cloud at the candidate position.
        /// </summary>
        private const int SMOKE_RADIUS = 4;

        #endregion

        #region Properties

        public int ThrowRange { get; set; } = 5;
        public int ThreatRange { get; set; } = 15;

        #endregion

        #region Overrides of AnAbsoluteActivityAssessment

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity,
            RENSAREN.ServerClientCommons.Gameworld.Entities.Entity target, IntVector2D position)
        {
            var agentPosition = context.AIAgent.GridPosition;
            if (agentPosition.DistanceTo(position) > ThrowRange)
            {
                return 0f;
            }

            var threatenedCells = context.GetActivityAssessmentCache(this).CreateOrGet("ThreatenedCells",
                () =>
                {
                    // Only threats whose last known position lies within ThreatRange of the agent
                    // count.
                    var positionsInThreatRange = context.KnownThreatSnapshots.Select(a => a.LastKnownPosition.Position).ToArray().Where((a) => agentPosition.DistanceTo(a) <= ThreatRange).ToArray();
                    return CreateThreatenedCells(agentPosition, positionsInThreatRange);
                });

            var alreadyCoveredBySmoke = context.GetActivityAssessmentCache(this).CreateOrGet("AlreadyCoveredBySmoke",
                () => { return context.Gameworld.AreaCalculator.CalculateCircularArea(agentPosition, ThrowRange).ToArray().Where((a) => CoveredBySmokeAlready(a, context.Gameworld.RuntimeGrid)).ToArray(); });

            // With no nearby threat the score is 0, and this return also keeps the division below
            // from using a zero count.
            if (threatenedCells.IsEmpty())
            {
                return 0f;
            }

            var coveredArea = context.Gameworld.AreaCalculator.CalculateCircularArea(position, SMOKE_RADIUS).ToArray();

            // This is the fraction of distinct threatened cells the cloud newly covers, and the
            // per-cell counts do not weight it. For example, 4 of 10 cells gives 0.4.
            var assessThreatenedCells = (float) threatenedCells.Count(a => coveredArea.Contains(a.Key) && !alreadyCoveredBySmoke.Contains(a.Key)) / threatenedCells.Count;
            var assessCoveredArea = (float) coveredArea.Count(a => !alreadyCoveredBySmoke.Contains(a)) / coveredArea.Length;
            // Threat coverage weighs three quarters and fresh area one quarter: 0.4 and 0.8 give
            // 0.3 + 0.2 = 0.5.
            return (assessThreatenedCells * 0.75f) + (assessCoveredArea * .25f);
        }

        /// <summary>
        /// From the agent, steps one cell at a time up to ThrowRange along the integer direction to
        /// each threat. Each cell records how many threat lines pass through it.
        /// </summary>
        private Dictionary<IntVector2D, int> CreateThreatenedCells(IntVector2D aiAgentGridPosition, IntVector2D[] knownThreadPositionsInThreatRange)
        {
            var threatenedCells = new Dictionary<IntVector2D, int>();
            foreach (var threatPosition in knownThreadPositionsInThreatRange)
            {
                var list = new List<IntVector2D>();
                var direction = aiAgentGridPosition.Towards(threatPosition).NormalizeToIntVector2D();

                for (var i = 1; i <= ThrowRange; i++)
                {
                    var position = aiAgentGridPosition + (direction * i);
                    // The per-threat list keeps a cell from being counted twice for the same
                    // threat.
                    if (list.Contains(position))
                    {
                        continue;
                    }
                    if (threatenedCells.ContainsKey(position))
                    {
                        threatenedCells[position]++;
                    }
                    else
                    {
                        threatenedCells[position] = 1;
                    }

                    list.Add(position);
                }
            }

            return threatenedCells;
        }

        private bool CoveredBySmokeAlready(IntVector2D position, IRuntimeGrid runtimeGrid)
        {
            // True when any entity on the cell carries an area-of-effect component of the smoke
            // type.
            return runtimeGrid.GetEntitiesFromPosition(position).Where(a => a.HasComponent<AreaOfEffectComponent>()).ToArray().Any(a =>
                a.GetComponent<AreaOfEffectComponent>().Type ==
                Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect.AoEType.Smoke);
        }

        #endregion
    }
}
