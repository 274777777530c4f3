/*
 * Gives IAIAgent shortcuts that forward to its state controller, entity, squad and team memory.
 * Callers use them to query state values, switch awareness states, set guard and patrol duties and
 * find enemy last known positions without reaching into those objects. Most members are one-line
 * pass-throughs; the rest are threshold checks and a distance-ordered search of team memory.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA {
  public static class AIAgentExtensions {

    public static bool HasUnsharedInformation(this IAIAgent self) => self.AIAgentStateController[AIAgentStateValueDefinitions.UnsharedInformation] > 0;


    public static void SetUnawareState(this IAIAgent self) => self.AIAgentStateController.SetUnawareState();
    public static void SetSuspiciousState(this IAIAgent self) => self.AIAgentStateController.SetSuspiciousState();
    public static void SetAlarmedState(this IAIAgent self) => self.AIAgentStateController.SetAlarmedState();
    public static void SetToMinimumSuspiciousState(this IAIAgent self) {
      // Acts only while the awareness value is negative; a value of 0 or above is left unchanged.
      if(self.AIAgentStateController[AIAgentStateValueDefinitions.AwarenessState] < 0) {
        self.AIAgentStateController.SetSuspiciousState();
      }
    }
    public static void SetToMinimumAlarmedState(this IAIAgent self) {
      // Unlike the suspicious variant the test includes 0, so an awareness value of 0 is also
      // switched to alarmed.
      if(self.AIAgentStateController[AIAgentStateValueDefinitions.AwarenessState] <= 0) {
        self.AIAgentStateController.SetAlarmedState();
      }
    }
    public static void SetPacifiedState(this IAIAgent self) => self.AIAgentStateController.SetPacifiedState();


    public static void SetGuardPoint(this IAIAgent self, RuntimeGuardPoint guardPoint) => self.AIAgentStateController.SetGuardPoint(guardPoint);
    public static void SetPatrolRoute(this IAIAgent self, RuntimePatrolRoute patrolRoute) => self.AIAgentStateController.SetPatrolRoute(patrolRoute);

    public static void SaveTurnResultToDebugDataComponent(this IAIAgent self, IAITurnResult aiTurnResult) {
      var aiAgentTurnDebugDataComponent = self.AIAgentContext.AIAgentTurnDebugDataComponent;
      // Agents without a debug data component skip recording the turn result.
      if (aiAgentTurnDebugDataComponent != null) {
        aiAgentTurnDebugDataComponent.AddTurnResult(aiTurnResult);
      }
    }

    public static void PrepareTurnUpdate(this IAIAgent self, int currentRound) => self.AIAgentStateController.PrepareTurnUpdate(currentRound);

    public static T GetComponent<T>(this IAIAgent self) where T : IComponent => self.Entity.GetComponent<T>();
    public static IEnumerable<T> GetComponents<T>(this IAIAgent self) where T : IComponent => self.Entity.GetComponents<T>();

    public static bool IsSquadLeader(this IAIAgent self) {
      // An agent outside any squad is never a leader; otherwise the leader is compared by
      // reference.
      if(self.AISquad == null) {
        return false;
      }
      return self.AISquad.SquadLeader == self;
    }

    public static bool HasPoIToInvestigate(this IAIAgent self) => self.AIAgentStateController.AIAgentState[AIAgentStateValueDefinitions.PointsOfInterestAssigned] > 0;

    /// <summary>
    /// Only snapshots whose last known position is of an investigatable type count, the same filter
    /// GetClosestLastKnownPosition applies.
    /// </summary>
    public static bool HasEnemyLastKnownPositions(this IAIAgent self) => self.AITeam.AITeamMemory.KnownEnemySnapshots.Any(a => a.HasLastKnownPosition(PointOfInterestManagementExtensions.sInvestigatableLastKnownPositionTypes));
    /// <summary>
    /// Orders the qualifying positions by distance to the agent's grid position; OrderBy is stable,
    /// so of two equally close positions the earlier snapshot wins, and with none the default value
    /// is returned.
    /// </summary>
    public static PointOfInterest GetClosestLastKnownPosition(this IAIAgent self) => self.AITeam.AITeamMemory.KnownEnemySnapshots.Where(a => a.HasLastKnownPosition(PointOfInterestManagementExtensions.sInvestigatableLastKnownPositionTypes)).Select(a => a.LastKnownPosition)
                                                                                               .OrderBy(a => a.Position.DistanceTo(self.GridPosition)).FirstOrDefault();
  }
}
