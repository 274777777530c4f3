/*
 * Describes one AI-controlled agent built around a gameworld Entity. It carries goals, context,
 * state controller, role, team and squad membership, patrol route or guard point, and the current
 * plan, plus the assessment context and connector source that activity assessments query. Turns
 * run through ProcessPreTurn, ProcessTurn and ProcessPostTurn, team and squad are assigned through
 * setters, and the agent is disposable.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
    public interface IAIAgent : System.IDisposable
    {
        Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity Entity { get; }
        AIAgentGoalManager AIAgentGoalManager { get; }
        AIAgentContext AIAgentContext { get; }
        IAIAgentStateController AIAgentStateController { get; }
        AIAgentGoal CurrentGoal { get; }
        AIAgentRole CurrentRole { get; }
        IAITeam AITeam { get; }
        RuntimePatrolRoute PatrolRoute { get; }
        RuntimeGuardPoint GuardPoint { get; }
        IntVector2D GridPosition { get; }
        List<IAIAgentAction> CurrentPlan { get; }
        /// <summary>
        /// ActivityAssessmentContext reads its snapshot lists through AITeam.AITeamMemory, so those
        /// lists depend on AITeam being set.
        /// </summary>
        IActivityAssessmentContext ActivityAssessmentContext { get; }
        IAIAgentActivityAssessmentConnectorSource AIAgentActivityAssessmentConnectorSource { get; }
        AISquad AISquad { get; }

        void ProcessPreTurn(IAITurnResult turnResult, int currentRound);
        IAITurnResult ProcessTurn(IAITurnResult turnResult);

        void ProcessPostTurn(IAITurnResult turnResult);

        void SetRole(AIAgentRole role);
        AIAgentRole SetAllowedRole(params AIAgentRole[] rolesByPriority);
        void UpdateSquad(int currentRound);
        List<AIAgentRuntimeDataEvent> GetEventsSinceLastReport();
        List<AIAgentRuntimeDataEvent> GetMostImportantEventsSinceLastReport();
        List<SkillDefinition> GetAllAvailableSkills();
        void SetAITeam(IAITeam aiTeam);
        void SetAISquad(AISquad aiSquad);
    }
}
