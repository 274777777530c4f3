/*
 * Commander whose lifecycle hooks do nothing except on agent arrival. An agent that lacks a guard
 * point or a patrol route is given one through the base class searches, each limited to a distance
 * of 1 from its grid cell.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using UnityEngine;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander
{
    public class NullAITeamCommander : AnAITeamCommander
    {
        public NullAITeamCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
            : base(aiTeam, gameworldInstance, randomNumberGenerator)
        {
        }

        public override void OnCommandAssumed()
        {
        }
        
        protected override void OnFirstUpdate()
        {
        }

        protected override void OnUpdate(int currentRound)
        {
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
                // With a distance of 1, only points within one unit of the agent's cell qualify.
                // When none is that close, the guard point stays null.
                this.DEV_FindAndSetClosestFreeGuardPoint(aiAgent, 1);
            }

            if (aiAgent.PatrolRoute == null)
            {
                // Runs independently of the guard point step, so an agent can end up with both,
                // one or neither.
                this.DEV_FindAndSetClosestPatrolRoute(aiAgent, 1);
            }
        }
    }
}
