/*
 * Test commander whose callbacks are all empty except OnAgentAdded. That method gives a new agent
 * a guard point and a patrol route when it lacks them.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	public class PatrolTestAICommander : AnAgentAITeamCommander
	{
		public PatrolTestAICommander(IAIAgent aiAgent, IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) : base(aiAgent, aiTeam, gameworldInstance, randomNumberGenerator)
		{}

		public override void OnCommandAssumed() {}
		protected override void OnFirstUpdate() {}
		protected override void OnUpdate(int currentRound) {}
		public override void OnInformationRelayed(IAIAgent agent) {}
		public override void OnAgentDied(IAIAgent deadAgent) {}
		public override void OnAgentAdded(IAIAgent aiAgent)
		{
			// The two checks are independent, so an agent that lacks both gets both. The helpers
			// are passed 2.0f and 4.0f.
			if (aiAgent.GuardPoint == null) DEV_FindAndSetClosestFreeGuardPoint(aiAgent, 2.0f);
			if (aiAgent.PatrolRoute == null) DEV_FindAndSetClosestPatrolRoute(aiAgent, 4.0f);
		}
		public override void OnAgentRemoved(IAIAgent aiAgent) {}
	}
}
