/*
 * Turns the Burst entry in the tags of the activity's action definition into a score of 0 or 1.
 */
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
    /// Scores 1 when the activity belongs to an action tagged Burst, else 0.
    /// </summary>
    public class IsBurstSkillActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            bool isBurst;
            // All three conditions must hold: a null activity, a missing Burst entry and an entry
            // set to false each give 0, so only an explicit true entry scores 1.
            return agentActivity != null
                   && agentActivity.AgentAction.Definition.AgentActionTags.TryGetValue(Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence.AgentActionTags.Burst, out isBurst)
                   && isBurst
                ? 1f : 0f;
        }
    }
}
