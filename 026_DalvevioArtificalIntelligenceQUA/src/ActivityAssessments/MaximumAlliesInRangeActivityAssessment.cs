using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Prefers cells with many allies within OptimalRange, the share of all living allies being the score; with ExcludeNonBuffable only conscious allies count, as only they can take a buff.
    /// </summary>
    public class MaximumAlliesInRangeActivityAssessment : AnActivityAssessment
    {
        public int OptimalRange { get; set; }
        public bool ExcludeNonBuffable { get; set; }

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            var allies = context.AllAllySnapshots.Where(a => a.Entity != context.AIAgent.Entity && !a.Entity.IsAgentDead());
            if (ExcludeNonBuffable)
            {
                allies = allies.Where(a => !a.Entity.IsAgentDeadOrUnconscious());
            }
            var allyList = allies.ToList();
            if (allyList.Count == 0)
            {
                return 0f;
            }
            return allyList.Count(a => position.CalculateCustomDistance(a.LogicalPosition) <= OptimalRange) / (float)allyList.Count;
        }
    }
}
