/*
 * Declares the action contract used by the planner and the agent state controller. An action
 * exposes its definition, state and goal, produces a weighted activity result from an assessment
 * context, and lists the activities it offers for a set of skill definitions. The state controller
 * holds float values indexed by state value definition and switches between unaware, suspicious,
 * alarmed and pacified states. It also stores a guard point or patrol route and receives per-turn
 * update hooks with the turn result or current round.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public enum AgentGoalValueHint
    {
        NoHint,
        Inherited
    }

    public interface IAIAgentAction
    {
        int Index { get; set; }
        AIAgentActionDefinition Definition { get;  }
        AIAgentState State { get; }
        string Name { get; }
        AIAgentGoal Goal { get; }
        AIActivityAssessmentResult GetWeightedActivity(
            ActivityAssessments.IActivityAssessmentContext activityAssessmentContext, IAIAgent aiAgent,
            IAISkillActionFactory actionFactory);
        List<AIAgentAction.AIAgentActivity> GetActivities(List<SkillDefinition> skillDefinitions);
    }

    public interface IAIAgentStateController
    {
        AIAgentState AIAgentState { get; }

        float this[AIAgentStateValueDefinition definition]
        {
            get;
            set;
        }
        
        void SetUnawareState();
        
        void SetSuspiciousState();

        void SetAlarmedState();

        void SetPacifiedState();
        void SetGuardPoint(RuntimeGuardPoint guardPoint);

        void SetPatrolRoute(RuntimePatrolRoute patrolRoute);

        void PreTurnUpdate(IAITurnResult aiTurnResult, int currentRound);
        
        void PostTurnUpdate(IAITurnResult aiTurnResult);

        void PrepareTurnUpdate(int currentRound);
    }
}
