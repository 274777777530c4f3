/*
 * Runs an active skill targeted at a position for the given agent and passes its effects on. After
 * the random generator is reseeded from the command's seed package, the activity system runs the
 * skill. The visualization event it returns goes to the presentation system. The health observer
 * then updates live-state components and death triggers, and the forced end-turn controller resets
 * the count for the agent's player.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
	public class ActivatePositionTargetedActiveSkillCommand : AnAgentCommand
	{
		private readonly int mSkillId;
		private readonly IGameworldInstance mGameworld;
		private readonly IntVector2D mTargetPosition;
		private readonly IRandomNumberGenerator mRandomNumberGenerator;
		private readonly SeedPackage mSeedPackage;
		private readonly IAgentHealthObserver mAgentHealthObserver;

		private readonly IForcedEndTurnMissionEndController mForcedEndTurnMissionEndController;

		public ActivatePositionTargetedActiveSkillCommand(int skillId, int agentId, IntVector2D targetPosition,
			IGameworldInstance gameworld, IRandomNumberGenerator randomNumberGenerator, SeedPackage seedPackage,
			IAgentHealthObserver agentHealthObserver, IForcedEndTurnMissionEndController forcedEndTurnMissionEndController)
			: base(agentId)
		{
			mForcedEndTurnMissionEndController = forcedEndTurnMissionEndController;
			mSkillId = skillId;
			mGameworld = gameworld;
			mTargetPosition = targetPosition;
			mRandomNumberGenerator = randomNumberGenerator;
			mSeedPackage = seedPackage;
			mAgentHealthObserver = agentHealthObserver;
		}

		protected override void ExecuteCommand(Agent agent)
		{
			// Must come before RunActivity: any randomness in the skill is drawn after this
			// reseed, so the outcome depends on mSeedPackage.
			mRandomNumberGenerator.UpdateSeed(mSeedPackage);
			ActivateSkillVisualizationEvent visualizationEvent = mGameworld.ActivitySystem.RunActivity((ulong)mSkillId, agent, mTargetPosition);
			mGameworld.GameworldPresentationSystem.VisualizeActivityFeedback(visualizationEvent);
			mAgentHealthObserver.UpdateLiveStateComponents();
			mAgentHealthObserver.UpdateDeathTriggers();
			// Acting counts as a voluntary move, so the count is cleared just as a non-timer
			// EndTurnCommand clears it.
			mForcedEndTurnMissionEndController.ResetForcedEndTurnCount(agent.PlayerID);
		}
	}
}
