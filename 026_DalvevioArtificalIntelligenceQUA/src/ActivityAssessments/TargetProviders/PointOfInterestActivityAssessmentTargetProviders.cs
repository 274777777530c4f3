/*
 * Four providers that differ only in how they ask the team's point-of-interest management for the
 * point of interest closest to the agent's grid cell. Each fills in the GetClosestPointOfInterest
 * hook of AClosestPointOfInterestActivityAssessmentTargetProvider. Each passes the same 99f
 * argument and the caller's predicate through unchanged.
 */
using System;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders
{
    public class AnyPointOfInterestActivityAssessmentTargetProvider : AClosestPointOfInterestActivityAssessmentTargetProvider
    {
        protected override PointOfInterest GetClosestPointOfInterest(IAITeam aiTeam, IAIAgent agent, Func<PointOfInterest, bool> predicate)
        {
            // Uses the plain lookup, with no assignee or reporter argument.
            return aiTeam.PointOfInterestManagement.GetClosestPointOfInterest(agent.Entity.GetAgentGridPosition(), 99f, predicate);
        }
    }

    public class AssignedPointOfInterestActivityAssessmentTargetProvider : AClosestPointOfInterestActivityAssessmentTargetProvider
    {
        protected override PointOfInterest GetClosestPointOfInterest(IAITeam aiTeam, IAIAgent agent, Func<PointOfInterest, bool> predicate)
        {
            // Passes the agent's entity to the assignee variant of the lookup.
            return aiTeam.PointOfInterestManagement.GetClosestPointOfInterestForAssignee(agent.Entity.GetAgentGridPosition(), 99f, agent.Entity, predicate);
        }
    }

    public class FirstReportedPointOfInterestActivityAssessmentTargetProvider : AClosestPointOfInterestActivityAssessmentTargetProvider
    {
        protected override PointOfInterest GetClosestPointOfInterest(IAITeam aiTeam, IAIAgent agent, Func<PointOfInterest, bool> predicate)
        {
            // Passes the agent's entity to the reporter variant of the lookup.
            return aiTeam.PointOfInterestManagement.GetClosestPointOfInterestForReporter(agent.Entity.GetAgentGridPosition(), 99f, agent.Entity, predicate);
        }
    }

    public class ReportedPointOfInterestActivityAssessmentTargetProvider : AClosestPointOfInterestActivityAssessmentTargetProvider
    {
        protected override PointOfInterest GetClosestPointOfInterest(IAITeam aiTeam, IAIAgent agent, Func<PointOfInterest, bool> predicate)
        {
            // Makes the same reporter lookup, with the same arguments, as
            // FirstReportedPointOfInterestActivityAssessmentTargetProvider.
            return aiTeam.PointOfInterestManagement.GetClosestPointOfInterestForReporter(agent.Entity.GetAgentGridPosition(), 99f, agent.Entity, predicate);
        }
    }
}
