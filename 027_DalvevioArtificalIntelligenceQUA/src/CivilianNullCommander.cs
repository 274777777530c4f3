/*
 * Runs a civilian AI team that takes guard points and patrol routes as agents arrive, then
 * switches to a pacified state once no authority agent is left active. InitLoadedOrNewGame caches
 * the authority teams from the environment entity's TeamInfoComponent. OnUpdate checks those teams
 * each round. The first time none of them has a member that is alive, present and unpacified,
 * PacifyTeam pacifies every agent and sets the TeamIsPacified runtime flag, which stops the check
 * from running again. SetPacifiedGuardPoints then moves each agent to the closest
 * pacified-civilian guard point and gives it a guard-duty goal if it lacks one.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    public class CivilianNullCommander : AnAITeamCommander
    {
        /// <summary>
        /// Runtime data from the base commander. Its TeamIsPacified flag is what makes pacification
        /// a one-time switch.
        /// </summary>
        private readonly CivilianNullCommanderRuntimeDataComponent mRuntimeData;
        /// <summary>
        /// Empty until InitLoadedOrNewGame fills it. While it is empty, AnyAuthorityLeft returns
        /// false.
        /// </summary>
        private readonly List<Team> mAuthorityTeams = new List<Team>();

        public CivilianNullCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
            : base(aiTeam, gameworldInstance, randomNumberGenerator)
        {
            mRuntimeData = GetRuntimeData<CivilianNullCommanderRuntimeDataComponent>();
        }

        public override void OnCommandAssumed()
        {
        }

        public override void InitLoadedOrNewGame()
        {
            base.InitLoadedOrNewGame();
            // The base initialisation runs first. The authority teams are cached here so that
            // AnyAuthorityLeft does not query the environment entity every round.
            mAuthorityTeams.AddRange(GameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>().GetAllAuthorityTeams());
        }

        protected override void OnFirstUpdate()
        {
        }

        protected override void OnUpdate(int currentRound)
        {
            // Once TeamIsPacified is true, the && short-circuits and AnyAuthorityLeft is no longer
            // evaluated. Pacification must come before SetPacifiedGuardPoints so that agents are
            // already pacified when they get their new goal.
            if (!mRuntimeData.TeamIsPacified && !AnyAuthorityLeft())
            {
                PacifyTeam();
                SetPacifiedGuardPoints();
            }
        }

        public override void OnAgentDied(IAIAgent deadAgent)
        {
        }

        public override void OnAgentRemoved(IAIAgent aiAgent)
        {
        }

        public override void OnAgentAdded(IAIAgent aiAgent)
        {
            if (aiAgent.GuardPoint == null)
            {
                // Searches all areas of interest for the civilian guard point closest to the
                // agent's grid position. If none is found, the agent is left without a guard point
                // and nothing else happens.
                GuardPointWrapper guardPoint = this.GetFromAllAoIClosestGuardPointWithTag(aiAgent.GridPosition, Tags.GuardPoint.Civilian, 1f, true);
                if (guardPoint != null)
                {
                    guardPoint.AssociatedAIAgent = aiAgent;
                }
            }

            if (aiAgent.PatrolRoute == null)
            {
                // Patrol routes can hold several agents, so the agent is added to the route rather
                // than set on it as with guard points.
                PatrolRouteWrapper patrolRoute = this.GetFromAllAoIClosestPatrolRouteWithTag(aiAgent.GridPosition, Tags.PatrolRoute.Civilian, 1f, true);
                if (patrolRoute != null)
                {
                    patrolRoute.AddAgent(aiAgent);
                }
            }
        }

        public bool AnyAuthorityLeft()
        {
            // Returns true at the first entity that is neither dead or despawned nor pacified. No
            // teams, or teams with no entities, give false, and that counts as "no authority
            // left".
            foreach (Team authorityTeam in mAuthorityTeams)
            {
                foreach (Entity entity in authorityTeam)
                {
                    if(!entity.IsAgentDeadOrDespawned() && !entity.IsAgentPacified())
                        return true;
                }
            }
            return false;
        }

        public void PacifyTeam()
        {
            // Every agent is set pacified before UpdateAwarenessState, so the team awareness is
            // recomputed from the new states. The flag is set last.
            foreach (IAIAgent aiAgent in AITeam)
            {
                aiAgent.SetPacifiedState();
            }

            AITeam.UpdateAwarenessState();
            mRuntimeData.TeamIsPacified = true;
        }

        public void SetPacifiedGuardPoints()
        {
            foreach (IAIAgent aiAgent in AITeam)
            {
                // Looks for the Civilian_Pacified tag and passes 99f where OnAgentAdded passes 1f.
                GuardPointWrapper guardPoint = this.GetFromAllAoIClosestGuardPointWithTag(aiAgent.GridPosition, Tags.GuardPoint.Civilian_Pacified, 99f, true);
                if (guardPoint != null)
                {
                    guardPoint.AssociatedAIAgent = aiAgent;
                    
                    // The goal check avoids giving a second GuardDuty goal to an agent that
                    // already has one. Agents with no pacified guard point get no goal at all.
                    if(!aiAgent.AIAgentGoalManager.HasGoalByID(GameLogicIDs.AIGoals.GuardDuty))
                        GameworldInstance.MetaSystemsContext.EntitySystem.AddComponent(aiAgent.Entity, CreatePacifiedGoalComponent());
                }
            }
        }

        private static AIAgentGoalComponent CreatePacifiedGoalComponent()
        {
            // Returns a new component on each call, tagged PACIFIED_GUARD_DUTY and holding a
            // single GuardDuty goal at priority 507.
            return new AIAgentGoalComponent
            {
                Tag = "PACIFIED_GUARD_DUTY",
                Goals = new List<AIAgentGoalComponent.AIAgentSerializableGoal>
                {
                    new AIAgentGoalComponent.AIAgentSerializableGoal
                    {
                        GoalID = GameLogicIDs.AIGoals.GuardDuty,
                        Priority = 507                        
                    }
                }
            };
        }
    }
}
