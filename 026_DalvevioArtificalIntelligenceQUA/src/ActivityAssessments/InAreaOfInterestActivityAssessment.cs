/*
 * Gives the weighted assessment pipeline a yes-or-no rating of whether a cell lies in the area of
 * interest of the agent's squad command, read from the context on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Scores 1 for cells inside the area of interest of the squad's current command, and 0 elsewhere or without such an area.
    /// </summary>
    public class InAreaOfInterestActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            var squad = context.AIAgent.AISquad;
            // A missing squad, command or area all end up as null here, so one check below covers
            // all three.
            var areaOfInterest = squad != null && squad.CurrentCommand != null ? squad.CurrentCommand.AreaOfInterest : null;
            if (areaOfInterest == null)
            {
                return 0f;
            }
            // Zero counts as failed for a mandatory assessment, so as a mandatory one it drops
            // every cell outside the area.
            return areaOfInterest.IsInArea(position) ? 1f : 0f;
        }
    }
}
