using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.RoleModifier;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using Xunit;

namespace RENSAREN.Tests
{
    /// <summary>
    /// Rules of the enemy AI that its team memory and its assessments rest on: which point of
    /// interest an agent is sent to, when the team forgets a point, and how a role changes the
    /// weight of an assessment.
    /// </summary>
    public class AITests
    {
        private static PointOfInterestManagement NewTeamMemory(out AITeamPointsOfInterestDataComponent saved)
        {
            saved = new AITeamPointsOfInterestDataComponent();
            return new PointOfInterestManagement(null, null, saved);
        }

        private static PointOfInterest Add(PointOfInterestManagement pois, int x, int round, Entity assignee = null)
        {
            var poi = pois.AddPointOfInterest(new List<Entity>(), new IntVector2D(x, 0), PointOfInterestType.ALL, round, null, null, null);
            poi.AssignedAgent = assignee;
            return poi;
        }

        [Fact]
        public void AnAgentIsSentToTheNearestFreePointOfInterestWithinRange()
        {
            var pois = NewTeamMemory(out _);
            var taken = Add(pois, 2, 1, new Entity(7));
            var free = Add(pois, 3, 1);
            Add(pois, 10, 1);
            var origin = new IntVector2D(0, 0);

            Assert.Same(taken, pois.GetClosestPointOfInterest(origin, 5f));
            Assert.Same(free, pois.GetClosestPointOfInterestFree(origin, 5f));
            // Only the nearest free point is tried against the range; it lies beyond 2.
            Assert.Null(pois.GetClosestPointOfInterestFree(origin, 2f));
        }

        [Fact]
        public void TheTeamForgetsPointsOfInterestOlderThanTheMaximumAgeAlsoInItsSavedData()
        {
            var pois = NewTeamMemory(out var saved);
            Add(pois, 1, 1);
            var recent = Add(pois, 2, 4);

            pois.ClearPointsOInterestOlderThan(6, 2);

            Assert.Equal(new[] { recent }, pois.PointsOfInterest);
            Assert.Single(saved.PointsOfInterest);
        }

        [Theory]
        [InlineData("factor", 6f)]
        [InlineData("value", 5f)]
        [InlineData("override", 2f)]
        public void ARoleModifierChangesTheWeightOfAnAssessment(string kind, float expected)
        {
            var role = AIAgentRoles.Flanker;
            AnActivityAssessmentRoleModifier modifier = kind == "factor" ? new ActivityAssessmentRoleFactorModifier(role, 2f)
                : kind == "value" ? new ActivityAssessmentRoleValueModifier(role, 2f)
                : (AnActivityAssessmentRoleModifier)new ActivityAssessmentRoleOverrideModifier(role, 2f);

            Assert.Equal(expected, modifier.Apply(3f));
        }
    }
}
